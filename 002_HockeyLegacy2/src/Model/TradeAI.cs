/*
 * Builds the AI trade offers for one pass and carries them out. Start rebuilds the shared static
 * TradeList and runs the enabled generators, which are minor, one-way, salary and RFA, in that
 * order. Each generator appends TradeOffer objects only when Equalize accepts the lists it is
 * handed. Start then tries the offers through League.Trade, highest TotalValue first, so that no
 * team completes more than one trade per call. OneWayTrade and MinorTrade skip teams that already
 * appear in TradeList, so the call order in Start decides which team gets which offer. RFATrade
 * also signs restricted free agents outright when their own team can afford them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using System.Data;

namespace Hockey_Legacy_2.Model
{
    public partial class TradeAI
    {
        /// <summary>
        /// Rebuilt on every Start call. The generators append to it, and OneWayTrade and MinorTrade
        /// read it to skip teams that already have an offer.
        /// </summary>
        public static List<TradeOffer> TradeList { get; set; }
        /// <summary>
        /// Counts Start calls since the user team last received an offer. Start compares it with
        /// League.DAYS_WITHOUT_TRADE and resets it to 0 once an offer reaches the user.
        /// </summary>
        public static int DaysWithoutOffer { get; set; }
        public const int FIX_MAX_VALUE = 300;

        public static void Start(bool oneWayTrade, bool rfaTrade, bool salaryTrade, bool minorTrade)
        {
            DaysWithoutOffer++;
            bool userGotOffer = false;
            TradeList = new List<TradeOffer>();
            // MinorTrade runs before OneWayTrade, so teams that get a minor offer are then skipped
            // by OneWayTrade's TradeList check.
            if(minorTrade)
                MinorTrade();
            if (oneWayTrade)
                OneWayTrade();
            if (salaryTrade)
                SalaryTrade();
            if (rfaTrade)
                RFATrade();

            List<Team> usedTeam = new List<Team>();
            // Sorting by TotalValue descending means that when a team appears in several offers,
            // its most valuable offer is attempted first and blocks the rest through usedTeam.
            foreach (TradeOffer t in TradeList.OrderByDescending(x => x.TotalValue()).ToList())
            {
                // Skips offers whose Id was already recorded as failed this month. Only failed
                // offers are added to ThisMonthTradeOffer below.
                if (!usedTeam.Contains(t.TeamTwo) && !usedTeam.Contains(t.TeamOne) && League.ThisMonthTradeOffer.Count(x => x.Id == t.Id) == 0)
                {
                    // At most one offer per call goes to the user, and only after enough
                    // offer-free days. userGotOffer is set before League.Trade runs, so even a
                    // failed attempt resets DaysWithoutOffer. User offers that miss these
                    // conditions match neither branch and are dropped.
                    if (t.TeamTwo.ID == League.USER_TEAM && DaysWithoutOffer >= League.DAYS_WITHOUT_TRADE && !userGotOffer)
                    {
                        userGotOffer = true;
                        if (League.Trade(t.TeamOne, t.TeamTwo, t.PlayerOne, t.PlayerTwo, t.PickOne, t.PickTwo, null, null))
                        {
                            usedTeam.Add(t.TeamOne);
                            usedTeam.Add(t.TeamTwo);
                        }
                        else
                        {
                            // In offers from OneWayTrade and MinorTrade, Item[0] is the need and
                            // Item[1] is the surplus, so a failure forbids that surplus for that
                            // need. Salary and RFA offers carry no items.
                            if (t.Item != null && t.Item.Count() > 1)
                                t.Item[0].Forbidden.Add(t.Item[1]);

                            League.ThisMonthTradeOffer.Add(t);
                        }
                    }
                    else if (t.TeamTwo.ID != League.USER_TEAM)
                    {
                        if (League.Trade(t.TeamOne, t.TeamTwo, t.PlayerOne, t.PlayerTwo, t.PickOne, t.PickTwo, null, null))
                        {
                            usedTeam.Add(t.TeamOne);
                            usedTeam.Add(t.TeamTwo);                            
                        }
                        else
                        {
                            if (t.Item != null && t.Item.Count() > 1)
                                t.Item[0].Forbidden.Add(t.Item[1]);

                            League.ThisMonthTradeOffer.Add(t);
                        }
                    }
                }
            }
            if (userGotOffer)
                DaysWithoutOffer = 0;
        }

        public static void RFATrade()
        {
            List<Player> playerList = new List<Player>();
            List<Player> otherPlayerList = new List<Player>();
            List<Pick> pickList = new List<Pick>();
            List<Pick> otherPickList = new List<Pick>();

            List<Team> teamToUse;
            // The user team's RFAs are handled here only when AutoSignOwnFreeAgent is on.
            if(League.GameConfig.AutoSignOwnFreeAgent)
                teamToUse = League.TeamList.ToList();
            else
                teamToUse = League.TeamList.Where(x => x.ID != League.USER_TEAM).ToList();

            foreach (Team team in teamToUse)
            {
                foreach (Skater skater in team.SkaterList.Where(x => x.IsRFA && x.Overall <= 88).ToList())
                {
                    // The asking contract is created if it is missing, because the partner filter
                    // below reads AskingContract.Salary.
                    if(skater.AskingContract == null)
                        skater.GetAskContract();

                    Contract c = skater.GetMinAsk(5);
                    // When the team can fit the GetMinAsk contract, the player is re-signed at
                    // once instead of being shopped.
                    if (team.CapSpace >= c.Salary)
                    {
                        skater.Contract = c;
                        skater.Contract.TeamID = team.ID;
                        skater.QA = false;
                        skater.Contract.Temporary = false;
                        team.LineUp.SetLineUp(true);
                        News.AddFA(team, skater, skater.Contract);
                    }
                    else
                    {
                        playerList.Add(skater);
                        // Partners are teams in the other conference that can fit the asking
                        // salary and list a need at the player's Correspondance, taken in order of
                        // most cap space first.
                        foreach (Team team2 in League.TeamList.Where(x => x.Conference != team.Conference && x.CapSpace >= skater.AskingContract.Salary && x.ListNeed.Count(y => y.Item == skater.Correspondance) > 0).OrderByDescending(x => x.CapSpace).ToList())
                        {
                            if (Equalize(playerList, otherPlayerList, pickList, otherPickList, team, team2, Hockey_Legacy_2.Enumerable.TradeType.RFA))
                                TradeList.Add(new TradeOffer(playerList, otherPlayerList, pickList, otherPickList, team, team2, 1));

                            // The partner-side lists are cleared after each partner, so every
                            // Equalize call starts with only the RFA on the team's side.
                            // playerList itself is cleared once all partners have been tried.
                            otherPlayerList.Clear();
                            pickList.Clear();
                            otherPickList.Clear();
                        }
                        playerList.Clear();
                    }
                }
                // Goalies must have an RFA contract type as well as IsRFA. Otherwise they follow
                // the same sign-or-shop path as skaters.
                foreach (Goalie goalie in team.GoalieList.Where(x => x.ContractType == ContractType.RFA && x.IsRFA).Where( x=> x.Overall <= 88).ToList())
                {
                    Contract c = goalie.GetMinAsk(5);
                    if (team.CapSpace >= c.Salary)
                    {
                        goalie.Contract = c;
                        goalie.Contract.TeamID = team.ID;
                        goalie.QA = false;
                        goalie.Contract.Temporary = false;
                        team.LineUp.SetLineUp(true);
                        News.AddFA(team, goalie, goalie.Contract);
                    }
                    else
                    {
                        playerList.Add(goalie);
                        foreach (Team team2 in League.TeamList.Where(x => x.Conference != team.Conference && x.CapSpace >= goalie.AskingContract.Salary && x.ListNeed.Count(y => y.Item == goalie.Correspondance) > 0).OrderByDescending(x => x.CapSpace).ToList())
                        {
                            if (Equalize(playerList, otherPlayerList, pickList, otherPickList, team, team2, Hockey_Legacy_2.Enumerable.TradeType.RFA))
                                TradeList.Add(new TradeOffer(playerList, otherPlayerList, pickList, otherPickList, team, team2, 1));

                            otherPlayerList.Clear();
                            pickList.Clear();
                            otherPickList.Clear();
                        }
                        playerList.Clear();
                    }
                }
            }
        }

        public static void SalaryTrade()
        {
            // Writes a diagnostic count of the teams this method will process.
            System.Console.WriteLine("SALARY " + League.TeamList.Count(x => x.CloseToMaxCap && x.Status != Status.Rebuilding));

            // Only contracts of at least 3,000,000 are considered worth moving to free cap room.
            int minimumSalary = 3000000;
            List<Player> playerList = new List<Player>();
            List<Player> otherPlayerList = new List<Player>();
            List<Pick> pickList = new List<Pick>();
            List<Pick> otherPickList = new List<Pick>();

            foreach (Team team in League.TeamList.Where(x => x.CloseToMaxCap && x.Status != Enumerable.Status.Rebuilding).ToList())
            {
                // Picks up to four of the team's lowest-Value skaters with Overall at most 84, a
                // Lenght above 1, and a position the team does not list as a need.
                foreach (Skater skater in team.SkaterList.Where(x => x.Overall <= 84 && x.Contract != null && x.Contract.Salary >= minimumSalary && x.Contract.Lenght > 1 && team.ListNeed.Count(y => y.Item == x.Correspondance) == 0).OrderBy(x => x.Value).Take(4).ToList())
                {
                    playerList.Add(skater);

                    // A partner needs cap space of at least 1.3 times the salary, so a 4,000,000
                    // contract needs 5,200,000. Partners must have no surplus at that position,
                    // and at most the four teams with the most cap space are tried.
                    foreach (Team team2 in League.TeamList.Where(x => x.ListSurplus.Count(y => y.Item == skater.Correspondance) == 0 && x.CapSpace >= (skater.Contract.Salary * 1.3f)).OrderByDescending(x => x.CapSpace).Take(4).ToList())
                    {
                        if (Equalize(playerList, otherPlayerList, pickList, otherPickList, team, team2, Hockey_Legacy_2.Enumerable.TradeType.Salary))
                            TradeList.Add(new TradeOffer(playerList, otherPlayerList, pickList, otherPickList, team, team2, 1));

                        otherPlayerList.Clear();
                        pickList.Clear();
                        otherPickList.Clear();
                    }
                    playerList.Clear();
                }
            }
        }

        public static void OneWayTrade()
        {
            List<Player> playerList = new List<Player>();
            List<Player> otherPlayerList = new List<Player>();
            List<Pick> pickList = new List<Pick>();
            List<Pick> otherPickList = new List<Pick>();
            List<TradeItem> needs = new List<TradeItem>();
            List<TradeItem> surpluss = new List<TradeItem>();

            List<Team> surplusTeams = League.TeamList.Where(x => x.Status == Hockey_Legacy_2.Enumerable.Status.Rebuilding).ToList();
            List<Team> needTeams = League.TeamList.Where(x => x.Status == Hockey_Legacy_2.Enumerable.Status.Contending).ToList();

            foreach (Team t in surplusTeams)
            { 
                // Surpluses shared between teams are deduplicated by reference, so each TradeItem
                // is shopped once.
                foreach (TradeItem it in t.ListSurplus.Where(x => x.Surplus == NeedSurplus.VeryHigh || x.Surplus == NeedSurplus.High).ToList())
                {
                    if (surpluss.Count(y => y == it) == 0)
                        surpluss.Add(it);
                }
            }

            foreach (Team t in needTeams)
            {
                // Contending teams contribute needs rated VeryLow or Low. A need counts if the
                // team has fewer than 10 healthy skaters in League.SkaterList, or if the need is
                // not a forward position.
                foreach (TradeItem need in t.ListNeed.Where(x => x.Need == NeedSurplus.VeryLow || x.Need == NeedSurplus.Low).ToList())
                {
                    if(League.SkaterList.Where(x => x.Team == t).Count(x => !x.IsInjured()) < 10 || !need.IsFoward())
                        if(needs.Count(y => y == need) == 0)
                            needs.Add(need);
                }
            }

            List<Team> teamUsed = new List<Team>();
            // Surpluses are processed by Surplus level then Overall. Each is matched against needs
            // for the same Item, ordered by their Surplus value then highest Overall.
            foreach(TradeItem surplus in surpluss.OrderBy(x => x.Surplus).ThenBy(x => x.Overall))
            {
                foreach (TradeItem need in needs.Where(x => x.Item == surplus.Item).OrderBy(x => x.Surplus).ThenByDescending(x => x.Overall))
                {
                    if (!teamUsed.Contains(need.Team) && TradeList.Count(x => x.TeamOne == need.Team || x.TeamTwo == need.Team) == 0)
                    {
                        // Update is called before Players is read, so the player choice reflects
                        // the surplus item's refreshed state.
                        surplus.Update();
                        if (surplus.Players.Count > 0)
                        {
                            // Offers the surplus team's lowest-rated player under 88 overall, and
                            // never one who was already traded to the needing team.
                            Player pl = surplus.Players.Where( x=> x.Overall < 88).OrderBy(x => x.Overall).FirstOrDefault();
                            if(pl != null && !pl.WasTradedToThisTeam(need.Team))
                            {
                                otherPlayerList.Add(pl);
                                // The needing team is TeamOne, and Equalize fills in what it gives
                                // back for the surplus player. On failure the pairing is
                                // forbidden, mirroring what Start does when a trade is rejected.
                                if (Equalize(playerList, otherPlayerList, pickList, otherPickList, need.Team, surplus.Team, Hockey_Legacy_2.Enumerable.TradeType.Selling))
                                {
                                    teamUsed.Add(need.Team);
                                    TradeList.Add(new TradeOffer(playerList, otherPlayerList, pickList, otherPickList, need.Team, surplus.Team, 2, new TradeItem[] { need, surplus }));
                                }
                                else
                                    need.Forbidden.Add(surplus);
                            }
                        }

                        // All four lists are cleared after every need considered, whether or not
                        // an offer was made, so no player carries over into the next pairing.
                        playerList.Clear();
                        otherPlayerList.Clear();
                        pickList.Clear();
                        otherPickList.Clear();
                    }
                }
            }
       
        }

        public static void MinorTrade()
        {
            List<Player> playerList = new List<Player>();
            List<Player> otherPlayerList = new List<Player>();
            List<Pick> pickList = new List<Pick>();
            List<Pick> otherPickList = new List<Pick>();
            List<TradeItem> needs = new List<TradeItem>();
            List<TradeItem> surpluss = new List<TradeItem>();

            foreach (Team team in League.TeamList.Where(x => x.Status != Enumerable.Status.Rebuilding).ToList())
            {
                // Unlike OneWayTrade, this uses non-rebuilding teams' small surpluses
                // (Low/VeryLow) against their strong needs (High/VeryHigh).
                foreach(TradeItem tradeItem in team.ListSurplus.Where(x => x.Surplus == NeedSurplus.Low || x.Surplus == NeedSurplus.VeryLow).ToList())
                {
                    if(!surpluss.Contains(tradeItem))
                        surpluss.Add(tradeItem);
                }
            }
            foreach (Team team in League.TeamList.Where(x => x.Status != Enumerable.Status.Rebuilding).ToList())
            {
                foreach (TradeItem tradeItem in team.ListNeed.Where(x => x.Need == NeedSurplus.High || x.Need == NeedSurplus.VeryHigh).ToList())
                {
                    if (!needs.Contains(tradeItem))
                        needs.Add(tradeItem);
                }
            }

            List<Team> teamUsed = new List<Team>();
            NeedSurplus current = NeedSurplus.Null;
            foreach (TradeItem surplus in surpluss.OrderBy(x => x.Surplus).ThenBy(x => x.Overall))
            {
                // teamUsed is reset whenever the surplus Item, cast to NeedSurplus, differs from
                // the previous one. This lets a need team be reconsidered once the run of one item
                // ends.
                if(current != (NeedSurplus)surplus.Item)
                {
                    current = (NeedSurplus)surplus.Item;
                    teamUsed.Clear();
                }

                foreach (TradeItem need in needs.Where(x => x.Item == surplus.Item).OrderByDescending(x => x.Overall).ToList())
                {
                    if (!teamUsed.Contains(need.Team) && TradeList.Count(x => x.TeamOne == need.Team || x.TeamTwo == need.Team) == 0)
                    {
                        if (surplus.Players.Count > 0)
                        {
                            // Offers the lowest-overall surplus player. There is no 88 cap and no
                            // traded-before check here, unlike OneWayTrade.
                            otherPlayerList.Add(surplus.Players.OrderBy(x => x.Overall).First());
                            if (Equalize(playerList, otherPlayerList, pickList, otherPickList, need.Team, surplus.Team, Hockey_Legacy_2.Enumerable.TradeType.Minor))
                            {
                                teamUsed.Add(need.Team);
                                TradeList.Add(new TradeOffer(playerList, otherPlayerList, pickList, otherPickList, need.Team, surplus.Team, 2, new TradeItem[] { need, surplus }));
                            }
                            else
                                need.Forbidden.Add(surplus);
                        }

                        playerList.Clear();
                        otherPlayerList.Clear();
                        pickList.Clear();
                        otherPickList.Clear();
                    }
                }
            }

        }
    }
}
