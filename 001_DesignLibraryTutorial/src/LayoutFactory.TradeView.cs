/*
 * Helpers for the trade screen, working on static selection lists shared across the partial
 * LayoutFactory class: user and CPU players, picks and the LC lists. ResetTradeView empties all
 * six lists. CheckTradeAvailability drops selected players and picks whose IDs no longer appear in
 * Link's skater, goalie or pick lists. ClearTradeFilter resets the position chips to their first
 * option and empties the four player and pick lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Content;
using Android.App;
using Android.Graphics;
using Hockey_Legacy_2.Model;
using Java.Lang;
using Android.Graphics.Drawables;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        #region Trade variables

        static private Material.Backdrop TradeBackdrop { get; set; }

        #endregion
        #region Trade Methods
        /// <summary>
        /// Empties every list that exists and skips null ones, so it can run before the lists have
        /// been created.
        /// </summary>
        static public void ResetTradeView()
        {
            // Player List reset 
            if (CpuPlayerLC != null)
                CpuPlayerLC.Clear();

            if (CpuPlayer != null)
                CpuPlayer.Clear();

            // Pick List reset
            if (CpuPick != null)
                CpuPick.Clear();

            // Player List reset
            if (UserPlayerLC != null)
                UserPlayerLC.Clear();

            if (UserPlayer != null)
                UserPlayer.Clear();

            // Pick List reset
            if (UserPick != null)
                UserPick.Clear();
        }

        /// <summary>
        /// Looks up each selected ID in Link's current lists and removes any entry that is not
        /// found, leaving found entries as they are.
        /// </summary>
        static public void CheckTradeAvailability()
        {
            // List for players to remove
            List<Player> toRemove = new List<Player>();

            // Check user players
            if (UserPlayer != null)
            {
                // check each player for availability
                foreach (Player p in UserPlayer)
                {
                    // get player
                    Player player = Link.SkaterList.FirstOrDefault(x => x.ID == p.ID);

                    // not skater
                    if (player == null)
                        player = Link.GoalieList.FirstOrDefault(x => x.ID == p.ID);

                    // not goalie
                    if (player == null)
                        toRemove.Add(p);
                }
                // Removes by ID rather than by reference, so every entry sharing a flagged ID is
                // dropped, including duplicates.
                UserPlayer.RemoveAll(x => toRemove.Count(y => y.ID == x.ID) > 0);
            }
            // The flag list is reused, so it must be emptied here or the CPU pass would also
            // remove CPU entries whose IDs were flagged in the user pass.
            toRemove.Clear();

            // Check cpu players
            if (CpuPlayer != null)
            {
                // check each player for availability
                foreach (Player p in CpuPlayer)
                {
                    // get player
                    Player player = Link.SkaterList.FirstOrDefault(x => x.ID == p.ID);

                    // not skater
                    if (player == null)
                        player = Link.GoalieList.FirstOrDefault(x => x.ID == p.ID);

                    // not goalie
                    if (player == null)
                        toRemove.Add(p);
                }
                CpuPlayer.RemoveAll(x => toRemove.Count(y => y.ID == x.ID) > 0);
            }

            List<Pick> toRemovePick = new List<Pick>();

            // Check cpu picks
            if (CpuPick != null)
            {
                // check pick availability
                foreach (Pick p in CpuPick)
                {
                    // Picks are checked only against Link.PickList, since they have no second list
                    // to fall back on as players do.
                    var pick = Link.PickList.FirstOrDefault(x => x.ID == p.ID);

                    // not available
                    if (pick == null)
                        toRemovePick.Add(p);
                }
                CpuPick.RemoveAll(x => toRemovePick.Count(y => y.ID == x.ID) > 0);
            }
            // Emptied for the same reason as the player flags, so pick IDs flagged for the CPU do
            // not carry over to the user pass.
            toRemovePick.Clear();

            // Check user picks
            if (UserPick != null)
            {
                // check pick availability
                foreach (Pick p in UserPick)
                {
                    var pick = Link.PickList.FirstOrDefault(x => x.ID == p.ID);

                    // not available
                    if (pick == null)
                        toRemovePick.Add(p);
                }
                UserPick.RemoveAll(x => toRemovePick.Count(y => y.ID == x.ID) > 0);
            }
        }

        /// <summary>
        /// Removes every entry in the list whose ID equals the card's ID, and does nothing if none
        /// match.
        /// </summary>
        static private void TradeRemovePlayer(List<Player> playerList, Material.ListedCard card)
        {
            playerList.RemoveAll(x => x.ID == card.ID);
        }

        /// <summary>
        /// Same removal as the player overload, applied to a pick list.
        /// </summary>
        static private void TradeRemovePlayer(List<Pick> playerList, Material.ListedCard card)
        {
            playerList.RemoveAll(x => x.ID == card.ID);
        }

        /// <summary>
        /// Unlike ResetTradeView, this leaves CpuPlayerLC and UserPlayerLC untouched.
        /// </summary>
        static public void ClearTradeFilter()
        {
            // chips
            TradeActivePosition = new bool[] { true, false, false, false, false, false, false };
            // A non-null first chip is taken to mean the chips have been created.
            if (TradeChips[0] != null)
            {
                // TradeChips must have no more than seven entries, since each index is read from
                // the seven-element TradeActivePosition, so only chip 0 ends up active.
                for (int i = 0; i < TradeChips.Length; i++)
                {
                    TradeChips[i].SetActive(TradeActivePosition[i]);
                }
            }

            if (UserPlayer != null)
                UserPlayer.Clear();
            if (UserPick != null)
                UserPick.Clear();
            if (CpuPlayer != null)
                CpuPlayer.Clear();
            if (CpuPick != null)
                CpuPick.Clear();
        }
        #endregion
    }
}
