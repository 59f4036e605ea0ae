/*
 * Lets computer-run teams settle their restricted free agents, patch weak lineups, and send trades
 * to the user's team. SuperFixRFASign takes temporary RFA contracts in a shuffled order and cuts
 * each ask to 93 percent. It clears cap space or roster room through Sell, passes the deal to
 * OfferRFA, stops after about six seconds of work, then calls League.FAChooseContract.
 * SuperFixInjury rebuilds a lineup and fills each weak spot with a one-year signing or, for
 * non-user teams, a trade balanced by Equalize. GenerateUserTeamTradeOffer pairs the user's team
 * with clubs of the opposite status, balances deals with MakeEven and accepts them only within the
 * SPARE ratio.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public partial class TradeAI
    {
        #region Variables
        /// <summary>
        /// A static initializer, so this is read from League.GameConfig.TradeDifficulty once, when
        /// the type is first used. It scales the smaller side of a trade. With SPARE 1.2 and a
        /// smaller side of 100, a larger side of 115 passes (120 &gt;= 115) but 130 does not.
        /// </summary>
        public static float SPARE = League.GameConfig.TradeDifficulty;
        #endregion
        #region Methods
        /// <summary>
        /// For each RFA, the code takes one of two paths. If the discounted contract fits under the
        /// cap, it makes roster room if needed and offers. Otherwise it first tries to shed salary
        /// through one of three candidate lists, and offers only when a sale succeeds.
        /// </summary>
        public static void SuperFixRFASign()
        {
            List<Player> pl = new List<Player>();
            // Skaters and goalies are gathered into one Player list, so the rest of the method
            // treats both alike.
            pl.AddRange(League.SkaterList.Where(x => x.Contract != null && x.Contract.Temporary && x.ContractType == Enumerable.ContractType.RFA));
            pl.AddRange(League.GoalieList.Where(x => x.Contract != null && x.Contract.Temporary && x.ContractType == Enumerable.ContractType.RFA));
            // tl gets one entry per RFA whose team exists, so a team with several RFAs appears
            // several times. It is passed to every Sell call.
            List<Team> tl = new List<Team>();
            foreach (Player p in pl)
            {
                Team t = League.TeamList.FirstOrDefault(x => x.ID == p.TeamID);
                if (t != null)
                    tl.Add(t);
            }
            // The stopwatch is paused around each check at the end of the loop body, so only loop
            // work counts toward the limit.
            Stopwatch s = new Stopwatch();
            s.Start();
            // Descending order of each player's Random value gives a different processing order
            // from call to call.
            foreach (Player p in pl.OrderByDescending(x => x.Random))
            {
                Team t = League.TeamList.FirstOrDefault(x => x.ID == p.TeamID);
                // The user's team is never handled here, and players whose TeamID matches no team
                // are skipped.
                if (t != null && t.ID != League.USER_TEAM)
                {
                    // An ask must exist before its salary is read just below.
                    if (p.AskingContract == null)
                    {
                        p.GetAskContract();
                    }
                    int capSpace = t.CapSpace;
                    // Example: an ask of 5,000,000 against cap space of 4,500,000 gives 4,650,000
                    // after the 93 percent cut. That does not fit, so GetMinAsk(8) is used
                    // instead. An ask of 4,000,000 (3,720,000 after the cut) would be kept.
                    Contract pContract = p.AskingContract.Salary * 0.93f > capSpace ? p.GetMinAsk(8) : p.AskingContract;
                    // The 93 percent cut is applied to whichever contract was chosen, so a minimum
                    // ask is reduced too.
                    pContract.Salary = Convert.ToInt32(pContract.Salary * 0.93f);
                    if (pContract.Salary <= capSpace)
                    {
                        // At 50 or more contracts, skaters with positive Value are offered in
                        // rising Value order until one Sell succeeds or the list runs out.
                        if (t.NumberContract >= 50)
                        {
                            bool end = false;
                            List<Skater> allreadyPlayer = t.SkaterList.Where(x => x.Value > 0).OrderBy(x => x.Value).ToList();
                            int a = 0;
                            while (!end)
                            {
                                if (a >= allreadyPlayer.Count) break;
                                end = Sell(allreadyPlayer[a], t, PlayerTrade.Contract, tl);
                                a++;
                            }
                        }
                        // When Verification.MaxGoalie(t, 1) returns false, goalies are shed the
                        // same way, cheapest Value first.
                        if (!Verification.MaxGoalie(t, 1))
                        {
                            bool end = false;
                            List<Goalie> allreadyPlayer = t.GoalieList.Where(x => x.Value > 0).OrderBy(x => x.Value).ToList();
                            int a = 0;
                            while (!end)
                            {
                                if (a >= allreadyPlayer.Count) break;
                                end = Sell(allreadyPlayer[a], t, PlayerTrade.Contract, tl);
                                a++;
                            }
                        }
                        // The offer goes out whether or not the sales above succeeded.
                        OfferRFA(p, t, pContract);
                    }
                    else
                    {
                        // These skaters each carry a cap weight larger than the shortfall, and
                        // none is worth more than the RFA. Example: a salary of 3,720,000 against
                        // cap space of 3,000,000 leaves a shortfall of 720,000, so a cap weight of
                        // 800,000 qualifies. At most five are kept, lowest Value first.
                        List<Skater> first = t.SkaterList.Where(x => x.Contract != null && (x.GetCapWeight() > pContract.Salary - capSpace &&
                            x.Value <= p.Value)).OrderBy(x => x.Value).Take(5).ToList();
                        // These skaters are each paid more than the RFA's discounted salary, so
                        // selling any one of them covers the gap. The cheapest salaries come
                        // first.
                        List<Skater> second = t.SkaterList.Where(x => x.Contract != null && (x.Contract.Salary > pContract.Salary &&
                            x.Value <= p.Value)).OrderBy(x => x.Contract.Salary).Take(5).ToList();
                        // These skaters are paid between half of the RFA's salary and all of it,
                        // highest first, so one or two sales can cover the gap. With 3,720,000,
                        // the range is 1,860,000 to 3,720,000.
                        List<Skater> third = t.SkaterList.Where(x => x.Contract != null && (x.Contract.Salary <= pContract.Salary &&
                            x.Contract.Salary >= pContract.Salary / 2 && x.Value <= p.Value)).OrderByDescending(x => x.Contract.Salary).Take(5).ToList();
                        Skater potential = first.FirstOrDefault();
                        int a = 0;
                        bool sellFATeam = false;
                        if (potential != null)
                        {
                            // Stops at the first successful Sell, or once the index a reaches
                            // first.Count. An offer follows only on success.
                            while (!sellFATeam)
                            {
                                sellFATeam = Sell(potential, t, PlayerTrade.Salary, tl);
                                if (a >= first.Count) break;
                                potential = first[a];
                                a++;
                            }
                            if (sellFATeam)
                            {
                                OfferRFA(p, t, pContract);
                            }
                        }
                        if (!sellFATeam)
                        {
                            potential = second.FirstOrDefault();
                            // If the team already has a goalie within two Overall points of this
                            // goalie and worth at least as much, the RFA himself is put up for
                            // sale. A salary trade is tried first, then a contract trade. The
                            // continue skips the time check, but the stopwatch keeps running, so
                            // that time still counts.
                            if (p.Position == Enumerable.Position.G)
                            {
                                Goalie g = t.GoalieList.FirstOrDefault(x => x.Overall >= p.Overall - 2 && x.Value >= p.Value);
                                if (g != null)
                                {
                                    bool success = Sell(p, t, PlayerTrade.Salary, tl);
                                    if (success)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        success = Sell(p, t, PlayerTrade.Contract, tl);
                                        if (success) continue;
                                    }
                                }
                            }
                            if (potential != null)
                            {
                                a = 0;
                                // Same walk over the second list, stopping at the first successful
                                // Sell.
                                while (!(sellFATeam = Sell(potential, t, PlayerTrade.Salary, tl)))
                                {
                                    if (a >= second.Count) break;
                                    potential = second[a];
                                    a++;
                                }
                                if (sellFATeam)
                                {
                                    OfferRFA(p, t, pContract);
                                }
                            }
                            else if (third.Count >= 2)
                            {
                                // The highest-paid skater in the third list is tried alone first.
                                potential = third.First();
                                // Example: cap space 3,000,000, salary 3,720,000 and a 2,000,000
                                // player give 1,280,000, so one sale is enough.
                                if (capSpace - pContract.Salary + potential.Contract.Salary > 0)
                                {
                                    if (Sell(potential, t, PlayerTrade.Salary, tl))
                                    {
                                        OfferRFA(p, t, pContract);
                                    }
                                }
                                else
                                {
                                    Skater other = third[1];
                                    // Example: cap space 500,000 and salary 3,720,000, with
                                    // players paid 2,000,000 and 1,900,000. One player gives
                                    // -1,220,000; both together give 680,000, so both are sold.
                                    if ((capSpace - pContract.Salary + (potential.Contract.Salary + other.Contract.Salary)) > 0)
                                    {
                                        // The && means the second sale is tried only after the
                                        // first succeeds. If the first succeeds and the second
                                        // fails, the first sale stands and no offer is made.
                                        if (Sell(potential, t, PlayerTrade.Salary, tl) && Sell(other, t, PlayerTrade.Salary, tl))
                                        {
                                            OfferRFA(p, t, pContract);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no candidates to sell, the team tries to move the RFA
                                // himself, by salary and then by contract.
                                if (!Sell(p, t, PlayerTrade.Salary, tl))
                                    Sell(p, t, PlayerTrade.Contract, tl);
                            }
                        }
                    }
                }
                s.Stop();
                // Once the total time reaches 6000 ms, the remaining players are left unprocessed.
                if (s.ElapsedMilliseconds >= 6000) break;
                s.Start();
            }
            // This runs whether the loop finished or stopped on time.
            League.FAChooseContract(true);
        }
        // The RFA's offer once his team has made room: 93% of his ask if that fits now, else the contract worked out before.
        private static void OfferRFA(Player p, Team t, Contract pContract)
        {
            // Cap space is checked again here because Sell calls made since the first check may
            // have changed it.
            if (t.CapSpace >= p.AskingContract.Salary * 0.93f)
            {
                pContract = p.AskingContract;
                pContract = new Contract(t.ID, Convert.ToInt32(pContract.Salary * 0.93f),
                    pContract.Lenght, pContract.OneWay);
            }
            // The offer is always a new Contract tied to t.ID. Length and the one-way flag come
            // from whichever contract was chosen.
            p.ContractOffer(new Contract(t.ID, Convert.ToInt32(pContract.Salary),
                pContract.Lenght, pContract.OneWay), t);
        }
        /// <summary>
        /// Removes the user's team in place only when AutoSignFreeAgent is off, and returns the
        /// same list instance.
        /// </summary>
        public static List<Team> RemoveUserTeam(List<Team> tl)
        {
            if (!League.GameConfig.AutoSignFreeAgent)
                if (tl.Count(x => x.ID == League.USER_TEAM) > 0)
                    tl.RemoveAll(x => x.ID == League.USER_TEAM);
            return tl;
        }
        /// <summary>
        /// Runs for computer teams, and for the user's team only when AutoSignFreeAgent is on.
        /// Goalies, defensemen and other skaters are checked in turn, and each need is met by a
        /// signing or a trade.
        /// </summary>
        public static void SuperFixInjury(Team team)
        {
            if (team.ID != League.USER_TEAM || (team.ID == League.USER_TEAM && League.GameConfig.AutoSignFreeAgent))
            {
                // The lineup is rebuilt first, so the checks below see the current goalie chart
                // and scratches.
                team.LineUp.SetLineUp(true);
                // The single | evaluates both slots. GoalieChart needs at least two entries, and
                // either one under 75 Overall triggers the need.
                bool needG = (team.LineUp.GoalieChart[0].Overall < 75 | team.LineUp.GoalieChart[1].Overall < 75);
                // Counts dressed, unscratched forwards under 75 Overall. needD below does the same
                // for defensemen.
                bool needSkater = team.SkaterList.Count(x => x.OnLineUp && !team.LineUp.Scratch.Contains(x) && x.Position != Enumerable.Position.D && x.Overall < 75) > 0;
                bool needD = team.SkaterList.Count(x => x.OnLineUp && !team.LineUp.Scratch.Contains(x) && x.Position == Enumerable.Position.D && x.Overall < 75) > 0;
                if (needG)
                {
                    // Picks the highest-Overall goalie with TeamID 100 who has an ask, is not an
                    // RFA, is rated at most 83, and whose first-year money is below the team's cap
                    // space.
                    Goalie skater = League.GoalieList.Where(x => x.TeamID == 100 && x.AskingContract != null
                    && x.GetMoneyFromYear(1) < team.CapSpace && !x.IsRFA && x.Overall <= 83).OrderByDescending(x => x.Overall).FirstOrDefault();
                    if (skater != null)
                    {
                        // A one-year, one-way contract at the player's first-year money, dated
                        // League.Year.
                        Contract c = new Contract(team.ID, skater.GetMoneyFromYear(1), 1, true, League.Year);
                        skater.Contract = c;
                        skater.QA = false;
                        skater.TeamID = team.ID;
                        team.Add(skater, true);
                        News.AddFA(team, skater, skater.Contract);
                    }
                    else
                    {
                        // Trading is only tried for computer teams. The user's team gets a signing
                        // or nothing.
                        if (team.ID != League.USER_TEAM)
                        {
                            List<Player> currentPlayerMakeTrade = new List<Player>();
                            List<Player> targetPlayerMakeTrade = new List<Player>();
                            List<Pick> currentPick = new List<Pick>();
                            List<Pick> targetPick = new List<Pick>();
                            bool done = false;
                            // Other teams are tried in shuffled order until one trade goes
                            // through.
                            foreach (Team t in League.TeamList.Where(x => x.ID != team.ID).OrderBy(x => x.Random))
                            {
                                // Skip(2) leaves each team's two best eligible goalies out of
                                // reach.
                                List<Goalie> wantedPlayer = t.GoalieList.Where(x => x.Overall >= 75 && !x.IsRFA && x.Contract != null && x.Overall <= 83)
                                    .OrderByDescending(x => x.Overall).Skip(2).ToList();
                                if (wantedPlayer.Count > 0)
                                {
                                    // Kept only if Value is positive and salary fits under this
                                    // team's cap space, cheapest Value first.
                                    wantedPlayer = wantedPlayer.Where(x => x.Value > 0 && x.Contract != null && x.Contract.Salary <= team.CapSpace).OrderBy(x => x.Value).ToList();
                                    foreach (Goalie skt in wantedPlayer)
                                    {
                                        // Each candidate is tried alone on the target side, and
                                        // Equalize fills what this team gives up. The lists are
                                        // cleared after a failed attempt so the next candidate
                                        // starts empty.
                                        targetPlayerMakeTrade.Add(skt);
                                        if (Equalize(currentPlayerMakeTrade, targetPlayerMakeTrade, currentPick, targetPick, team, t, TradeType.Selling))
                                            if (League.Trade(team, t, currentPlayerMakeTrade, targetPlayerMakeTrade, currentPick, targetPick))
                                            {
                                                currentPlayerMakeTrade.Clear();
                                                done = true;
                                                break;
                                            }
                                        targetPlayerMakeTrade.Clear();
                                        currentPlayerMakeTrade.Clear();
                                        targetPick.Clear();
                                        currentPick.Clear();
                                    }
                                }
                                // A completed trade ends the search over teams.
                                if (done) break;
                            }
                        }
                    }
                }
                if (needD)
                {
                    // Same signing rule as for goalies, limited to defensemen.
                    Skater skater = League.SkaterList.Where(x => x.TeamID == 100 && x.AskingContract != null
                    && x.Position == Enumerable.Position.D && x.GetMoneyFromYear(1) < team.CapSpace && !x.IsRFA && x.Overall <= 83).OrderByDescending(x => x.Overall).FirstOrDefault();
                    if (skater != null)
                    {
                        Contract c = new Contract(team.ID, skater.GetMoneyFromYear(1), 1, true, League.Year);
                        skater.Contract = c;
                        skater.QA = false;
                        skater.TeamID = team.ID;
                        team.Add(skater, true);
                        News.AddFA(team, skater, skater.Contract);
                    }
                    else
                    {
                        if (team.ID != League.USER_TEAM)
                        {
                            List<Player> currentPlayerMakeTrade = new List<Player>();
                            List<Player> targetPlayerMakeTrade = new List<Player>();
                            List<Pick> currentPick = new List<Pick>();
                            List<Pick> targetPick = new List<Pick>();
                            bool done = false;
                            foreach (Team t in League.TeamList.Where(x => x.ID != team.ID).OrderBy(x => x.Random))
                            {
                                // Defensemen rated 75 to 83 and valued at most FIX_MAX_VALUE.
                                // Skip(7) leaves each team's top seven out of reach.
                                List<Skater> wantedPlayer = t.SkaterList.Where(x => x.Overall >= 75 && x.Position == Enumerable.Position.D && !x.IsRFA && x.Contract != null && x.Overall <= 83
                                    && x.Value <= FIX_MAX_VALUE).OrderByDescending(x => x.Overall).Skip(7).ToList();
                                if (wantedPlayer.Count > 0)
                                {
                                    wantedPlayer = wantedPlayer.Where(x => x.Value > 0 && x.Contract != null && x.Contract.Salary <= team.CapSpace).OrderBy(x => x.Value).ToList();
                                    foreach (Skater skt in wantedPlayer)
                                    {
                                        targetPlayerMakeTrade.Add(skt);
                                        if (Equalize(currentPlayerMakeTrade, targetPlayerMakeTrade, currentPick, targetPick, team, t, TradeType.Selling))
                                            if (League.Trade(team, t, currentPlayerMakeTrade, targetPlayerMakeTrade, currentPick, targetPick))
                                            {
                                                currentPlayerMakeTrade.Clear();
                                                done = true;
                                                break;
                                            }
                                        targetPlayerMakeTrade.Clear();
                                        currentPlayerMakeTrade.Clear();
                                        targetPick.Clear();
                                        currentPick.Clear();
                                    }
                                }
                                if (done) break;
                            }
                        }
                    }
                }
                if (needSkater)
                {
                    // Same signing rule, limited to players who are not defensemen.
                    Skater skater = League.SkaterList.Where(x => x.TeamID == 100 && x.AskingContract != null
                    && x.Position != Enumerable.Position.D && x.GetMoneyFromYear(1) < team.CapSpace && !x.IsRFA && x.Overall <= 83).OrderByDescending(x => x.Overall).FirstOrDefault();
                    if (skater != null)
                    {
                        Contract c = new Contract(team.ID, skater.GetMoneyFromYear(1), 1, true, League.Year);
                        skater.Contract = c;
                        skater.QA = false;
                        skater.TeamID = team.ID;
                        team.Add(skater, true);
                        News.AddFA(team, skater, skater.Contract);
                        return;
                    }
                    else
                    {
                        if (team.ID != League.USER_TEAM)
                        {
                            List<Player> currentPlayerMakeTrade = new List<Player>();
                            List<Player> targetPlayerMakeTrade = new List<Player>();
                            List<Pick> currentPick = new List<Pick>();
                            List<Pick> targetPick = new List<Pick>();
                            bool done = false;
                            foreach (Team t in League.TeamList.Where(x => x.ID != team.ID).OrderBy(x => x.Random))
                            {
                                // Skip(13) leaves each team's top thirteen eligible forwards out
                                // of reach.
                                List<Skater> wantedPlayer = t.SkaterList.Where(x => x.Overall >= 75 && x.Position != Enumerable.Position.D && !x.IsRFA && x.Contract != null && x.Overall <= 83
                                && x.Value <= FIX_MAX_VALUE).OrderByDescending(x => x.Overall).Skip(13).ToList();
                                if (wantedPlayer.Count > 0)
                                {
                                    wantedPlayer = wantedPlayer.Where(x => x.Value > 0 && x.Contract != null
                                     && x.Contract.Salary <= team.CapSpace).OrderBy(x => x.Value).ToList();
                                    foreach (Skater skt in wantedPlayer)
                                    {
                                        targetPlayerMakeTrade.Add(skt);
                                        if (Equalize(currentPlayerMakeTrade, targetPlayerMakeTrade, currentPick, targetPick, team, t, TradeType.Selling))
                                            if (League.Trade(team, t, currentPlayerMakeTrade, targetPlayerMakeTrade, currentPick, targetPick))
                                            {
                                                currentPlayerMakeTrade.Clear();
                                                done = true;
                                                break;
                                            }

                                        targetPlayerMakeTrade.Clear();
                                        currentPlayerMakeTrade.Clear();
                                        targetPick.Clear();
                                        currentPick.Clear();
                                    }
                                }
                                if (done) break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Makes at most one trade involving the user's team per call, and logs it in
        /// League.ThisMonthTradeOffer.
        /// </summary>
        public static void GenerateUserTeamTradeOffer()
        {
            // First throws if no team has the USER_TEAM ID.
            Team userTeam = League.TeamList.First(x => x.ID == League.USER_TEAM);
            List<Player> current = new List<Player>(); List<Player> target = new List<Player>(); List<Pick> currentPick = new List<Pick>(); List<Pick> targetPick = new List<Pick>();
            // A rebuilding or retooling user's team sells to contenders. Any other status buys
            // from rebuilding or retooling teams.
            if (userTeam.Status == Status.Rebuilding || userTeam.Status == Status.Retooling)
            {
                List<Team> t = League.TeamList.Where(x => x.Status == Status.Contender).ToList().OrderBy(x => x.Random).ToList();
                // The user's skaters are tried cheapest Value first.
                List<Skater> uTeam = League.SkaterList.Where(x => x.TeamID == userTeam.ID).ToList().OrderBy(x => x.Value).ToList();
                foreach (Team eTeam in t)
                {
                    foreach (Skater s in uTeam)
                    {
                        // Only skaters for which the contending team's NeedOrNot returns 1 are
                        // offered.
                        if (eTeam.NeedOrNot(s) == 1)
                        {
                            current.Clear(); target.Clear(); targetPick.Clear(); currentPick.Clear();
                            current.Add(s);
                            // MakeEven fills the other side of the deal and the picks, starting
                            // from the single skater in current.
                            if (MakeEven(userTeam, eTeam, current, target, currentPick, targetPick, PlayerTrade.Prospect))
                            {
                                int currentTotal = 0;
                                // Both sides use Contender trade values for players and
                                // GetTradeValue(true) for picks, so the totals can be compared.
                                int selectedTotal = current.Sum(x => x.GetTradeValue(Status.Contender));
                                currentTotal = target.Sum(x => x.GetTradeValue(Status.Contender));
                                selectedTotal += currentPick.Sum(x => x.GetTradeValue(true));
                                currentTotal += targetPick.Sum(x => x.GetTradeValue(true));
                                int min = Math.Min(selectedTotal, currentTotal);
                                int max = Math.Max(selectedTotal, currentTotal);
                                // The trade passes only if the smaller total times SPARE reaches
                                // the larger total.
                                if (min * SPARE >= max)
                                {
                                    TradeOffer offer = new TradeOffer(current, target, currentPick, targetPick, userTeam, eTeam, 0);
                                    // An offer equal to one this team already made to the user
                                    // this month is skipped.
                                    if (League.ThisMonthTradeOffer.Count(x => x.TargetTeam == League.USER_TEAM && x.SelectedTeam == eTeam.ID
                                        && offer.EqualsTO(x)) == 0)
                                       if (League.Trade(eTeam, userTeam, target, current, targetPick, currentPick))
                                       {
                                        // The offer is logged only after League.Trade succeeds,
                                        // and the method returns at once.
                                        League.ThisMonthTradeOffer.Add(offer);
                                        return;
                                       }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The user's team buys here. It scans skaters on rebuilding or retooling teams in
                // shuffled team order, cheapest Value first.
                foreach (Team eTeam in League.TeamList.Where(x => x.Status == Status.Rebuilding || x.Status == Status.Retooling).ToList().OrderBy(x => x.Random).ToList())
                {
                    foreach (Skater s in League.SkaterList.Where(x => x.TeamID == eTeam.ID).ToList().OrderBy(x => x.Value).ToList())
                    {
                        // The wanted skater goes on the target side, and MakeEven decides what the
                        // user's team gives.
                        if (userTeam.NeedOrNot(s) == 1)
                        {
                            current.Clear(); target.Clear(); targetPick.Clear(); currentPick.Clear();
                            target.Add(s);
                            if (MakeEven(userTeam, eTeam, current, target, currentPick, targetPick, PlayerTrade.Prospect))
                            {
                                int currentTotal = 0;
                                // The totals and the SPARE test match the selling branch above.
                                int selectedTotal = current.Sum(x => x.GetTradeValue(Status.Contender));
                                currentTotal = target.Sum(x => x.GetTradeValue(Status.Contender));
                                selectedTotal += currentPick.Sum(x => x.GetTradeValue(true));
                                currentTotal += targetPick.Sum(x => x.GetTradeValue(true));
                                int min = Math.Min(selectedTotal, currentTotal);
                                int max = Math.Max(selectedTotal, currentTotal);
                                if (min * SPARE >= max)
                                {
                                    TradeOffer offer = new TradeOffer(current, target, currentPick, targetPick, userTeam, eTeam, 0);
                                    if (League.ThisMonthTradeOffer.Count(x => x.TargetTeam == League.USER_TEAM && x.SelectedTeam == eTeam.ID
                                        && offer.EqualsTO(x)) == 0)
                                        if (League.Trade(eTeam, userTeam, target, current, targetPick, currentPick))
                                        {
                                        League.ThisMonthTradeOffer.Add(offer);
                                            return;
                                        }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
