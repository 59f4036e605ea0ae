/*
 * The League partial class runs player contracts at season turnover and in free agency.
 * SigningPeriod moves players from team 101 to team 100, shortens every contract by a year, and
 * lets each eligible team re-sign its own expired players under League.SalaryCap. Over-cap players
 * and extra goalies are released to team 100, which the code treats as the free-agent pool.
 * FreeAgent and FreeAgent2 have teams offer contracts to unsigned players, scaled by a random
 * salary multiplier. Both end with FAChooseContract so players pick among the offers. Everything
 * works on the shared static SkaterList, GoalieList and TeamList, and AskingContract is read only
 * after GetAskContract has filled it in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {

        /// <summary>
        /// The order matters: release team 101, shorten contracts, then re-sign team by team. Each
        /// team's cap total is counted fresh inside its own loop pass.
        /// </summary>
        public static void SigningPeriod()
        {
            List<Player> list;
            // Players at team 101 become team 100 before the re-signing below, so they are handled
            // as free agents rather than team players.
            foreach (Skater fa in SkaterList.Where(x => x.TeamID == 101).ToList())
            {
                fa.TeamID = 100;
            }

            foreach (Goalie fa in GoalieList.Where(x => x.TeamID == 101).ToList())
            {
                fa.TeamID = 100;
            }

            //Reduce contract lenght
            foreach (Skater s in SkaterList.Where(x => x.Contract != null).ToList())
            {
                // Contracts are shortened before the IsExpired tests below, so those tests see
                // this season's reduced lengths.
                s.Contract.MinusYear();
            }

            //Reduce Contract lenght
            foreach (Goalie g in GoalieList.Where(x => x.Contract != null).ToList())
            {
                g.Contract.MinusYear();
            }
            //Sign Players

            foreach (Team t in TeamList)
            {
                // The user's team re-signs automatically only when AutoSignOwnFreeAgent is on; AI
                // teams always do.
                if (GameConfig.AutoSignOwnFreeAgent || t.ID != League.USER_TEAM)
                {




                    // SetStock runs before this team's ListNeed and ListSurplus are read further
                    // down.
                    t.SetStock();
                    list = new List<Player>();
                    //Skaters and Goalies
                    foreach (Goalie g in t.GoalieList.Where(x => ((x.Contract == null || x.Contract.IsExpired) && (x.Overall >= 70 || x.Value >= 350))).ToList())
                    {

                        // A goalie must first pass the rating gate (overall 70+ or value 350+) and
                        // then ShouldSignThatGoalie. An existing contract is reset with
                        // NewContract(0, 0) before asking terms are computed.
                        if (ShouldSignThatGoalie(t, g))
                        {
                            list.Add(g);
                            if (g.Contract != null)
                            {
                                g.Contract.NewContract(0, 0);
                            }
                        }

                    }

                    // Skaters use a lower value gate (100) than goalies (350) and skip the extra
                    // goalie check.
                    foreach (Skater s in t.SkaterList.Where(x => ((x.Contract == null || x.Contract.IsExpired) && (x.Overall >= 70 || x.Value >= 100))).ToList())
                    {
                        list.Add(s);
                        if (s.Contract != null)
                        {
                            s.Contract.NewContract(0, 0);
                        }
                    }
                    // Players who fill one of the team's listed needs come first, then higher
                    // value. This order decides who claims cap room first in the loop below.
                    list = list.OrderByDescending(x => t.ListNeed.Count(y => y.Item == x.Correspondance) > 0).ThenByDescending(x => x.Value).ToList();
                    int nbT = 0;
                    // depassement gathers players whose asking salary would break the cap; rempla
                    // gathers veteran goalies who match a surplus slot.
                    List<Player> depassement = new List<Player>();
                    List<Player> rempla = new List<Player>();

                    foreach (Player p in list)
                    {
                        // GetAskContract must run before AskingContract is read in the cap test
                        // below.
                        p.GetAskContract();
                        if (p.Position == Position.G && p.Age >= 23)
                        {
                            if (t.ListSurplus.Count(x => x.Item == NeedSurplus.BackupGoalie) > 0 && p.Correspondance == NeedSurplus.BackupGoalie)
                            {
                                rempla.Add(p);
                            }
                            if (t.ListSurplus.Count(x => x.Item == NeedSurplus.StartingGoalie) > 0 && p.Correspondance == NeedSurplus.StartingGoalie)
                            {
                                rempla.Add(p);

                            }

                        }
                        // Example: cap 80000, CapSpend 70000, nbT 8000 and asking 3000 gives
                        // 81000, so the player goes over. Over-cap players never add to nbT, so a
                        // cheaper player later in the list can still fit.
                        if (nbT + t.CapSpend + p.AskingContract.Salary > League.SalaryCap)
                        {
                            // An over-cap RFA is flagged QA and set to RFA but stays with the
                            // team. Any other over-cap player is dropped from the list, and
                            // released to team 100 only if older than 21.
                            if (p.ContractType == ContractType.RFA)
                            {
                                p.QA = true;
                                if (p.Contract != null) p.Contract.SetToRFA();
                                depassement.Add(p);
                            }
                            else {
                                depassement.Add(p);

                                if (p.Age > 21)
                                {
                                    p.TeamID = 100;
                                    t.Remove(p, false);
                                }

                            }

                        }
                        else
                        {
                            nbT += p.AskingContract.Salary;
                        }

                    }

                    // Removal happens after the loop because list is being enumerated above.
                    foreach (Player p in depassement)
                    {
                        list.Remove(p);
                    }

                    int nbE = 0;
                    int nbE2 = 0;
                    // Goalies are taken in ascending value, so the cheapest are released first
                    // within each tier (84+ and 78–83). Example: three 84+ goalies give 3-1-0=2
                    // (release), 3-1-1=1 (release), 3-1-2=0 (keep), so the most valuable one
                    // stays.
                    foreach (Player p in rempla.OrderBy(x => x.Value).ToList())
                    {
                        if (p.Overall >= 84)
                        {
                            // Only goalies still in list, meaning not already dropped as over-cap,
                            // can be released here.
                            if (list.Where(x => x.ID == p.ID).ToList().Count == 1)
                            {
                                if (rempla.Where(y => y.Overall >= 84).ToList().Count - 1 - nbE > 0)
                                {
                                    nbE ++;
                                    p.TeamID = 100;
                                    t.Remove(p, false);
                                    list.Remove(p);
                                }
                            }
                        }
                        if (p.Overall < 84 && p.Overall >= 78)
                        {
                            if (list.Where(x => x.ID == p.ID).ToList().Count == 1)
                            {
                                if (rempla.Where(y => y.Overall < 84 && y.Overall >= 78).ToList().Count - 1 - nbE2 > 0)
                                {
                                    nbE2++;
                                    p.TeamID = 100;
                                    t.Remove(p, false);
                                    list.Remove(p);
                                }
                            }
                        }
                    }

                    // Offers are rebuilt from the reduced list with a new running total, because
                    // releases above changed which players remain.
                    int nbU = 0;
                    foreach (Player p in list)
                    {
                        if (nbU + t.CapSpend + p.AskingContract.Salary <= League.SalaryCap)
                        {
                            p.AskingContract.TeamID = t.ID;
                            // The offer copies the asking salary, length and one-way flag exactly;
                            // no random multiplier is applied during re-signing.
                            p.ContractOffer(new Contract(t.ID, Convert.ToInt32(p.AskingContract.Salary), Convert.ToInt32(p.AskingContract.Lenght), p.AskingContract.OneWay), t);


                            nbU += p.AskingContract.Salary;
                        }


                    }


                }


                // This call runs inside the team loop, once after each team's offers are made.
                FAChooseContract(false);


                //Sign Free Agents
                foreach (Skater fa in SkaterList.Where(x => x.Contract != null && x.Contract.Lenght == 0 && x.TeamID == 100).ToList())
                {
                    if (fa.ContractType == ContractType.UFA)
                    {
                        //Re add him to FreeAgent
                        fa.TeamID = 100;
                    }

                }

                foreach (Goalie fa in GoalieList.Where(x => x.Contract != null && x.Contract.Lenght == 0 && x.TeamID == 100).ToList())
                {
                    //Re add him to FreeAgent
                    if (fa.ContractType == ContractType.UFA)
                    {
                        fa.TeamID = 100;
                    }

                }
            }



        }

        /// <summary>
        /// Returns false only when the goalie lacks a strong outlook and the team already has five
        /// or more signed goalies. A strong outlook is Franchise or Elite, Top6 without Poor
        /// motivation, or Top9 with motivation neither Poor nor Low. Since &amp;&amp; binds tighter
        /// than ||, each motivation test applies only to its own potential level.
        /// </summary>
        public static bool ShouldSignThatGoalie(Team t, Goalie g)
        {
            // For all goalie withou future
            bool sign = true;

            if (!(g.Potential == Potential.Franchise || g.Potential == Potential.Elite
                || g.Potential == Potential.Top6 && g.Motivation != Motivation.Poor
                || g.Potential == Potential.Top9 && g.Motivation != Motivation.Poor && g.Motivation != Motivation.Low))
            {
                // If we already have 5 goalie, no goalie to sign
                if (t.GoalieList.Count(x => x.Contract != null) >= 5)
                {
                    sign = false;
                }

            }
            return sign;
        }





        /// <summary>
        /// Every player without a contract gets one pass over all teams. A team skips a player once
        /// it has already considered another player with the same Correspondance.
        /// </summary>
        public static void FreeAgent2()
        {
            List<Player> list = new List<Player>();
            int nbT = 0;
            float j;
            list.AddRange(SkaterList.Where(x => x.Contract == null).ToList());
            list.AddRange(GoalieList.Where(x => x.Contract == null).ToList());
            Dictionary<int, int> teamOffers = new Dictionary<int, int>();

            List<int> goalieAlrSign = new List<int>();



            List<TradeItem> forbidden = new List<TradeItem>();

            foreach (Player p in list)
            {
                p.GetAskContract();
            }
            nbT = 0;
            j = 0;
            // Players needed by any team are considered first, then higher value, so they face the
            // least-used cap room.
            list = list.OrderByDescending(x => TeamList.Any(team => team.ListNeed.Count(y => y.Item == x.Correspondance) > 0)).ThenByDescending(x => x.Value).ToList();
            foreach (Player p in list)
            {
                // forbidden holds one entry per team and Correspondance already considered, which
                // keeps a team from bidding on a second player of that kind.
                foreach (Team t in TeamList.Where(x => forbidden.Where(y => y.Player.Correspondance == p.Correspondance && y.NsTeam == x).ToList().Count == 0).ToList())
                {
                    // Next(85, 116) returns 85 to 115, so j becomes a multiplier between 0.85 and
                    // 1.15.
                    j = Generator.Next(85, 116);

                    j = j / 100;
                    if (!p.AskingContract.OneWay)
                    {
                        // Two-way contracts are never scaled.
                        j = 1;
                    }

                    // teamOffers keeps each team's committed offer salary across all players in
                    // this pass.
                    nbT = teamOffers.ContainsKey(t.ID) ? teamOffers[t.ID] : 0;
                    // The float sum is truncated to int. Example: asking 1000 with j 1.1 counts as
                    // 1100 toward the cap.
                    if ((int)(nbT + t.CapSpend + p.AskingContract.Salary * j) <= League.SalaryCap)
                    {
                        {

                            if (p.Position == Position.G)
                            {

                                // goalieAlrSign lets each team make at most one goalie offer in
                                // this pass.
                                if (!goalieAlrSign.Contains(t.ID))
                                {
                                    if (!p.IsQA())
                                    {
                                        goalieAlrSign.Add(t.ID);
                                        nbT += Convert.ToInt32(p.AskingContract.Salary * j);
                                        p.ContractOffer(new Contract(t.ID, Convert.ToInt32(p.AskingContract.Salary * j), p.AskingContract.Lenght, p.AskingContract.OneWay), t);
                                    }
                                    else
                                    {
                                        // Players flagged QA go through SignRFA rather than a
                                        // normal offer.
                                        SignRFA(p, t, Convert.ToInt32(p.AskingContract.Salary * j), p.AskingContract.Lenght);
                                    }
                                }
                            }
                            else
                            {
                                nbT += Convert.ToInt32(p.AskingContract.Salary * j);

                                if (!p.IsQA())
                                {
                                    p.ContractOffer(new Contract(t.ID, Convert.ToInt32(p.AskingContract.Salary * j), p.AskingContract.Lenght, p.AskingContract.OneWay), t);
                                }
                                else
                                {
                                    SignRFA(p, t, Convert.ToInt32(p.AskingContract.Salary * j), p.AskingContract.Lenght);

                                }


                            }
                        }

                    }
                    // The total is saved even when no offer was made, and the pair is added to
                    // forbidden so later players of this kind skip this team.
                    teamOffers[t.ID] = nbT;
                    forbidden.Add(new TradeItem(p.Correspondance, t));
                }



            }

            FAChooseContract(true);
        }

        /// <summary>
        /// Teams in TeamList order each make up to five offers, chosen from the shared free-agent
        /// pool by need, value and cap space, and players then choose in FAChooseContract.
        /// </summary>
        public static void FreeAgent()
        {
            List<Player> list;
            List<Player> list2;
            bool goalieAlrSign = false;
            int j;
            // Reinit Contract
            foreach (Skater p in SkaterList.Where(x => x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).ToList())
            {
                // Asking contracts are refreshed for free agents and for players on temporary
                // contracts not at team 101, the same pool the team filters below use.
                p.GetAskContract();
            }
            foreach (Goalie p in GoalieList.Where(x => x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).ToList())
            {
                p.GetAskContract();
            }


           
            // j holds the previous team's ID (-1 before the first team), and needsigned is only
            // allocated when the team differs from it.
            j = -1;
            // Teams holding 50 or more contracts are skipped completely.
            foreach (Team t in TeamList.Where(x => x.NumberContract < 50))
            {
                if (League.GameConfig.AutoSignFreeAgent || t.ID != League.USER_TEAM)
                {

                    t.SetStock();

                    goalieAlrSign = false;
                    list = new List<Player>();
                    list2 = new List<Player>();

                    // Main candidates are affordable under CapSpace, fill a listed need, and are
                    // worth at least FOURTH_LINER_VALUE.
                    list.AddRange(SkaterList.Where(x => (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.AskingContract.Salary <= t.CapSpace && t.ListNeed.Count(y => y.Item == x.Correspondance) > 0 && x.Value >= FOURTH_LINER_VALUE).ToList());
                    list.AddRange(GoalieList.Where(x => (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.AskingContract.Salary <= t.CapSpace && t.ListNeed.Count(y => y.Item == x.Correspondance) > 0 && x.Value >= FOURTH_LINER_VALUE).ToList());
                    // With open AHL slots, cheaper players are added too, as long as they are not
                    // in a surplus category.
                    if (t.NbAHLDefense > 0 || t.NbAHLFoward > 0)
                    {
                        list.AddRange(SkaterList.Where(x => (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.AskingContract.Salary <= t.CapSpace && t.ListSurplus.Count(y => y.Item == x.Correspondance) == 0 && x.Value < FOURTH_LINER_VALUE).ToList());
                    }
                    if (t.NbAHLGoalie > 0)
                    {
                        list.AddRange(GoalieList.Where(x => (x.TeamID == 100 || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)) && x.AskingContract.Salary <= t.CapSpace && t.ListSurplus.Count(y => y.Item == x.Correspondance) == 0 && x.Value < FOURTH_LINER_VALUE && (x.Overall >= 70 || x.Overall >= 200)).ToList());
                    }

                    // A team that already has an 84+ goalie drops 84+ goalies from its candidates.
                    if (t.GoalieList.Where(x => x.Overall >= 84).ToList().Count >= 1)
                    {
                        foreach (Player p in list.Where(x => x.Position == Position.G && x.Overall >= 84).ToList())
                        {
                            list.Remove(p);
                        }
                    }

                    // A team with a 78–83 goalie drops 80–83 goalies from its candidates.
                    if (t.GoalieList.Where(x => x.Overall >= 78 && x.Overall < 84).ToList().Count >= 1)
                    {
                        foreach (Player p in list.Where(x => x.Position == Position.G && x.Overall >= 80 && x.Overall < 84).ToList())
                        {
                            list.Remove(p);
                        }
                    }

                    // The later sort keys only break ties in value.
                    list2 = list.OrderByDescending(x => x.Value).ThenByDescending(x => t.ListNeed.Count(y => y.Item == x.Correspondance) > 0).ThenByDescending(X => X.Value).ToList();

                    // Search the person
                    int nbG = t.GoalieList.Where(x => x.Overall >= 78).ToList().Count;
                    // A team with at most one 78+ goalie looks for up to 2 - nbG more among
                    // unsigned goalies.
                    if (nbG <= 1)
                    {
                        for (int i = 0; i < 2 - nbG; i++)
                        {
                            if (GoalieList.Where(x => x.TeamID == 100 && x.Overall >= 78).OrderByDescending(x => x.Value).ToList().Count > 0)
                            {
                                Goalie minValue = GoalieList.Where(x => x.TeamID == 100 && x.Overall >= 78).OrderByDescending(x => x.Value).ToList()[0];

                                // This walks down the value-ordered pool, replacing the pick while
                                // it is too expensive. It ends at the first affordable goalie, or
                                // at the last one if none fits.
                                for (int u = 0; u < GoalieList.Where(x => x.TeamID == 100 && x.Overall >= 78).ToList().Count; u++)
                                {
                                    if (minValue.AskingContract.Salary > t.CapSpace)
                                    {
                                        minValue = GoalieList.Where(x => x.TeamID == 100 && x.Overall >= 78).OrderByDescending(x => x.Value).ToList()[u];
                                    }
                                }

                                // When affordable, the goalie is moved to the front of list2 so it
                                // is offered first, and any earlier copy is removed.
                                if (t.CapSpace - minValue.AskingContract.Salary >= 0)
                                {
                                    if (list2.Where(x => x.ID == minValue.ID).ToList().Count == 1)
                                    {
                                        list2.Remove(minValue);
                                    }
                                    list2.Insert(0, minValue);

                                }
                            }


                        }
                    }

                    int nbE = 0;
                    float j2 = 0;
                    int nbU = 0;
                    // needsigned[0] counts FourthLine and needsigned[1] counts ThirdPair signings
                    // made by this team in this pass.
                    int[] needsigned = null;

                    if (j != t.ID)
                    {
                        needsigned = new int[3];
                    }

                    foreach (Player p in list2)
                    {
                        // A team stops after five offers.
                        if (nbU == 5)
                        {
                            break;
                        }

                        j2 = Generator.Next(85, 116);

                        j2 = j2 / 100;
                        // The multiplier is 1 for two-way contracts or players rated 75 or below.
                        if (!p.AskingContract.OneWay || p.Overall <= 75)
                        {
                            j2 = 1;
                        }
                        bool cantsign = false;
                        NeedSurplus correspondance = p.Correspondance;
                        // Example: two FourthLine needs with needsigned[0] at 2 gives 0, so no
                        // more fourth liners are signed.
                        if (p.Correspondance == NeedSurplus.FourthLine && t.ListNeed.Count(y => y.Item == p.Correspondance) - needsigned[0] <= 0)
                        {
                            cantsign = true;
                        }
                        else if (p.Correspondance == NeedSurplus.ThirdPair && t.ListNeed.Count(y => y.Item == p.Correspondance) - needsigned[1] <= 0)
                        {
                            cantsign = true;
                        }
                        

                        // nbE adds up this team's offers so several signings together stay under
                        // the cap.
                        if ((int)(nbE + t.CapSpend + p.AskingContract.Salary * j2) <= League.SalaryCap && !cantsign)
                        {
                            if (p.Position == Position.G)
                            {

                                // Only one goalie can be signed per team in this pass.
                                if (!goalieAlrSign)
                                {
                                    if (!p.IsQA())
                                    {
                                        goalieAlrSign = true;
                                        nbE += Convert.ToInt32(p.AskingContract.Salary * j2);
                                        p.ContractOffer(new Contract(t.ID, Convert.ToInt32(p.AskingContract.Salary * j2), p.AskingContract.Lenght, p.AskingContract.OneWay), t);
                                        nbU++;

                                       
                                    }
                                    else
                                    {
                                        SignRFA(p, t, Convert.ToInt32(p.AskingContract.Salary * j2), p.AskingContract.Lenght);
                                        nbU++;

                                    }
                                }
                            }
                            else
                            {
                                nbE += Convert.ToInt32(p.AskingContract.Salary * j2);
                                if (!p.IsQA())
                                {

                                    p.ContractOffer(new Contract(t.ID, Convert.ToInt32(p.AskingContract.Salary * j2), p.AskingContract.Lenght, p.AskingContract.OneWay), t);
                                    nbU++;
                                    // Counts feed the cantsign checks above for the next
                                    // candidates.
                                    if (correspondance == NeedSurplus.FourthLine)
                                    {
                                        needsigned[0] += 1;
                                    }
                                    else if (correspondance == NeedSurplus.ThirdPair)
                                    {
                                        needsigned[1] += 1;
                                    }
                                }
                                else
                                {
                                    SignRFA(p, t, Convert.ToInt32(p.AskingContract.Salary * j2), p.AskingContract.Lenght);
                                    nbU++;
                                    if (correspondance == NeedSurplus.FourthLine)
                                    {
                                        needsigned[0] += 1;
                                    }
                                    else if (correspondance == NeedSurplus.ThirdPair)
                                    {
                                        needsigned[1] += 1;
                                    }
                                }



                            }

                        }


                    }

                }

                // The current team ID is remembered for the needsigned check on the next team.
                if (j != t.ID)
                {
                    j = t.ID;
                }
            }

            FAChooseContract(true);
        }

        public static void Award()
        {
        }






        /// <summary>
        /// Returns the player whose Value is nearest to h. Differences h - Value are sorted by
        /// absolute size, and the player matching the smallest one is returned. An empty list
        /// throws.
        /// </summary>
        static private Player FindClosestValue(int h, List<Player> list2)
        {
            List<int> listeValeur = new List<int>(list2.Count);



            foreach (Player pa in list2.OrderByDescending(x => x.Value))
            {
                listeValeur.Add(h - pa.Value);
            }

            // OrderBy is stable and differences were added in descending value order, so on a tie
            // the higher value wins. Example: h 300 with values 320 and 280 returns the 320
            // player.
            listeValeur = listeValeur.OrderBy(x => Math.Abs(x)).ToList();


            return list2.Where(x => x.Value == (h - listeValeur[0])).ToList()[0];
        }


        /// <summary>
        /// Same nearest-value search as the Player overload, typed for Skater lists.
        /// </summary>
        static private Skater FindClosestValue(int h, List<Skater> list2)
        {
            List<int> listeValeur = new List<int>(list2.Count);



            foreach (Skater pa in list2.OrderByDescending(x => x.Value))
            {
                listeValeur.Add(h - pa.Value);
            }

            listeValeur = listeValeur.OrderBy(x => Math.Abs(x)).ToList();


            return list2.Where(x => x.Value == (h - listeValeur[0])).ToList()[0];
        }
    }
}
