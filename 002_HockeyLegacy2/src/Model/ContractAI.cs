/*
 * Runs the computer-controlled contract decisions for every team: rolling contracts forward a
 * year, choosing which of a team's own unsigned players to re-sign or qualify, and making rounds
 * of offers to unsigned players. Initialise shortens every contract and dead-cap entry by one year
 * and moves team 101 players to team 100. Analyse then works team by team. It builds one list of
 * players to sign from goalie, prospect and veteran picks. It projects the payroll through the
 * shared static Foward/Defense/Goalie lists, which SetPlayersLists must reset before each team. It
 * trims that list to the cap and the contract limit, then signs or qualifies each player. The
 * free-agency methods read each player's AskingContract, make offers through ContractOffer, and
 * end by calling League.FAChooseContract(true).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public static class ContractAI
    {
        /// <summary>
        /// Pairs of {team ID, skater ID} for skaters flagged OnRoster, captured by Initialise;
        /// goalies are never recorded here.
        /// </summary>
        static List<int[]> PlayerOnRoster { get; set; }
        /// <summary>
        /// Projected forwards (every position except G and D) for the team Analyse is handling;
        /// rebuilt per team by SetPlayersLists and capped at 14 by UpdatePlayersLists and AddOrNot.
        /// </summary>
        static List<Player> Foward { get; set; }
        /// <summary>
        /// Projected defensemen for the current team, capped at 7.
        /// </summary>
        static List<Player> Defense { get; set; }
        /// <summary>
        /// Projected goalies for the current team, capped at 2.
        /// </summary>
        static List<Player> Goalie { get; set; }
        /// <summary>
        /// Each call replaces PlayerOnRoster rather than appending to it, so repeated calls do not
        /// pile up duplicate pairs.
        /// </summary>
        public static void Initialise()
        {
            PlayerOnRoster = new List<int[]>();
            foreach (Team t in League.TeamList)
            {
                // Runs before this team's OnRoster filter is read on the next line.
                t.LineUp.SetLineUp(true);
                foreach (Skater s in League.SkaterList.Where(x => x.TeamID == t.ID && x.OnRoster))
                {
                    PlayerOnRoster.Add(new int[] { t.ID, s.ID });
                }

            }

            // Every skater and goalie on team 101 is moved to team 100 before contracts are
            // shortened.
            foreach (Skater s in League.SkaterList.Where(x => x.TeamID == 101).ToList())
                s.TeamID = 100;

            foreach (Goalie g in League.GoalieList.Where(x => x.TeamID == 101).ToList())
                g.TeamID = 100;

            // Each contracted player first loses its QA flag, so Analyse and the later checks
            // start with no carried-over qualifying offers, and then loses one contract year.
            foreach (Skater s in League.SkaterList.Where(x => x.Contract != null).ToList())
            {
                s.QA = false;
                s.Contract.MinusYear();
            }

            foreach (Goalie g in League.GoalieList.Where(x => x.Contract != null).ToList())
            {
                g.QA = false;
                g.Contract.MinusYear();
            }

            foreach (Team t in League.TeamList)
            {
                // Expired entries are collected first and removed after the loop, because a
                // collection cannot be changed while foreach is enumerating it. Only a length of
                // exactly 0 triggers removal.
                List<Contract> toremove = new List<Contract>();
                foreach (Contract c in t.DeadCapSpace)
                {
                    c.MinusYear();
                    if(c.Lenght == 0)
                    {
                        toremove.Add(c);
                    }
                }

                foreach(Contract c in toremove)
                {
                    t.DeadCapSpace.Remove(c);
                }
            }

        }
        /// <summary>
        /// Set on each team through SetCapSituation in Analyse; within this class only WichGoalie
        /// reads it, and only to test for Easy.
        /// </summary>
        public enum CapSituation
        {
            Easy,
            Medium,
            Hard
        }

        /// <summary>
        /// Per team, the steps run in this order: goalies, prospects and veterans are chosen into
        /// toSignG. The list is then cut to the cap (CapCompliant, WichQA), one costly veteran is
        /// dropped, low-value picks are swapped for better ones (Adjustement), and the list is
        /// trimmed to the contract limit. Finally each survivor is signed at 95% of its ask, or
        /// qualified if it is an RFA in toQA.
        /// </summary>
        public static void Analyse()
        {

            foreach (Team t in League.TeamList)
            {
                // The user's team is handled only when the config lets the AI sign for it.
                if (t.ID == League.USER_TEAM && !League.GameConfig.AutoSignOwnFreeAgent)
                    continue;

                List<Player> toSign = t.GetPlayerToSign();
                List<Player> toQA = new List<Player>();
                // Asking contracts are set before the lists are sorted and filtered, because every
                // later step reads AskingContract.Salary.
                t.SetAskingContract(toSign);
                toSign = toSign.OrderByDescending(x => x.Value).ToList();

                // RFAs with Value of at least 400 who are not yet qualified go to toQA before any
                // cap check, so they are qualified rather than signed outright.
                foreach (Player p in toSign.Where(x => x.ContractType == Enumerable.ContractType.RFA && x.Value >= 400 && !x.IsQA()))
                {
                    toQA.Add(p);
                }

                // The cap situation is judged on the current spend plus every ask in toSign;
                // WichGoalie depends on this being set first.
                t.SetCapSituation(t.CapSpend + t.GetSumOfAsk());
                // The goalie picks become the master list: WichProspect and WichPlayer append to
                // toSignG, and every later step trims it.
                var toSignG = WichGoalie(toSign.Where(x => x.Position == Enumerable.Position.G).ToList(), t).ToList();
                // Must run before WichPlayer, which adds to these shared lists; otherwise the
                // previous team's projection would leak into this one.
                SetPlayersLists(t);
                // Skaters with overall 75 or less and a motivation other than None are judged as
                // prospects; those with motivation None are never added.
                WichProspect(toSign.Where(x => x.Position != Enumerable.Position.G && x.Overall <= 75 && x.Motivation != Enumerable.Motivation.None).ToList(), t, toSignG);
                // Skaters with overall above 75 are judged as veterans, in need-first order.
                WichPlayer(toSign.Where(x => x.Position != Enumerable.Position.G && x.Overall > 75).ToList(), t, toQA, toSignG);

                // Unsigned players count at 95% of their ask, the same discount applied when the
                // contract is built before signing.
                int future = GetEstimatedCap(Foward, Defense, Goalie, 0.95f);
                // A projection equal to the cap already triggers one CapCompliant pass, which may
                // remove one player or queue up to three for a qualifying offer.
                if (future >= League.SalaryCap)
                    toSignG = CapCompliant(t, toSignG, future, toQA);

                future = GetEstimatedCap(Foward, Defense, Goalie, 0.95f);
                if (future > League.SalaryCap)
                {
                    // If the projection is still over the cap, the cheapest asks that together
                    // cover the overage are queued for a qualifying offer, with no player added to
                    // toQA twice.
                    foreach (Player p in WichQA(toSignG, t, future - League.SalaryCap))
                    {
                        if (!toQA.Contains(p))
                            toQA.Add(p);
                    }
                }


                // A player stays in only one of the two lists, so the final loop cannot both sign
                // and qualify the same player.
                foreach (Player p in toQA)
                    toSignG.Remove(p);


                // Only the first matching veteran is dropped: a non-goalie aged 30 or more with
                // overall at most 87 whose ask is above the largest ask among higher-Value toQA
                // players. For example, with Value 350 and an ask of 2,000,000 against toQA
                // players of Value 400 and 500 asking 1,500,000 and 1,800,000, the 2,000,000 ask
                // is higher and the player is removed.
                Player toRemove = null;
                foreach (Player p in toSignG.Where(x => x.Position != Enumerable.Position.G && x.Overall <= 87 && x.Age >= 30))
                {
                    if (toQA.Where(x => x.Value > p.Value).Count() > 0)
                    {
                        if (p.AskingContract.Salary > toQA.Where(x => x.Value > p.Value).Max(x => x.AskingContract.Salary))
                        {
                            toRemove = p;
                            break;
                        }
                    }
                }

                if (toRemove != null)
                    toSignG.Remove(toRemove);

                // Whatever cap room remains is passed to Adjustement as its swap budget; a
                // negative value makes it do nothing.
                future = GetEstimatedCap(Foward, Defense, Goalie, 0.95f);
                Adjustement(toSignG, toQA, toSign, League.SalaryCap - future);

                // Runs last so the contract-limit cut sees the final lists after every swap.
                MaxContractCompliant(toSignG, toQA, t);
                


                // Higher-overall players are handled first. A toQA player is qualified only if
                // still an RFA; any other player left in toQA is neither signed nor qualified.
                foreach (Player p in toSign.OrderByDescending(x => x.Overall))
                {
                    if (toQA.Contains(p))
                    {
                        if (p.ContractType == Enumerable.ContractType.RFA)
                            QAPlayer(p);
                    }
                    else if (toSignG.Contains(p))
                    {
                        Contract c = new Contract(t.ID, p.AskingContract.Salary, p.AskingContract.Lenght, p.AskingContract.OneWay);
                        // The offer is 95% of the ask, so an ask of 2,000,000 becomes 1,900,000;
                        // Convert.ToInt32 rounds the float result.
                        c.Salary = Convert.ToInt32(c.Salary * 0.95f);
                        SignPlayer(p, c, t);

                    }

                }

            }
        }

        /// <summary>
        /// For each team the AI handles, every RFA skater or goalie with no contract or an expired
        /// one, not yet qualified and with Value of at least 300, is qualified in Value order. This
        /// happens while the player's team, looked up by TeamID, is under League.MaxContract.
        /// </summary>
        public static void SuperFixQA()
        {
            foreach(Team t in League.TeamList)
            {
                if (t.ID == League.USER_TEAM && !League.GameConfig.AutoSignOwnFreeAgent)
                    continue;

                List<Player> toQA = new List<Player>();
                toQA.AddRange(t.SkaterList.Where(x => (x.Contract == null || x.Contract.IsExpired) && x.ContractType == Enumerable.ContractType.RFA).
                    OrderByDescending(x => x.Value));

                toQA.AddRange(t.GoalieList.Where(x => (x.Contract == null || x.Contract.IsExpired) && x.ContractType == Enumerable.ContractType.RFA).
                    OrderByDescending(x => x.Value));

                foreach(Player p in toQA.Where(x => !x.IsQA() && x.Value >= 300).OrderByDescending(x => x.Value).ToList())
                {
                    // A player whose TeamID matches no team is skipped.
                    Team tsign = League.TeamList.FirstOrDefault(x => x.ID == p.TeamID);
                    if (tsign != null)
                    {
                        if (tsign.NumberContract < League.MaxContract)
                        {
                            QAPlayer(p);
                        }
                    }

                }

                
            }


        }

        /// <summary>
        /// Finds players to take out so the projection gets back under the cap. The target is the
        /// overage, but never less than League.MinSalary. An RFA chosen here is only added to toQA
        /// and stays in toSign until Analyse removes it. Any other chosen player is removed
        /// directly. The same list instance is returned.
        /// </summary>
        private static List<Player> CapCompliant(Team t, List<Player> toSign, int expectedSalary, List<Player> toQA)
        {


            int toRemove = Math.Max(expectedSalary - League.SalaryCap, League.MinSalary);
            // Players whose ask alone covers the target, with the lowest Value first.
            var minimal = toSign.Where(x => x.AskingContract.Salary >= toRemove).OrderBy(x => x.Value).ToList();

            // When no single player covers it, or the cheapest such one has Value 600 or more, up
            // to three cheaper players (overall of 76 or more, Value of 400 or less) are tried
            // instead.
            if(minimal.Count == 0 || minimal[0].Value >= 600)
            {
                var cheap = toSign.Where(x => x.AskingContract.Salary < toRemove && x.Overall >= 76 && x.Value <= 400).OrderBy(x => x.Value).ToList();
                int cptplayer = 0;
                float cpt = 0;
                var combination = new List<Player>();
                // Players are taken in Value order until three are chosen or their 95% asks reach
                // the target. With a target of 3,000,000 and asks of 1,200,000, 1,000,000 and
                // 1,500,000, the sums are 1,140,000, then 2,090,000, then 3,515,000.
                foreach (Player p in cheap)
                {
                    combination.Add(p);
                    cpt += (p.AskingContract.Salary * 0.95f);
                    cptplayer++;
                    if (cptplayer == 3)
                        break;

                    if (cpt >= toRemove)
                        break;
                }

                // The combination is used only if its discounted total really covers the target;
                // otherwise the loop falls back to the single minimal player, if there is one.
                if (combination.Sum(x => x.AskingContract.Salary * 0.95f) >= toRemove)
                {
                    foreach (Player p in combination)
                    {
                        if (p.ContractType == Enumerable.ContractType.RFA)
                            toQA.Add(p);
                        else
                            toSign.Remove(p);
                    }
                }
                else if (minimal.Count > 0)
                {
                    if (minimal[0].ContractType == Enumerable.ContractType.RFA)
                        toQA.Add(minimal[0]);
                    else
                        toSign.Remove(minimal[0]);

                }
            }
            else if (minimal.Count > 0)
            {
                if (minimal[0].ContractType == Enumerable.ContractType.RFA)
                    toQA.Add(minimal[0]);
                else
                    toSign.Remove(minimal[0]);
            }

            return toSign;
        }


        /// <summary>
        /// Compares current players on unexpired, unqualified contracts plus both pending lists
        /// against League.MaxContract. It drops the lowest-Value pending player one at a time, and
        /// a tie removes from toSign. For example, 45 current + 4 to sign + 2 to qualify with a
        /// limit of 50 gives one removal.
        /// </summary>
        private static void MaxContractCompliant(List<Player> toSign, List<Player> toQA, Team t)
        {
            var oldcontract = t.SkaterList.Where(x => x.Contract != null && !x.Contract.IsExpired && !x.IsQA() && x.Position != Enumerable.Position.G).ToList<Player>();
            oldcontract.AddRange(t.GoalieList.Where(x => x.Contract != null && !x.Contract.IsExpired && !x.IsQA()).ToList());
            int numberOutContract = oldcontract.Count + toSign.Count + toQA.Count - League.MaxContract;
            // If both lists are empty there is nothing to drop.
            if(toSign.Count > 0 || toQA.Count > 0)
            {
                while(numberOutContract > 0)
                {
                    var firstWorst = toSign.OrderBy(x => x.Value).FirstOrDefault();
                    var worstVet = toQA.OrderBy(x => x.Value).FirstOrDefault();

                    // When one list runs out, the other one is trimmed. If both run out,
                    // Remove(null) does nothing and the counter still falls, so the loop ends.
                    if (worstVet == null)
                        toSign.Remove(firstWorst);
                    else if (firstWorst == null)
                        toQA.Remove(worstVet);
                    else if (firstWorst.Value <= worstVet.Value)
                        toSign.Remove(firstWorst);
                    else
                        toQA.Remove(worstVet);

                    numberOutContract--;
                }

            }
        }

        /// <summary>
        /// Takes the cheapest asks first and stops once their full, undiscounted total reaches the
        /// overage. For an overage of 1,500,000 with asks of 700,000, 900,000 and 2,000,000, the
        /// first two (1,600,000) are returned. If the total never reaches the overage, every player
        /// is returned.
        /// </summary>
        private static List<Player> WichQA(List<Player> toSign, Team t, int over)
        {
            List<Player> QA = new List<Player>();
            List<Player> q = toSign.OrderBy(x => x.AskingContract.Salary).ToList();

            int cpt = 0;
            foreach (Player p in q)
            {
                cpt += p.AskingContract.Salary;
                QA.Add(p);

                if (cpt >= over)
                    break;
            }


            return QA;
        }

        /// <summary>
        /// Adds a prospect to toSign if any one test passes, checked in order: potential at Elite
        /// or above, Top6 potential with motivation at Medium or below, overall of 70 or more, or
        /// Value of 300 or more. Potential and motivation are compared by their integer values.
        /// </summary>
        private static void WichProspect(List<Player> prospect, Team t, List<Player> toSign)
        {
            foreach (Player p in prospect)
            {
                if (Conv.ToInt(p.Potential) >= Conv.ToInt(Enumerable.Potential.Elite))
                {
                    toSign.Add(p);
                }
                else if (p.Potential == Enumerable.Potential.Top6 && Conv.ToInt(p.Motivation) <= Conv.ToInt(Enumerable.Motivation.Medium))
                {
                    toSign.Add(p);
                }
                else if (p.Overall >= 70)
                {
                    toSign.Add(p);
                }
                else if (p.Value >= 300)
                    toSign.Add(p);
            }
        }

        /// <summary>
        /// Splits the team's current goalies into good, depth and minor groups by Goodness. When
        /// the cap is Easy, every candidate with Value above 150 is kept. Otherwise it keeps minor
        /// candidates with Value above 150 and the team's top-Value good goalie if it is a
        /// candidate. It then fills open spots by Value.
        /// </summary>
        private static List<Player> WichGoalie(List<Player> goalies, Team t)
        {
            List<Goalie> good = t.GoalieList.Where(x => Conv.ToInt(x.Goodness) >= Conv.ToInt(Enumerable.Potential.Top6)).OrderByDescending(x => x.Value).ToList();
            List<Goalie> depth = t.GoalieList.Where(x => Conv.ToInt(x.Goodness) <= Conv.ToInt(Enumerable.Potential.Top9) && Conv.ToInt(x.Goodness) >= Conv.ToInt(Enumerable.Potential.Depth)).OrderByDescending(x => x.Value).ToList();
            List<Goalie> minor = t.GoalieList.Where(x => x.Goodness == Enumerable.Potential.Minor).OrderByDescending(x => x.Value).ToList();

            List<Player> toSign = new List<Player>();

            if(t.CapSituation == CapSituation.Easy)
            {
                foreach (Goalie g in goalies.Where(x => x.Value > 150))
                    toSign.Add(g);
                return toSign;
            }

            foreach (Goalie g in minor.Where(x => x.Value > 150))
            {
                if (goalies.Contains(g))
                    toSign.Add(g);
            }

            var gp = goalies.Where(x => Conv.ToInt(x.Goodness) >= Conv.ToInt(Enumerable.Potential.Top6)).OrderByDescending(x => x.Value).ToList();
            var bestG = good.FirstOrDefault();
            foreach (Goalie g in gp)
            {
                if (g == bestG)
                    toSign.Add(g);
            }

            int cptTimeExpired = good.Where(x => x.Contract != null && !x.Contract.IsExpired).Count() + depth.Where(x => x.Contract != null && !x.Contract.IsExpired).Count();
            // Open spots are 3 minus good and depth goalies still under contract, plus the good or
            // depth goalies already picked; the result is never below 0. With 2 under contract and
            // 1 already picked, that gives 3 - 2 + 1 = 2 more.
            int nb = Math.Max(3 - cptTimeExpired + toSign.Where(x => Conv.ToInt(x.Goodness) >= Conv.ToInt(Enumerable.Potential.Depth)).Count(), 0);

            // Goalies already picked are removed from a copy, so the fill step cannot add them
            // twice.
            List<Player> goalie2 = goalies.ToList();
            foreach (Player g in toSign)
                goalie2.Remove(g);

            goalie2 = goalie2.OrderByDescending(x => x.Value).ToList();
            int max = Math.Min(nb, goalie2.Count);
            for(int i = 0; i < max; i++)
            {
                toSign.Add(goalie2[i]);
            }

            return toSign;

        }

        private static void SetPlayersLists(Team t)
        {
            // Everything other than G or D on the lineup's roster counts as a forward.
            List<Player> onRoster = t.LineUp.GetOnRoster();
            Foward = onRoster.Where(x => x.Position != Enumerable.Position.G && x.Position != Enumerable.Position.D).ToList();
            Defense = onRoster.Where(x => x.Position == Enumerable.Position.D).ToList();
            Goalie = onRoster.Where(x => x.Position == Enumerable.Position.G).ToList();
        }

        /// <summary>
        /// Appends the pending players to the projection, sorts by overall and then Value, and
        /// keeps the top 14 forwards, 7 defensemen and 2 goalies. Anyone below those cuts no longer
        /// counts toward GetEstimatedCap.
        /// </summary>
        private static void UpdatePlayersLists(List<Player> toSign)
        {
            Foward.AddRange(toSign.Where(x => x.Position != Enumerable.Position.G && x.Position != Enumerable.Position.D));
            Defense.AddRange(toSign.Where(x => x.Position == Enumerable.Position.D));
            Goalie.AddRange(toSign.Where(x => x.Position == Enumerable.Position.G));

            Foward = Foward.OrderByDescending(x => x.Overall).ThenByDescending(x => x.Value).ToList();
            Defense = Defense.OrderByDescending(x => x.Overall).ThenByDescending(x => x.Value).ToList();
            Goalie = Goalie.OrderByDescending(x => x.Overall).ThenByDescending(x => x.Value).ToList();


            if (Foward.Count > 14)
                Foward.RemoveRange(14, Foward.Count - 14);

            if (Defense.Count > 7)
                Defense.RemoveRange(7, Defense.Count - 7);

            if (Goalie.Count > 2)
                Goalie.RemoveRange(2, Goalie.Count - 2);

            
        }

        private static void WichPlayer(List<Player> players, Team t, List<Player> toQA, List<Player> toSign)
        {
            // Players matching one of the team's needs (ListNeed Item equal to Correspondance)
            // come first, then higher Value.
            players = players.OrderByDescending(x => t.ListNeed.Count(y => y.Item == x.Correspondance) > 0).ThenByDescending(x => x.Value).ToList();

            UpdatePlayersLists(toSign);
            // The projection already includes the chosen goalies and prospects, through
            // UpdatePlayersLists.
            int future = GetEstimatedCap(Foward, Defense, Goalie, 0.95f);

            foreach (Player p in players) 
            {
                // The test uses the full ask while the projection counts unsigned players at 95%.
                // A player who would push it over is skipped, and if an RFA, queued for a
                // qualifying offer.
                if (future + p.AskingContract.Salary > League.SalaryCap)
                {

                    if (p.ContractType == Enumerable.ContractType.RFA)
                        toQA.Add(p);
                }
                else
                {
                    // AddOrNot always returns true, so the matching list is re-sorted and the
                    // projection recomputed for every affordable player.
                    if (AddOrNot(Foward, Defense, Goalie, p))
                    {
                        if (p.Position == Enumerable.Position.D)
                            Defense = Defense.OrderByDescending(x => x.Overall).ThenByDescending(x => x.Value).ToList();
                        else if (p.Position == Enumerable.Position.G)
                            Goalie = Goalie.OrderByDescending(x => x.Overall).ThenByDescending(x => x.Value).ToList();
                        else
                            Foward = Foward.OrderByDescending(x => x.Overall).ThenByDescending(x => x.Value).ToList();

                        future = GetEstimatedCap(Foward, Defense, Goalie, 0.95f);
                    }

                    toSign.Add(p);
                }
            }


        }

        /// <summary>
        /// An active contract counts at its actual salary; a missing or expired one counts at its
        /// ask times factor, rounded by Convert.ToInt32. With factor 0.95, an ask of 2,000,000 adds
        /// 1,900,000.
        /// </summary>
        private static int GetEstimatedCap(List<Player> f, List<Player> d, List<Player> g, float factor)
        {
            int finalSalary = 0;
            foreach(Player p in f)
            {
                if(p.Contract == null || p.Contract.IsExpired)
                {
                    finalSalary += Convert.ToInt32(p.AskingContract.Salary * factor);
                }
                else
                {
                    finalSalary += p.Contract.Salary;
                }
            }


            foreach (Player p in d)
            {
                if (p.Contract == null || p.Contract.IsExpired)
                {
                    finalSalary += Convert.ToInt32(p.AskingContract.Salary * factor);
                }
                else
                {
                    finalSalary += p.Contract.Salary;
                }
            }


            foreach (Player p in g)
            {
                if (p.Contract == null || p.Contract.IsExpired)
                {
                    finalSalary += Convert.ToInt32(p.AskingContract.Salary * factor);
                }
                else
                {
                    finalSalary += p.Contract.Salary;
                }
            }

            return finalSalary;
        }

        /// <summary>
        /// Puts the player into the projection for its position. When the list is full (2 goalies,
        /// 7 defensemen, 14 forwards), the last entry is removed first. Because callers keep these
        /// lists sorted by overall and then Value, that is the lowest-ranked player. Every branch
        /// sets possibility to true.
        /// </summary>
        private static bool AddOrNot(List<Player> f, List<Player> d, List<Player> g, Player p)
        {
            bool possibility = false;
            if (p.Position == Enumerable.Position.G )
            {
                if (g.Count < 2)
                {
                    possibility = true;
                    g.Add(p);
                }
                else
                {
                    possibility = true;
                    g.RemoveAt(1);
                    g.Add(p);

                }
            }
            else if (p.Position == Enumerable.Position.D)
            {
                if (d.Count < 7)
                {
                    possibility = true;
                    d.Add(p);
                }
                else
                {
                    possibility = true;
                    d.RemoveAt(6);
                    d.Add(p);

                }
            }
            else
            {
                if (f.Count < 14)
                {
                    possibility = true;
                    f.Add(p);
                }
                else
                {
                    possibility = true;
                    f.RemoveAt(13);
                    f.Add(p);

                }
            }

            return possibility;
        }

        /// <summary>
        /// Only with positive cap room: each non-goalie pick with Value of 300 or less, weakest
        /// first, may be swapped for an unsigned or queued non-goalie. The replacement must be
        /// within 50 Value, at least as high in overall, and ask no more than the room plus the
        /// replaced player's ask. Example: room 500,000; pick of Value 250, overall 72, asking
        /// 1,000,000; candidate of Value 220, overall 74, asking 1,400,000 qualifies.
        /// </summary>
        private static void Adjustement(List<Player> toSign, List<Player> QA, List<Player> all, int space)
        {
            if (space > 0)
            {
                var toCompare = toSign.Where(x => x.Value <= 300 && x.Position != Enumerable.Position.G).OrderBy(x => x.Value).ToList();
                var better = all.Where(x => !toSign.Contains(x) && x.Position != Enumerable.Position.G).OrderByDescending(x => x.Value).ToList();
                better.AddRange(QA.Where(x => x.Position != Enumerable.Position.G));

                foreach (Player p in QA)
                {
                    if (p.Position != Enumerable.Position.G)
                    {
                        if (!toSign.Contains(p))
                        {
                            if (!better.Contains(p))
                                better.Add(p);
                        }
                    }
                }


                for (int i = 0; i < toCompare.Count; i++)
                {
                    Player p = toCompare[i];
                    // The search stops at the first candidate already in toSign.
                    for (int j = i; j < better.Count; j++)
                    {
                        Player q = better[j];

                        if (toSign.Contains(q))
                            break;

                        if (q.Value + 50 >= p.Value && q.Overall >= p.Overall && q.AskingContract.Salary <= space + p.AskingContract.Salary)
                        {
                            // A swapped-in player leaves QA, and the swapped-out player takes its
                            // slot in better, so it can still be compared later.
                            toSign.Remove(p);
                            if (QA.Contains(p))
                                QA.Remove(p);
                            if (QA.Contains(q))
                                QA.Remove(q);

                            toSign.Add(q);
                            toCompare[i] = q;
                            better[j] = p;
                            break;
                        }


                    }



                }
            }

        }


        /// <summary>
        /// Sends a fresh Contract with the team ID and only the salary, length and one-way flag of
        /// c.
        /// </summary>
        private static void SignPlayer(Player p, Contract c, Team t)
        {
            p.ContractOffer(new Contract(t.ID, Convert.ToInt32(c.Salary), Convert.ToInt32(c.Lenght), c.OneWay), t);
        }

        /// <summary>
        /// A player without a contract only gets the QA flag.
        /// </summary>
        private static void QAPlayer(Player p)
        {
            p.QA = true;
            if (p.Contract != null) p.Contract.SetToRFA();
        }

        private static void ClearPlayer(Player p, Team t)
        {
            p.TeamID = 100;
            t.Remove(p, false);
        }


        /// <summary>
        /// Asks League for the compensation picks that this salary and length would cost the team.
        /// The offer goes out only when the picks' total Value is at most 120% of the player's
        /// Value, so a player with Value 500 allows up to 600. A null result means no offer.
        /// </summary>
        public static void SignRFA(Player p, Team t, int salary, int lengt)
        {
            List<Pick> picks = League.RFACompensation(salary, lengt, t);

            if (picks != null)
            {
                if (picks.Sum(x => x.Value) <= p.Value * 1.20f)
                {
                    Console.WriteLine("RFA OFFER!! " + p.LastName + " " + Conv.ToString(salary) + " " + picks.Sum(x => x.Value));
                    p.ContractOffer(new Contract(t.ID, salary, lengt, true, false, true), t);
                }
            }
        }

        private static int GetProjectedSalary(List<Player> toSign, int teamId)
        {
            int cap = 0;
            List<int[]> Players = PlayerOnRoster.Where(x => x[0] == teamId).ToList();

            int expecteChange = 0;
            foreach (Player p in toSign)
            {
                cap = cap + expecteChange;
            }

            return cap;
        }

        /// <summary>
        /// True only if Initialise recorded this team and player as a pair; goalies are never in
        /// the snapshot.
        /// </summary>
        private static bool IsPlayerOnRoster(Player p, Team t)
        {
            List<int[]> roster = PlayerOnRoster.Where(x => x[0] == t.ID).ToList();

            if (roster.Count(x => x[1] == p.ID) > 0)
            {
                return true;

            }
            else
                return false; 
        }

        #region FreeAgency
        /// <summary>
        /// Must run before offers are made, because they read AskingContract. Asks are computed for
        /// team 100 players and for anyone on a temporary contract outside team 101.
        /// </summary>
        public static void InitFreeAgency()
        {
            foreach (Team t in League.TeamList)
            {
                t.SetStock();
            }


            foreach (Skater p in League.SkaterList.Where(x => x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).ToList())
            {
                p.GetAskContract();

            }



            foreach (Goalie p in League.GoalieList.Where(x => x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).ToList())
            {
                p.GetAskContract();
            }

        }

        public static void SignGoalies()
        {
            InitFreeAgency();

            // Candidates: any TeamID of 100 or more with overall of at least 83 or Value of at
            // least 300, plus temporary-contract goalies outside team 101, highest Value first.
            List<Goalie> goalies = League.GoalieList.Where(x => (x.TeamID >= 100 && (x.Overall >= 83 || x.Value >= 300))
                    || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).OrderByDescending(x => x.Value).ToList();


            // Only teams under the contract limit with no goalie of overall 83 or more are
            // handled, least cap space first. A temporary goalie outside team 101 does not count
            // as one.
            foreach (Team t in League.TeamList.Where(x => x.NumberContract < League.MaxContract &&
                 x.GoalieList.Count(y => y.Overall >= 83 && (y.Contract == null || !y.Contract.Temporary || y.TeamID == 101))
                            == 0).OrderBy(x => x.CapSpace).ToList())
            {
                if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                {
                    int cap = t.CapSpend;
                    foreach (Goalie g in goalies)
                    {

                        // Next(85, 116) gives 85 to 115, so the offer is 85% to 115% of the ask;
                        // for example, 2,000,000 × 1.07 = 2,140,000.
                        float pourcentage = (float)League.Generator.Next(85, 116);
                        pourcentage /= 100;

                        int salary = Convert.ToInt32(g.AskingContract.Salary * pourcentage);
                        Contract c = g.AskingContract;

                        // Each team makes one offer, to the first goalie whose randomised salary
                        // fits. The pool is not reduced, so several teams can make offers to the
                        // same goalie. An RFA is offered its unrandomised ask.
                        if ((cap + salary) <= League.SalaryCap)
                        {
                            if (g.IsRFA)
                            {
                                SignRFA(g, t, g.AskingContract.Salary, g.AskingContract.Lenght);
                                break;
                            }
                            else
                            {
                                SignPlayer(g, new Contract(t.ID, salary, c.Lenght, c.OneWay), t);
                              
                                break;
                            }
                        }
                    }
                }
            }


            goalies = League.GoalieList.Where(x => x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).ToList();

            League.FAChooseContract(true);
        }


        public static void SignPlayer()
        {

            // Does not refresh asking contracts, so it relies on an earlier InitFreeAgency call.
            List<Skater> players = League.SkaterList.Where(x => x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).ToList();
            List<Player> ranking = new List<Player>();

            // The limit here is the literal 50, not League.MaxContract; teams are handled in
            // descending Random order.
            List<Team> teams = League.TeamList.Where(x => x.NumberContract < 50).OrderByDescending(x => x.Random).ToList();
            float factor = 0f;

            foreach (Team t in teams)
            {
                if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                {
                    int capSpace = t.CapSpace;

                    if (capSpace > 0)
                    {
                        ranking.Clear();
                        var need = t.ListNeed;

                        // Candidates must fit the team's whole cap space and have Value of 300 or
                        // more. They must also fill a need, or be aged 23 or younger with Top6
                        // potential or better.
                        ranking.AddRange(players.Where(x => x.AskingContract.Salary <= capSpace && x.Value >= 300 &&
                             (t.ListNeed.Count(y => y.Item == x.Correspondance) > 0 || (x.Age <= 23 && Conv.ToInt(x.Potential) >= Conv.ToInt(Enumerable.Potential.Top6)))).ToList());

                        ranking = ranking.OrderByDescending(x => x.Value).ThenByDescending(x => t.ListNeed.Count(y => y.Item == x.Correspondance) > 0).ThenByDescending(x => x.Value).ToList();

                        int cptSign = 0;
                        int cptSalary = 0;

                        foreach (Skater p in ranking)
                        {
                            // At most five offers per team.
                            if (cptSign == 5)
                                break;

                            factor = (float)League.Generator.Next(85, 116);
                            factor /= 100;


                            // Only one-way asks from players with overall above 75 get the random
                            // 0.85 to 1.15 factor.
                            if (!p.AskingContract.OneWay || p.Overall <= 75)
                                factor = 1.0f;

                            // Offers made so far by this team count against its space. With space
                            // 5,000,000 and a first offer of 3,300,000, a second ask of 2,000,000
                            // fails, since 5,000,000 - 5,300,000 is not positive.
                            if (capSpace - (p.AskingContract.Salary * factor + cptSalary) > 0)
                            {
                                cptSalary += Convert.ToInt32(p.AskingContract.Salary * factor);

                                if (!p.IsQA())
                                {
                                    p.ContractOffer(new Contract(t.ID, Convert.ToInt32(p.AskingContract.Salary * factor), p.AskingContract.Lenght, p.AskingContract.OneWay), t);
                                    cptSign++;
                                }
                                else
                                {
                                    // A player already qualified gets the QA step again and goes
                                    // through the RFA compensation test instead of a direct offer.
                                    QAPlayer(p);
                                    SignRFA(p, t, Convert.ToInt32(p.AskingContract.Salary * factor), p.AskingContract.Lenght);
                                    cptSign++;
                                }
                            }
                        }
                    }
                }
            }

            players = League.SkaterList.Where(x => x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).ToList();

            League.FAChooseContract(true);
        }


        public static void SignGoodPlayer()
        {

            // Unqualified skaters with overall of 82 or more, from team 100 or on a temporary
            // contract outside team 101.
            List<Skater> players = League.SkaterList.Where(x => (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.Overall >= 82
                && !x.IsQA()).ToList();

            List<int> toRemove = new List<int>();
            foreach (Skater s in players)
            {

                int salary = s.AskingContract.Salary + 1000000;

                // Up to three randomly ordered teams are picked for each player. Each must have
                // space above the ask plus 1,000,000, no surplus at that player's Correspondance,
                // and no offer yet in this pass. The user team can take one of the three places
                // and then make no offer.
                foreach (Team t in League.TeamList.Where(x => !toRemove .Contains(x.ID) && x.CapSpace > salary && x.ListSurplus.Count(y => y.Item == s.Correspondance) == 0).OrderByDescending(x => x.Random).Take(3).ToList())
                {

                    if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                    {
                        int capSpace = t.CapSpace;

                        if (capSpace > 0)
                        {
                            if(capSpace - s.AskingContract.Salary > 0)
                            {
                                // Recording the team ID means each team makes at most one offer in
                                // this pass.
                                toRemove.Add(t.ID);
                                s.ContractOffer(new Contract(t.ID, Convert.ToInt32(s.AskingContract.Salary), s.AskingContract.Lenght, s.AskingContract.OneWay), t);
                            }

                        }
                    }
                }
            }

         

            League.FAChooseContract(true);
        }

        public static void SignLowValuePlayer()
        {

            // Cheapest-first pools of skaters with overall of 76 or more, split into non-D and D.
            List<Skater> fCheapPlayers = League.SkaterList.Where(x => x.Position != Enumerable.Position.D && (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.Overall >= 76).OrderBy(x => x.AskingContract.Salary).ToList();
            List<Skater> dCheapPlayers = League.SkaterList.Where(x => x.Position == Enumerable.Position.D && (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.Overall >= 76).OrderBy(x => x.AskingContract.Salary).ToList();


            int i = 0;
            // Teams are picked in random order; each takes the next cheapest forward it can
            // afford. The index moves only when an offer is made, so a team that cannot pay leaves
            // that player to the next team. The loop ends once the pool runs out.
            foreach (Team t in League.TeamList.Where(x => x.UntilAHLFoward <= 2 && x.NumberContract < League.MaxContract).OrderByDescending(x => x.Random).ToList())
            {
                if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                {
                    int capSpace = t.CapSpace;

                    if (capSpace > 0)
                    {
                        if (i >= fCheapPlayers.Count)
                            break;

                        Skater player = fCheapPlayers[i];

                        if((capSpace - player.AskingContract.Salary) > 0)
                        {
                            i++;
                            player.ContractOffer(new Contract(t.ID, Convert.ToInt32(player.AskingContract.Salary), player.AskingContract.Lenght, player.AskingContract.OneWay), t);
                        }

                    }
                }
            }

            // Offers are settled between the forward pass and the defense pass.
            League.FAChooseContract(true);

            i = 0;
            foreach (Team t in League.TeamList.Where(x => x.UntilAHLDefense <= 2 && x.NumberContract < League.MaxContract).OrderByDescending(x => x.Random).ToList())
            {
                if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                {
                    int capSpace = t.CapSpace;

                    if (capSpace > 0)
                    {
                        if (i >= dCheapPlayers.Count)
                            break;

                        Skater player = dCheapPlayers[i];

                        if ((capSpace - player.AskingContract.Salary) > 0)
                        {
                            i++;
                            player.ContractOffer(new Contract(t.ID, Convert.ToInt32(player.AskingContract.Salary), player.AskingContract.Lenght, player.AskingContract.OneWay), t);
                        }

                    }
                }
            }

            League.FAChooseContract(true);

        }

        public static void SignGoodGoalies()
        {
            List<Goalie> goalies = League.GoalieList.Where(x => (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.Overall >= 82
                && !x.IsQA()).ToList();

            List<int> toRemove = new List<int>();
            foreach (Goalie g in goalies)
            {

                int salary = g.AskingContract.Salary + 1000000;
                List<Team> teams = new List<Team>();

                // A goalie above 85 goes only to teams with no goalie of 86 or more. Others go to
                // teams with fewer than two goalies of 83 or more. Each team makes at most one
                // offer, as in SignGoodPlayer.
                if(g.Overall > 85)
                {
                    teams = League.TeamList.Where(x => !toRemove.Contains(x.ID) && x.CapSpace > salary && x.GoalieList.Count(y => y.Overall >= 86) == 0).OrderByDescending(x => x.Random).Take(3).ToList();
                }
                else
                {
                    teams = League.TeamList.Where(x => !toRemove.Contains(x.ID) && x.CapSpace > salary && x.GoalieList.Count(y => y.Overall >= 83) < 2).OrderByDescending(x => x.Random).Take(3).ToList();

                }


                foreach (Team t in teams)
                {
                    if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                    {
                        int capSpace = t.CapSpace;

                        if (capSpace > 0)
                        {
                            if (capSpace - g.AskingContract.Salary > 0)
                            {
                                toRemove.Add(t.ID);
                                g.ContractOffer(new Contract(t.ID, Convert.ToInt32(g.AskingContract.Salary), g.AskingContract.Lenght, g.AskingContract.OneWay), t);
                            }

                        }
                    }
                }
            }



            League.FAChooseContract(true);
        }

        public static void SignRFA()
        {

        }


        public static void FixAHL()
        {
            InitFreeAgency();
            // Unqualified team 100 players rated 77 to 82, split by forward, defense and goalie,
            // cheapest first.
            List<Skater> fplayers = League.SkaterList.Where(x => x.TeamID == 100 && x.Overall >= 77 && x.Overall <= 82 && x.Position != Enumerable.Position.D && !x.IsQA()).OrderBy(x => x.AskingContract.Salary).ToList();
            List<Skater> dplayers = League.SkaterList.Where(x => x.TeamID == 100 && x.Overall >= 77 && x.Overall <= 82 && x.Position == Enumerable.Position.D && !x.IsQA()).OrderBy(x => x.AskingContract.Salary).ToList();
            List<Goalie> gplayers = League.GoalieList.Where(x => x.TeamID == 100 && x.Overall >= 77 && x.Overall <= 82 && !x.IsQA()).OrderBy(x => x.AskingContract.Salary).ToList();

            // Teams with open AHL forward spots and more cap space than the minimum salary, least
            // space first.
            List<Team> tfUsed = League.TeamList.Where(x => x.NbAHLFoward > 0 && x.CapSpace > League.MinSalary).OrderBy(x => x.CapSpace).ToList();


            foreach (Team t in tfUsed)
            {

                if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                {
                    // n is read once, so the number of tries stays fixed even if NbAHLFoward
                    // changes after an offer. Each slot takes the cheapest ask below SalaryCap
                    // minus CapSpend. The chosen player leaves the pool, so no player gets two
                    // offers here.
                    for (int i = 0, n = t.NbAHLFoward; i < n; i++)
                    {
                        Skater s = fplayers.FirstOrDefault(x => x.AskingContract.Salary < (League.SalaryCap - t.CapSpend));
                        if (s != null)
                        {
                            Contract c = s.AskingContract;
                            SignPlayer(s, new Contract(t.ID, c.Salary, c.Lenght, c.OneWay), t);
                            fplayers.Remove(s);
                        }
                    }
                }



            }


            List<Team> tdUsed = League.TeamList.Where(x => x.NbAHLDefense > 0 && x.CapSpace > League.MinSalary).OrderBy(x => x.CapSpace).ToList();


            foreach (Team t in tdUsed)
            {

                if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                {
                    // Same slot-filling rule for defense.
                    for (int i = 0, n = t.NbAHLDefense; i < n; i++)
                    {
                        Skater s = dplayers.FirstOrDefault(x => x.AskingContract.Salary < (League.SalaryCap - t.CapSpend));
                        if (s != null)
                        {
                            Contract c = s.AskingContract;
                            SignPlayer(s, new Contract(t.ID, c.Salary, c.Lenght, c.OneWay), t);
                            dplayers.Remove(s);
                        }
                    }
                }

            }



            List<Team> tgUsed = League.TeamList.Where(x => x.NbAHLGoalie > 0 && x.CapSpace > League.MinSalary).OrderBy(x => x.CapSpace).ToList();


            foreach (Team t in tgUsed)
            {

                if (t.ID != League.USER_TEAM || League.GameConfig.AutoSignFreeAgent)
                {
                    // Same slot-filling rule for goalies.
                    for (int i = 0, n = t.NbAHLGoalie; i < n; i++)
                    {
                        Goalie s = gplayers.FirstOrDefault(x => x.AskingContract.Salary < (League.SalaryCap - t.CapSpend));
                        if (s != null)
                        {
                            Contract c = s.AskingContract;
                            SignPlayer(s, new Contract(t.ID, c.Salary, c.Lenght, c.OneWay), t);
                            gplayers.Remove(s);
                        }
                    }
                }

            }

      


            League.FAChooseContract(true);
        }



        #endregion





    }
}
