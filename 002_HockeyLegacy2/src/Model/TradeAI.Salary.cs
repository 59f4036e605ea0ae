/*
 * Rebalances payrolls for computer-run teams and builds minor-league trade offers. SuperFixSalary
 * takes each non-user team over the cap and trades salary away through Equalize and League.Trade.
 * It fills AHL counts with generated players, then signs players whose TeamID is 100 for non-user
 * teams below the cap floor. It finishes by calling ContractEdit, which resets and then scales
 * every contract's Edit factor on teams still over the cap. FixAHL refreshes all teams, pools
 * cheap non-roster players and queues one TradeOffer per eligible team into TradeList, using
 * SimpleSalaryFix when the incoming salary does not fit.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public partial class TradeAI
    {
        public static void SuperFixSalary()
        {
            // These four lists are reused buffers for one trade attempt at a time; playerA holds
            // the outgoing player and is cleared after each try.
            List<Player> playerA = new List<Player>();
            List<Player> playerB = new List<Player>();
            List<Pick> pickA = new List<Pick>();
            List<Pick> pickB = new List<Pick>();
            List<Skater> skaterList = new List<Skater>();

            // Declared outside the team loop, so it counts successful trades across all teams, not
            // per team.
            int Check = 0;

            foreach (Team t in League.TeamList.Where(x => x.CapSpace < 0 && x.ID != League.USER_TEAM).ToList())
            {
                // Candidates are skaters whose single salary exceeds the whole overage, lowest
                // Value first; with CapSpace at -2,000,000 only skaters earning over 2,000,000
                // qualify.
                skaterList = t.SkaterList.Where(x => x.Contract != null && x.Contract.Salary > Math.Abs(t.CapSpace)).OrderBy(x => x.Value).ToList();

                if (skaterList.Count > 0 && skaterList[0] != null)
                {
                    Console.WriteLine(skaterList[0].LastName + " " + skaterList[0].Overall + " " + skaterList[0].Value);
                    // When even the lowest-value candidate has Value of at least 1000 and Overall
                    // of at least 87, it is kept. Contracts over 1,500,000 below both thresholds
                    // are shed one at a time instead, until cap space is non-negative or Check
                    // equals four.
                    if (skaterList[0].Value >= 1000 && skaterList[0].Overall >= 87)
                    {
                        foreach (Skater sk in t.SkaterList.Where(x => x.Contract != null && x.Contract.Salary > 1500000 && x.Overall < 87 && x.Value < 1000).OrderBy(x => x.Value).ToList())
                        {
                            playerA.Add(sk);
                            // Partners need more cap space than the player's salary and a status
                            // other than Rebuild or Contender; the roomiest is tried first, and
                            // the first successful trade ends the search.
                            foreach (Team t2 in League.TeamList.Where(x => x.CapSpace > sk.Contract.Salary && x.Status != Hockey_Legacy_2.Enumerable.Status.Rebuild && x.Status != Hockey_Legacy_2.Enumerable.Status.Contender).OrderByDescending(x => x.CapSpace).ToList())
                            {
                                // Equalize must return true before League.Trade runs; after a
                                // failure the counter side and picks are cleared so the next
                                // partner starts empty.
                                if (Equalize(playerA, playerB, pickA, pickB, t, t2, TradeType.Salary) && League.Trade(t, t2, playerA, playerB, pickA, pickB))
                                {
                                    playerA.Clear();
                                    Check++;
                                    break;
                                }
                                else
                                {
                                    playerB.Clear();
                                    pickA.Clear();
                                    pickB.Clear();
                                }
                            }

                            playerA.Clear();
                            if (Check == 4)
                                break;
                            if (t.CapSpace >= 0)
                                break;
                        }
                    }
                    else
                    {
                        // Otherwise up to the two lowest-value candidates are tried in order,
                        // stopping once cap space is no longer negative; the i + 1 test guards a
                        // list holding only one candidate.
                        for (int i = 0; i < 2 && t.CapSpace < 0; i++)
                        {      
                            if ((i + 1) <= skaterList.Count() && skaterList[i] != null)
                            {
                                playerA.Add(skaterList[i]);
                                foreach (Team t2 in League.TeamList.Where(x => x.CapSpace > skaterList[i].Contract.Salary && x.Status != Hockey_Legacy_2.Enumerable.Status.Rebuild && x.Status != Hockey_Legacy_2.Enumerable.Status.Contender).OrderByDescending(x => x.CapSpace).ToList())
                                {
                                    if (Equalize(playerA, playerB, pickA, pickB, t, t2, TradeType.Salary) && League.Trade(t, t2, playerA, playerB, pickA, pickB))
                                    {
                                        playerA.Clear();
                                        break;
                                    }
                                    else
                                    {
                                        playerB.Clear();
                                        pickA.Clear();
                                        pickB.Clear();
                                    }
                                }
                                playerA.Clear();
                            }
                        }

                    }

                    // Emptied so the next over-cap team starts with no leftover players or picks.
                    playerA.Clear();
                    playerB.Clear();
                    pickA.Clear();
                    pickB.Clear();
                }

                // Each AHL count is read once before its loop, so the number of generated players
                // is fixed at the start. Goalies use DFD, defence TWD and forwards are generated
                // as centres with TWF.
                int count = t.NbAHLGoalie;
                for(int i =0;i< count; i++)
                {
                    League.GeneratePlayerForce(t.ID, Hockey_Legacy_2.Enumerable.Position.G, Hockey_Legacy_2.Enumerable.PlayerType.DFD);
                }
                count = t.NbAHLDefense;
                for (int i = 0; i < count; i++)
                {
                    League.GeneratePlayerForce(t.ID, Hockey_Legacy_2.Enumerable.Position.D, Hockey_Legacy_2.Enumerable.PlayerType.TWD);
                }
                count = t.NbAHLFoward;
                for (int i = 0; i < count; i++)
                {
                    League.GeneratePlayerForce(t.ID, Hockey_Legacy_2.Enumerable.Position.C, Hockey_Legacy_2.Enumerable.PlayerType.TWF);
                }
            }

            // Signing below reads AskingContract.Salary, so every player on team 100 without an
            // asking contract gets one first.
            foreach (Skater sk in League.SkaterList.Where(x => x.TeamID == 100 && x.AskingContract == null).ToList())
            {
                sk.GetAskContract();
            }

            foreach (Team t in League.TeamList.Where(x => x.CapSpend < League.SalaryCapMin && x.ID != League.USER_TEAM).ToList())
            {
                skaterList.Clear();
                // Under is the distance to the floor and starts negative: 60,000,000 spent against
                // a 65,000,000 minimum gives -5,000,000.
                int Under = t.CapSpend - League.SalaryCapMin;
                int Skater = 0;
                skaterList = League.SkaterList.Where(x => x.TeamID == 100 && x.Contract != null && x.AskingContract.Salary >= Under).ToList();

                if(skaterList.Count == 0)
                {
                    // Fallback pool compared against half of Under.
                    skaterList = League.SkaterList.Where(x => x.TeamID == 100 && x.Contract != null && x.AskingContract.Salary >= (Under * 0.5f)).ToList();
                }

                // Verification.MaxContract(t) must return true before any player is signed.
                if (skaterList.Count > 0 && Verification.MaxContract(t))
                {
                    foreach (var sk in skaterList)
                    {
                        // The asking contract is regenerated before its salary is read, and that
                        // salary is added to Under. From -5,000,000, signing 3,000,000 gives
                        // -2,000,000, then 2,500,000 gives 500,000 and the loop stops; at most
                        // three players are signed.
                        sk.GetAskContract();
                        int salary = sk.AskingContract.Salary;
                        sk.Contract = new Contract(t.ID, sk.AskingContract.Salary, sk.AskingContract.Lenght, sk.AskingContract.OneWay);
                        sk.TeamID = t.ID;
                        t.Add(sk);
                        News.AddFA(t, sk, sk.Contract);
                        Under += salary;
                        Skater++;
                        if (Under >= 0)
                            break;
                        if (Skater == 3)
                            break;                       
                    }
                }
                Console.WriteLine(t.City + " " + skaterList.Count + " " + Under);
            }

            // Runs last so it sees payrolls after the trades and signings above.
            ContractEdit();
        }

        public static void ContractEdit()
        {
            float removePercent = 1;
            // CapSpend is read once per team when the list is built.
            foreach (Team t in League.TeamList.Where(x => x.CapSpend > League.SalaryCap).ToList())
            {
                removePercent = 1;
                // Every Edit factor not already at 1 is reset to 1 before the new factor is
                // computed.
                foreach (Skater sk in t.SkaterList.Where(x => x.Contract != null && x.Contract.Edit != removePercent).ToList())
                {
                    sk.Contract.Edit = removePercent;
                }

                foreach (Goalie sk in t.GoalieList.Where(x => x.Contract != null && x.Contract.Edit != removePercent).ToList())
                {
                    sk.Contract.Edit = removePercent;
                }

                // The factor is one percent below the cap-to-spend ratio: a 80,000,000 cap against
                // 100,000,000 spent gives 0.8 × 0.99 = 0.792.
                removePercent = ((float)League.SalaryCap / Math.Abs((float)t.CapSpend)) * 0.99f;

                foreach (Skater sk in t.SkaterList.Where(x => x.Contract != null).ToList())
                {
                    sk.Contract.Edit = removePercent;
                }

                foreach (Goalie sk in t.GoalieList.Where(x => x.Contract != null).ToList())
                {
                    sk.Contract.Edit = removePercent;
                }

            }
        }

        public static void FixAHL()
        {

            // Every team is updated and its line-up set before pooling, since the pool filters
            // read OnRoster and Value.
            foreach (Team t in League.TeamList)
            {
                t.Update();
                t.LineUp.SetLineUp(true);
                t.SetStock();
            }
            List<Skater> skaters = new List<Skater>();
            List<Skater> skaters_D = new List<Skater>();
            List<Goalie> goalies = new List<Goalie>();
            List<Player> TeamSpare = new List<Player>();
            foreach (Team t in League.TeamList)
            {                    
                // The pool takes non-roster players with Overall of at least 76, Value above 0 and
                // no more than FIX_MAX_VALUE, and salary of at most 2,000,000, split into
                // forwards, defence and goalies.
                foreach (Skater sk in t.SkaterList.Where(x => x.OnRoster == false && x.Overall >= 76 && x.Value > 0 &&  x.Value <= FIX_MAX_VALUE && x.Contract != null && x.Contract.Salary <= 2000000).ToList())
                {
                    if (sk.Position == Hockey_Legacy_2.Enumerable.Position.D)
                        skaters_D.Add(sk);
                    else
                        skaters.Add(sk);
                }
                foreach (Goalie g in t.GoalieList.Where(x => x.OnRoster == false && x.Overall >= 76 && x.Value > 0 && x.Value <= FIX_MAX_VALUE && x.Contract != null && x.Contract.Salary <= 2000000).ToList())
                    goalies.Add(g);
            }
            // Sorted by ascending Value so each FirstOrDefault below picks the lowest-value match.
            skaters = skaters.OrderBy(x => x.Value).ToList();
            skaters_D = skaters_D.OrderBy(x => x.Value).ToList();
            goalies = goalies.OrderBy(x => x.Value).ToList();
            List<Player> playerA = new List<Player>();
            List<Player> playerB = new List<Player>();
            List<Pick> pickA = new List<Pick>();
            List<Pick> pickB = new List<Pick>();

            foreach (Team t in League.TeamList.Where(x => x.NbAHLFoward > 0).ToList())
            {
                if (t.ID == League.USER_TEAM)
                    continue;

                // TeamSpare holds every player already put in a queued offer; removing them from
                // the pools keeps one player out of two offers.
                foreach (Player p in TeamSpare)
                {
                    if (p.Position == Hockey_Legacy_2.Enumerable.Position.G)
                    {
                        if (goalies.Contains(p))
                            goalies.Remove((Goalie)p);
                    }
                    else if (p.Position == Hockey_Legacy_2.Enumerable.Position.D)
                    {
                        if (skaters_D.Contains(p))
                            skaters_D.Remove((Skater)p);
                    }
                    else
                    {
                        if (skaters.Contains(p))
                            skaters.Remove((Skater)p);
                    }
                }

                int tSpace = t.CapSpace;


                // Only the forward pool is drawn from. A player from another team whose salary
                // fits t's cap space is preferred, otherwise the lowest-value one from another
                // team.
                Skater player = skaters.FirstOrDefault(x => x.TeamID != t.ID && x.Contract.Salary <= tSpace);

                if(player == null)
                {
                    player = skaters.FirstOrDefault(x => x.TeamID != t.ID);
                }

                // Teams with no player to take, or whose player's owner is not in TeamList, get no
                // offer.
                Team oTeam = player == null ? null : League.TeamList.FirstOrDefault(x => x.ID == player.TeamID) ;
                if (player == null || oTeam == null)
                    continue;

                playerA.Clear();
                playerB.Clear();
                pickA.Clear();
                pickB.Clear();

                playerB.Add(player);

                // A player valued at 100 or less also brings the owner's lowest-value pick.
                if(player.Value <= 100)
                {
                    Pick p = oTeam.PickList.OrderBy(x => x.Value).FirstOrDefault();
                    if(p != null)
                        pickB.Add(p);
                }

                // When the salary does not fit, SimpleSalaryFix must find an offsetting player or
                // this team gets no offer.
                if(tSpace - player.Contract.Salary < 0)
                {
                    if (!SimpleSalaryFix(t,oTeam,playerA,playerB,pickA,pickB))
                        continue;
                }

                Pick pickBack = null;
                Skater returnPlayer = null;

                // Whatever t sends back must be worth between otherTeamValue / SPARE and
                // otherTeamValue.
                int otherTeamValue = GetValueSum(playerB, pickB);

                // A pick is offered back only when t's contract count plus the incoming one stays
                // below League.MaxContract; otherwise a non-roster skater is sent.
                if (t.NumberContract + 1 < League.MaxContract)
                {
                    pickBack = t.PickList.FirstOrDefault(x => x.Value <= otherTeamValue && x.Value >= otherTeamValue / SPARE);

                    if (pickBack == null)
                        returnPlayer = t.SkaterList.FirstOrDefault(x => x.OnRoster == false && x.Value <= otherTeamValue && x.Value >= otherTeamValue / SPARE);
                }
                else
                {
                    returnPlayer = t.SkaterList.FirstOrDefault(x => x.OnRoster == false && x.Value <= otherTeamValue && x.Value >= otherTeamValue / SPARE);
                }

                if (pickBack != null)
                    pickA.Add(pickBack);

                if (returnPlayer != null)
                    playerA.Add(returnPlayer);

                if (player != null || pickBack != null)
                {
                    // Both sides go into TeamSpare, and the offer is only queued in TradeList, not
                    // executed here.
                    TeamSpare.AddRange(playerA);
                    TeamSpare.AddRange(playerB);
                    TradeList.Add(new TradeOffer(playerA, playerB, pickA, pickB, t, oTeam, 0));
                }
            }
        }

        public static bool SimpleSalaryFix(Team t1, Team t2, List<Player> p1, List<Player> p2, List<Pick> pi1, List<Pick> pi2)
        {
            bool haveTeam = false;

            int spaceT1 = t1.CapSpace;

            int spaceT2 = t2.CapSpace;

            // This is t1's cap space after the deal: spaceT1 of 2,000,000, receiving 3,000,000 and
            // sending nothing gives -1,000,000. It needs a skater with cap weight of at least
            // 1,000,000.
            int t1TradeSpace = spaceT1 - GetSalarySum(p2) + GetSalarySum(p1);

            if (t1TradeSpace <= 0)
            {
                // Lowest cap weight first, and the skater must be worth no more than the players
                // and picks t1 receives.
                Skater player = t1.SkaterList.OrderBy(x => x.GetCapWeight()).ToList().FirstOrDefault(x => x.Value <= (p2.Sum(y=>y.Value) + pi2.Sum(y => y.Value)) && x.GetCapWeight() >= Math.Abs(t1TradeSpace));
                if (player != null)
                {
                    haveTeam = true;
                    p1.Add(player);
                }
            }


            // Computed after p1 may have grown, so t2's check includes any player just added to
            // t1's side.
            int t2TradeSpace = spaceT2 - GetSalarySum(p1) + GetSalarySum(p2);

            if (t2TradeSpace <= 0)
            {
                Skater player = t2.SkaterList.OrderBy(x => x.GetCapWeight()).ToList().FirstOrDefault(x => x.Value <= (p1.Sum(y => y.Value) + pi1.Sum(y => y.Value)) && x.GetCapWeight() >= Math.Abs(t2TradeSpace));
                if (player != null)
                {
                    haveTeam = true;
                    p2.Add(player);
                }
            }

            // True when either side gained a player; false both when neither side was short and
            // when no candidate fit.
            return haveTeam;
        }

    }

    
}
