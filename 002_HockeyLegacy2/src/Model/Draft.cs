/*
 * Runs a league's rookie draft one pick at a time. Each pick takes a rookie from the top-rated
 * candidates, turns it into a goalie or skater on the team that owns the current Order slot, and
 * removes that pick from the pick lists. Round and Pick track the clock within a round, while
 * Selection counts overall picks and indexes Order, so Select must run before Next for each pick.
 * Start, SimAll, SimRound and Sim differ only in how many picks they make and whether they wait
 * between them.
 */
using Hockey_Legacy_2.Enumerable;
using HLMCore.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Hockey_Legacy_2.Model
{
    public class Draft
    {
        /// <summary>
        /// Next reports the end once Round reaches 8, so seven full rounds are drafted.
        /// </summary>
        private const int MAX_ROUND = 7;

        /// <summary>
        /// Current Draft Round
        /// </summary>
        public int Round { get; set; }
        /// <summary>
        /// Current team on the clock
        /// </summary>
        public int Pick { get; set; }
        public List<Pick> Order { get; set; }
        public int PickLeft
        {
            get
            {
                // Counts down from eight rounds' worth of picks; with 30 teams at round 1 pick 1
                // it is 240 - 31 = 209, and after the last pick of round 7 (Round 8, Pick 1) it is
                // 240 - 241 = -1.
                return (League.TeamList.Count * 8) - ((Round * League.TeamList.Count) + Pick);
            }
        }

        private bool Stop { get; set; }
        private bool running;
        public int Selection { get; set; }

        public List<Player> RookieList { get; set; }


        public Draft(List<Pick> o)
        {
            Round = 1;
            Pick = 1;
            Selection = 1;

            if (Order != null)
                Order.Clear();

            // Sorted ascending by Total so that Order[Selection - 1] is the slot for overall
            // selection number Selection.
            Order = o.OrderBy(x => x.Total).ToList();
            RookieList = new List<Player>();
        }

        /// <summary>
        /// Simulate the entire Draft
        /// </summary>
        public async void Start()
        {
            // Cleared before the running check, so calling Start during a run cancels a pending
            // Pause instead of starting a second loop.
            Stop = false;
            if (running)
                return;
            running = true;

            do
            {
                // Candidates are the five highest PointRecrue rookies, narrowed to those sharing
                // the best one's draft class; classes A, A, B, A, B leave three A rookies, one
                // chosen at random.
                List<Rookie> pot = League.RookieList.OrderByDescending(x => x.PointRecrue).Take(5).ToList();
                pot = pot.Where(x => x.DraftClass == pot[0].DraftClass).ToList();
                Select(GetNext(), pot[League.Generator.Next(0, pot.Count)]);
                // Pause only takes effect after the current pick and its Next call.
                await Task.Delay(500); 

            } while (!Next() && !Stop);
            running = false;
        }

        public void Pause()
        {
            Stop = true;
        }

        /// <summary>
        /// Use while simulating draft to proceed next team
        /// </summary>
        /// <returns>returns true if draft is over</returns>
        public bool Next()
        {
            if (Pick >= League.TeamList.Count)
            {
                Pick = 1;
                Round++;
            }
            else
            {
                Pick++;
            }

            // Goes negative on the call that moves past the last pick of round 7, which is where
            // the draft record is written.
            if (PickLeft < 0)
            {
                //We create an arry of the next draft pick of 8 round for each owner
                League.RookieList.Clear();
                List<int[]> eightround = new List<int[]>();

                int i = 0;
                foreach (Pick p in Order)
                {
                    // Pairs the i-th drafted player with the owner of the i-th Order slot, so
                    // RookieList must hold at least as many players as Order has slots.
                    eightround.Add(new int[] { RookieList[i].ID, p.Owner });
                    i++;
                }

                League.DraftItemList.Add(new DraftItem(League.Year + 1, eightround));
            }

            return Round >= Draft.MAX_ROUND + 1;
        }

        public void Select(Team t, Rookie p)
        {

            if(!League.DraftDone)
            {
                League.DraftDone = true;
            }

            if (p.Position == Position.G)
            {
                // Draft info for the new player: next season's year, round, pick within the round
                // and drafting team ID.
                Goalie g = (Goalie)p.ToPlayer(t.ID, new int[] { League.Year + 1, Round, Pick, t.ID });
               
                League.GoalieList.Add(g);
                t.Add(g, false);

                g.AddHistory(HistoryTransaction.Draft, g.GetDraft());
                RookieList.Add(g);
            }
            else
            {
                Skater s = (Skater)p.ToPlayer(t.ID, new int[] { League.Year + 1, Round, Pick, t.ID });

                League.SkaterList.Add(s);
                t.Add(s, false);

                s.AddHistory(HistoryTransaction.Draft, s.GetDraft());
                RookieList.Add(s);
            }

            League.RookieList.Remove(p);
           

            // Finds the consumed pick by overall number and next season's year; with no match the
            // pick lists are left unchanged.
            Pick pick = Order.FirstOrDefault(x => x.Total == Selection && x.Year == (League.Year + 1));
            if (pick != null)
            {
                League.PickList.Remove(pick);
                League.TeamList.Where(y => y.ID == pick.Owner).ToList()[0].PickList.Remove(pick);
            }
            // Moves GetNext on to the next Order slot.
            Selection++;
        }

        /// <summary>
        /// Simulate the entire Draft
        /// </summary>
        public void SimAll()
        {
            // Has no end-of-draft guard, so it should only be called while picks remain.
            do 
            {
                List<Rookie> pot = League.RookieList.OrderByDescending(x => x.PointRecrue).Take(5).ToList();
                pot = pot.Where(x => x.DraftClass == pot[0].DraftClass).ToList();
                Select(GetNext(), pot[League.Generator.Next(0, pot.Count)]);
            } while (!Next());
        }

        /// <summary>
        /// Simulate a single draft pick
        /// </summary>
        public void Sim()
        {
            // Only picks while a valid slot remains, so a call after the draft has ended does
            // nothing.
            if (Round < Draft.MAX_ROUND + 1 && Pick < League.TeamList.Count+1)
            {
                List<Rookie> pot = League.RookieList.OrderByDescending(x => x.PointRecrue).Take(5).ToList();
                pot = pot.Where(x => x.DraftClass == pot[0].DraftClass).ToList();
                Select(GetNext(), pot[League.Generator.Next(0, pot.Count)]);
                Next();
            }
        }

        /// <summary>
        /// Simulate the remaining round;
        /// </summary>
        public void SimRound()
        {
            int currentRound = Round;
            // Stops when Next rolls Round over, or once past round 7.
            while (currentRound == Round && Round < Draft.MAX_ROUND + 1)
            {
                List<Rookie> pot = League.RookieList.OrderByDescending(x => x.PointRecrue).Take(5).ToList();
                pot = pot.Where(x => x.DraftClass == pot[0].DraftClass).ToList();
                Select(GetNext(), pot[League.Generator.Next(0, pot.Count)]);
                Next();
            }
        }

        public Team GetNext()
        {
            // Throws if Selection exceeds the size of Order or no team has the slot's owner ID.
            return League.TeamList.Where(y => y.ID == Order[Selection -1].Owner).First();
        }
    }
}
