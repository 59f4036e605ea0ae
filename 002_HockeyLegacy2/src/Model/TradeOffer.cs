/*
 * Holds one trade proposal between two teams: each side's players and picks, a decision code and
 * optional trade items. Both constructors copy the given lists into new lists and build Id by
 * appending every player and pick ID. Return nets the PlayerTwo and PickTwo values against the
 * PlayerOne and PickOne values, and weights players by their team's needs and surpluses. ToString
 * shows both sides with that score. Exist, MaxValue and TotalValue compare or summarise offers by
 * player and pick values.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public partial class TradeOffer
    {
        public string Id { get; set; }
        public Team TeamOne { get; set; }
        public List<Player> PlayerOne {get; set;}

        public List<Pick> PickOne { get; set; }

        public Team TeamTwo { get; set; }
        public List<Player> PlayerTwo { get; set; }

        public List<Pick> PickTwo { get; set; }
        public int Decision { get; set; }

        public TradeItem[] Item { get; set; }

        public TradeOffer(List<Player> pl1, List<Player> pl2, List<Pick> pi1, List<Pick> pi2, Team t1, Team t2, int decision) {
            // Id is the two team IDs with a space between them, followed by each player and pick
            // ID with no separator. For teams A and B and one player P, Id reads "A BP".
            Id = t1.ID + " " + t2.ID;
            PlayerOne = new List<Player>();
            PlayerTwo = new List<Player>();
            PickOne = new List<Pick>();
            PickTwo = new List<Pick>();
            this.TeamOne = t1;
            this.TeamTwo = t2;

            foreach (Player p in pl1)
            {
                Id += p.ID;
                PlayerOne.Add(p);
            }

            foreach(Player p in pl2)
            {
                Id += p.ID;
                PlayerTwo.Add(p);
            }

            foreach(Pick p in pi1)
            {
                Id += p.ID;
                PickOne.Add(p);
            }

            foreach (Pick p in pi2)
            {
                Id += p.ID;
                PickTwo.Add(p);
            }

            Decision = decision;
            Item = null;
        }

        /// <summary>
        /// This constructor starts Id at null instead of at the team IDs. Concatenating onto null
        /// gives just the joined player and pick IDs, and Id stays null when all four lists are
        /// empty.
        /// </summary>
        public TradeOffer(List<Player> pl1, List<Player> pl2, List<Pick> pi1, List<Pick> pi2, Team t1, Team t2, int decision, TradeItem[] n)
        {
            PlayerOne = new List<Player>();
            PlayerTwo = new List<Player>();
            PickOne = new List<Pick>();
            PickTwo = new List<Pick>();
            this.TeamOne = t1;
            this.TeamTwo = t2;

            foreach (Player p in pl1)
            {
                Id += p.ID;
                PlayerOne.Add(p);
            }

            foreach (Player p in pl2)
            {
                Id += p.ID;
                PlayerTwo.Add(p);
            }

            foreach (Pick p in pi1)
            {
                Id += p.ID;
                PickOne.Add(p);
            }

            foreach (Pick p in pi2)
            {
                Id += p.ID;
                PickTwo.Add(p);
            }

            Decision = decision;
            Item = n;
        }

        /// <summary>
        /// Works on the offer passed in, not on this instance. It takes each side's highest-Value
        /// player and returns the higher one. On a tie p2 wins, because p1 is chosen only when it
        /// is strictly greater. It returns null when neither side has players.
        /// </summary>
        public Player GetMaxPlayer(TradeOffer to) {
            Player p1 = to.PlayerOne.OrderByDescending(x => x.Value).FirstOrDefault();
            Player p2 = to.PlayerTwo.OrderByDescending(x => x.Value).FirstOrDefault();

            Player p = null;

            if(p1 == null && p2 != null)
            {
                p = p2;
            }else if(p1 != null && p2 == null)
            {
                p = p1;
            }else if(p1 != null && p2 != null)
            {
                if(p1.Value > p2.Value)
                {
                    p = p1;
                }
                else
                {
                    p = p2;
                }
            }

            return p;
        }

        /// <summary>
        /// Offers match when both team IDs match in the same order and their top players share an
        /// ID. Picks are not compared, and two offers with no players match because both lookups
        /// give null.
        /// </summary>
        public bool Exist(TradeOffer to) {
            return to.TeamOne.ID == TeamOne.ID && to.TeamTwo.ID == TeamTwo.ID && GetMaxPlayer(this)?.ID == GetMaxPlayer(to)?.ID;
        }

        public float Return(Team t)
        {
            //Augmenter / diminuer valeur
            float totValue = 0f;
            float surplusNeed = 0.2f;

            foreach (Player p1 in PlayerOne)
            {
                // Needs is checked before Surplus, so a position in both lists takes the 1.2
                // weight. For example, a Value of 50 counts as 60 if needed, 40 if in surplus, and
                // 50 otherwise.
                if (TeamOne.Needs.Contains(p1.Need())) {
                    totValue -= (p1.Value * ( 1 + surplusNeed));
                } else if (TeamOne.Surplus.Contains(p1.Need()))
                {
                    totValue -= (p1.Value * (1 - surplusNeed));
                }
                else
                {
                    totValue -= p1.Value;
                }
            }

            foreach (Player p2 in PlayerTwo)
            {
                if (TeamTwo.Needs.Contains(p2.Need()))
                {
                    totValue += (p2.Value * (1 + surplusNeed));
                }
                else if (TeamTwo.Surplus.Contains(p2.Need()))
                {
                    totValue += (p2.Value * (1 - surplusNeed));
                }
                else
                {
                    totValue += p2.Value;
                }
            }

            // Picks are not weighted: the PickTwo total minus the PickOne total is added directly.
            totValue += (PickTwo.Sum(x => x.Value) - PickOne.Sum(x => x.Value));
            return totValue;
        }

        /// <summary>
        /// Lists the PlayerOne and PickOne lines, then "for:", then the PlayerTwo and PickTwo
        /// lines, each with its value, and ends with the Return score.
        /// </summary>
        public override string ToString() {
            string s = "";

            foreach(Player p in PlayerOne)
            {
                s += p.LastName + " " + p.Value + Environment.NewLine;
            }

            foreach (Pick p in PickOne)
            {
                s += p.ToString() + " " + p.Value + Environment.NewLine;
            }

            s += "for:" + Environment.NewLine;

            foreach (Player p in PlayerTwo)
            {
                s += p.LastName + " " + p.Value + Environment.NewLine;
            }

            foreach (Pick p in PickTwo)
            {
                s += p.ToString() + " " + p.Value + Environment.NewLine;
            }

            s += "Return: " + Return(TeamOne) + Environment.NewLine;

            return s;
        }

        /// <summary>
        /// A side with no players leaves its slot at 0, so an offer of picks only returns 0. Picks
        /// never count here.
        /// </summary>
        public int MaxValue() {
            int[] val = new int[2];

            if (PlayerOne.Count > 0)
            {
                val[0] = PlayerOne.OrderByDescending(x => x.Value).First().Value;
            }

            if (PlayerTwo.Count > 0)
            {
                val[1] = PlayerTwo.OrderByDescending(x => x.Value).First().Value;
            }

            return Math.Max(val[0], val[1]);
        }

        /// <summary>
        /// Adds every player and pick value on both sides with no need weighting, unlike Return,
        /// which nets one side against the other.
        /// </summary>
        public int TotalValue() {
            return PlayerOne.Sum(x => x.Value) + PlayerTwo.Sum(x => x.Value) + PickOne.Sum(x => x.Value) + PickTwo.Sum(x => x.Value);
        }
    }
}
