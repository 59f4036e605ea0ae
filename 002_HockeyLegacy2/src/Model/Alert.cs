/*
 * Holds one notification of one of three kinds: an injury or recovery, an offer sheet, or a trade
 * offer. Each constructor sets only its own flag and fields, so the other kind's lists stay null.
 * IsValid rechecks, when the alert is handled, that the players and picks it names are still where
 * they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Alert
    {
        public int DayID { get; set; }
        public Player Player { get; set; }
        public Contract Contract { get; set; }
        public bool IsContract { get; set; }
        public bool IsInjury { get; set; }
        public bool IsInjuryHealty { get; set; }
        public bool IsTrade { get; set; }
        public Team AwayTeam { get; set; }
        public List<Player> UserPlayer { get; set; }
        public List<Player> AwayPlayer { get; set; }
        public List<Pick> UserPick { get; set; }
        public List<Pick> AwayPick { get; set; }
        // The offer sheet shown again a week later, when the decision is due
        public bool Recall { get; set; }

        // Compensation picks frozen while an offer sheet waits for the user's answer
        public static List<Pick> PickContract
        {
            // Builds a new list on every read, empty when no league is loaded.
            get { return League.PickList == null ? new List<Pick>() : League.PickList.Where(x => !x.Tradeable).ToList(); }
        }

        public Alert(int dayID, Player player, bool healthy)
        {
            DayID = dayID;
            Player = player;
            IsInjury = true;
            // The healthy flag marks a recovery rather than a new injury.
            IsInjuryHealty = healthy;
        }

        public Alert(int dayID, Player player, Contract offerSheet)
        {
            DayID = dayID;
            Player = player;
            Contract = offerSheet;
            IsContract = true;
        }

        public Alert(int dayID, List<Player> userPlayer, List<Player> awayPlayer, List<Pick> userPick, List<Pick> awayPick, Team awayTeam)
        {
            DayID = dayID;
            // Copies the lists, so later changes to the caller's lists don't alter the offer; the
            // players and picks themselves are shared.
            UserPlayer = new List<Player>(userPlayer);
            AwayPlayer = new List<Player>(awayPlayer);
            UserPick = new List<Pick>(userPick);
            AwayPick = new List<Pick>(awayPick);
            AwayTeam = awayTeam;
            IsTrade = true;
        }

        // Still applies: the players and picks are where they were when it was raised
        public bool IsValid()
        {
            if (IsTrade)
            {
                // Every player and pick must still belong to its side. Empty lists pass, so an
                // offer of picks alone only needs the picks checked.
                return AwayTeam != null
                    && UserPlayer.All(x => x.TeamID == League.USER_TEAM) && AwayPlayer.All(x => x.TeamID == AwayTeam.ID)
                    && UserPick.All(x => x.Owner == League.USER_TEAM) && AwayPick.All(x => x.Owner == AwayTeam.ID);
            }
            if (IsContract)
                return Player != null && Player.TeamID == League.USER_TEAM;
            // An injury alert needs only a player.
            return Player != null;
        }
    }
}
