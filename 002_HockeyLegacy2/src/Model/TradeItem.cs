/*
 * Links one need-or-surplus category to the players of one team that fit it, with a player list
 * that can be rebuilt on demand and a Forbidden list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    using Hockey_Legacy_2.Enumerable;

    [Serializable]
    public partial class TradeItem
    {
        public NeedSurplus Item { get; set; }
        public List<Player> Players { get; set; }
        public Team Team { get; set; }

        public List<TradeItem> Forbidden { get; set; }


        public TradeItem(NeedSurplus ns, Team t)
        {
            Item = ns;
            Team = t;
            // Update runs before Forbidden is assigned and needs Team to be non-null, since it
            // reads that team's rosters.
            Update();
            Forbidden = new List<TradeItem>();
        }

        public void Update()
        {
            // An existing list is cleared and reused rather than replaced, so anything holding a
            // reference to it sees the refreshed contents.
            if(Players == null)
                Players = new List<Player>();
            else
                Players.Clear();

            // Goalie categories are matched against the goalie roster, and every other category
            // against the skater roster, by each player's Correspondance value.
            if (Item == NeedSurplus.BackupGoalie || Item == NeedSurplus.StartingGoalie)
            {
                Players.AddRange(Team.GoalieList.Where(x => x.Correspondance == Item).ToList());
            }
            else
            {
                Players.AddRange(Team.SkaterList.Where(x => x.Correspondance == Item).ToList());
            }



        }

        public bool IsFoward()
        {
            return Item == NeedSurplus.Goal
                   || Item == NeedSurplus.FirstLineWinger
                   || Item == NeedSurplus.FourthLine
                   || Item == NeedSurplus.SecondLineCenter
                   || Item == NeedSurplus.SecondLineWinger
                   || Item == NeedSurplus.Top6Center
                   || Item == NeedSurplus.Top9Center
                   || Item == NeedSurplus.Top9Winger;
        }

    }

}
