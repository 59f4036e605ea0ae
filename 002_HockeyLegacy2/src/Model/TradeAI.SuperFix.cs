/*
 * Runs a roster-repair pass for every team other than League.USER_TEAM, moving players through
 * trades, signings and generated players. Each team first trades away elite goalies beyond its
 * best one, then, if its Status is Rebuilding, Contender or Pretender and its best signed goalie
 * is rated under 83, re-signs or trades for one. Next it fills its NbAHLDefense, NbAHLFoward and
 * NbAHLGoalie counts by signing players with TeamID 100, then by trading, then by
 * League.GeneratePlayerForce. A last pass lets teams holding more than eight signed goalies offer
 * one away. All trades share four list buffers: each attempt fills them, calls Equalize and, only
 * if that returns true, League.Trade, then clears them.
 */
using Hockey_Legacy_2.Enumerable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
  using Enumerable = System.Linq.Enumerable;

  public partial class TradeAI
  {
    /// <summary>
    /// Takes no arguments and returns nothing; every effect goes through League, the Team objects
    /// and News. TradeList is only created here when it is null.
    /// </summary>
    public static void SuperFix()
    {
      if (TradeList == null)
        TradeAI.TradeList = new List<TradeOffer>();
      // Reset to zero at the start of each position block; it counts only that block's signings
      // and is subtracted from the count of players to generate.
      int signedCount = 0;
      int cap = 0;
      // The four buffers below are shared by every trade attempt in both passes, so each attempt
      // must leave them empty or the next offer would carry stale players or picks.
      List<Player> playerListOne = new List<Player>();
      List<Player> playerListTwo = new List<Player>();
      List<Pick> pickListOne = new List<Pick>();
      List<Pick> pickListTwo = new List<Pick>();
      List<Goalie> goalieTargets = new List<Goalie>();
      List<Skater> defenseTargets = new List<Skater>();
      List<Skater> forwardTargets = new List<Skater>();
      List<Goalie> surplusGoalies = new List<Goalie>();
      // Only non-user teams start trades in this loop, but the partner lists below come from all
      // of League.TeamList.
      foreach (Team team in League.TeamList.Where<Team>(x => x.ID != League.USER_TEAM))
      {
        // Refreshed before the checks below read the team's goalies and Status; it is called again
        // after the goalie search.
        team.SetStock();
        // Needs more than one signed goalie rated 86 or more before any is treated as surplus.
        if (team.GoalieList.Count<Goalie>(x => x.Overall >= 86 && x.Contract != null) > 1)
        {
          // Sorts the signed 86+ goalies by Value, highest first, skips the first so the best one
          // stays, then reorders the rest lowest Value first. Example: Values 90, 80 and 70 give a
          // surplus list of [70, 80].
          surplusGoalies = Enumerable.OrderBy<Goalie, int>(Enumerable.Skip<Goalie>(Enumerable.OrderByDescending<Goalie, int>(Enumerable.Where<Goalie>(team.GoalieList, x => x.Overall >= 86 && x.Contract != null), x => x.Value), 1), x => x.Value).ToList<Goalie>();
          for (int index = 0; index < surplusGoalies.Count; ++index)
          {
            // Partners are other teams with no goalie rated 86 or more, signed or not.
            // OrderByDescending on a bool puts true first, so teams from the other conference are
            // tried before same-conference teams.
            foreach (Team teamTwo in Enumerable.OrderByDescending<Team, bool>(Enumerable.Where<Team>(League.TeamList, x =>
            {
              if (x.ID != team.ID)
                return x.GoalieList.Count<Goalie>(y => y.Overall >= 86) == 0;
              return false;
            }), x => x.Conference != team.Conference).ToList<Team>())
            {
              // Each attempt offers only this one goalie; Equalize is asked to balance it as a
              // Salary trade.
              playerListOne.Add(surplusGoalies[index]);
              if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, teamTwo, TradeType.Salary) && League.Trade(team, teamTwo, playerListOne, playerListTwo, pickListOne, pickListTwo, null, null))
              {
                // On success the buffers are emptied and the loop moves on to the next surplus
                // goalie, so each goalie is traded at most once.
                playerListTwo.Clear();
                playerListOne.Clear();
                pickListTwo.Clear();
                pickListOne.Clear();
                break;
              }
              // After a failed attempt the buffers are emptied so the same goalie is offered alone
              // to the next partner.
              playerListTwo.Clear();
              playerListOne.Clear();
              pickListTwo.Clear();
              pickListOne.Clear();
            }
          }
        }
        if (team.Status == Status.Rebuilding || team.Status == Status.Contender || team.Status == Status.Pretender)
        {
          // First needs at least one goalie with a contract on the team; with none, it throws
          // InvalidOperationException.
          Goalie bestGoalie = Enumerable.First<Goalie>(Enumerable.OrderByDescending<Goalie, int>(Enumerable.Where<Goalie>(team.GoalieList, x => x.Contract != null), x => x.Overall));
          if (bestGoalie.Overall < 83)
          {
            List<Goalie> list;
            // Counts every goalie on the team rated 83 or more, signed or not; if one exists, the
            // team tries to keep it rather than trade for another.
            if (team.GoalieList.Count<Goalie>(x => x.Overall >= 83) > 0)
            {
              // Takes the highest-Value goalie of this team, rated 83 or more, whose contract
              // length is zero; null when none fits.
              Goalie ownGoalie = Enumerable.FirstOrDefault<Goalie>(Enumerable.OrderByDescending<Goalie, int>(Enumerable.Where<Goalie>(League.GoalieList, x => x.TeamID == team.ID && x.Contract != null && (x.Contract.Lenght == 0 && x.Overall >= 83)), x => x.Value));
              if (ownGoalie != null)
              {
                ownGoalie.GetAskContract();
                // Signs at the asking terms only when the asking salary fits cap space and cap
                // space is positive.
                if (ownGoalie.AskingContract.Salary <= team.CapSpace && team.CapSpace > 0)
                {
                  ownGoalie.Contract = new Contract(team.ID, ownGoalie.AskingContract.Salary, ownGoalie.AskingContract.Lenght, ownGoalie.AskingContract.OneWay);
                  ownGoalie.TeamID = team.ID;
                  Console.WriteLine("SUPER FIX OWN GOALIE: " + team.City);
                  News.AddFA(team, ownGoalie, ownGoalie.Contract);
                }
                else
                {
                  // Otherwise searches lengths 1 through 8 for the cheapest GetMoneyFromYear
                  // value. The strict less-than keeps the shorter length on ties, and starting at
                  // League.MaxSalary means bestLength stays 0 if every length costs that much or
                  // more. Example: 5M, 4M, 4M, … gives minMoney 4M and bestLength 2.
                  int money = 0;
                  int minMoney = League.MaxSalary;
                  int bestLength = 0;
                  for (int lenght = 1; lenght < 9; ++lenght)
                  {
                    money = ownGoalie.GetMoneyFromYear(lenght);
                    if (money < minMoney)
                    {
                      minMoney = money;
                      bestLength = lenght;
                    }
                  }
                  if (minMoney <= team.CapSpace && team.CapSpace > 0)
                  {
                    // Signs at the cheapest salary found; this constructor is given false and
                    // League.Year instead of the asking contract's flag.
                    ownGoalie.Contract = new Contract(team.ID, minMoney, bestLength, false, League.Year);
                    Console.WriteLine("SUPER FIX OWN GOALIE: " + team.City);
                    News.AddFA(team, ownGoalie, ownGoalie.Contract);
                  }
                  else
                  {
                    // Picks the lowest-Value signed skater paid at least minMoney, so moving him
                    // out would free at least that much cap space.
                    Skater skater = Enumerable.FirstOrDefault<Skater>(Enumerable.OrderBy<Skater, int>(Enumerable.Where<Skater>(team.SkaterList, x =>
                    {
                      if (x.Contract != null)
                        return x.Contract.Salary >= minMoney;
                      return false;
                    }), x => x.Value));
                    if (skater != null)
                    {
                      // Partners need positive cap space of at least minMoney. The list is
                      // materialized with ToList before any trade changes cap space.
                      foreach (Team TeamTwo in Enumerable.Where<Team>(League.TeamList, x => x.CapSpace > 0 && x.CapSpace >= minMoney).ToList<Team>())
                      {
                        playerListOne.Add(skater);
                        if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, TeamTwo, TradeType.Salary) && League.Trade(team, TeamTwo, playerListOne, playerListTwo, pickListOne, pickListTwo, null, null))
                        {
                          // On success only playerListTwo is cleared here; the other buffers are
                          // emptied after this goalie branch ends.
                          playerListTwo.Clear();
                          break;
                        }
                        playerListTwo.Clear();
                        playerListOne.Clear();
                        pickListTwo.Clear();
                        pickListOne.Clear();
                      }
                      // The trade result isn't checked directly; the goalie is signed only if the
                      // team's cap space now covers minMoney.
                      if (team.CapSpace > 0 && team.CapSpace >= minMoney)
                      {
                        ownGoalie.Contract = new Contract(team.ID, minMoney, bestLength, false, League.Year);
                        News.AddFA(team, ownGoalie, ownGoalie.Contract);
                      }
                    }
                  }
                }
              }
            }
            else
            {
              // Partners must have more than one paid goalie rated 83 or more. The team itself
              // can't qualify, because it was just found to have no goalie rated 83 or more.
              foreach (Team Team in Enumerable.Where<Team>(League.TeamList, x =>
              {
                if (Enumerable.Count<Goalie>(x.GoalieList, y =>
                {
                  if (y.Contract != null && y.Contract.Salary > 0)
                    return y.Overall >= 83;
                  return false;
                }) <= 1)
                  return false;
                return true;
              }))
              {
                // Asks for the partner's lowest-Overall qualifying goalie, so the partner keeps
                // its better ones.
                list = Enumerable.ToList<Goalie>(Enumerable.OrderBy<Goalie, int>(Enumerable.Where<Goalie>(Team.GoalieList, y =>
                {
                  if (y.Contract != null && y.Contract.Salary > 0)
                    return y.Overall >= 83;
                  return false;
                }), x => x.Overall));
                if (list.Count > 0)
                {
                  playerListTwo.Add(list[0]);
                  // Unlike the surplus-goalie trades, this request is balanced as a Minor trade
                  // with an empty outgoing side.
                  if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, Team, TradeType.Minor) && League.Trade(team, Team, playerListOne, playerListTwo, pickListOne, pickListTwo, null, null))
                  {
                    playerListTwo.Clear();
                    break;
                  }
                  playerListTwo.Clear();
                  playerListOne.Clear();
                  pickListTwo.Clear();
                  pickListOne.Clear();
                }
              }
            }
            // Refreshes the team's state after any signing or trade in the goalie search.
            team.SetStock();
          }
        }
        // Emptied here so nothing left over from the goalie branch enters the depth trades below.
        playerListTwo.Clear();
        playerListOne.Clear();
        pickListTwo.Clear();
        pickListOne.Clear();
        if (team.NbAHLDefense > 0)
        {
          signedCount = 0;
          Skater signing = null;
          int defenseNeeded = team.NbAHLDefense;
          // Each pass signs at most one defenseman. The loop stops early when
          // Verification.MaxContract(team, 1) is false or no candidate is found.
          for (int index = 0; index < defenseNeeded; ++index)
          {
            if (!Verification.MaxContract(team, 1))
              break;
            // Asking contracts are computed first for every TeamID 100 defenseman lacking one,
            // because the filter below reads AskingContract.Salary and would fail on null.
            foreach (Skater freeAgent in Enumerable.ToList<Skater>(Enumerable.Where<Skater>(League.SkaterList, x =>
            {
              if (x.TeamID == 100 && x.Position == Position.D)
                return x.AskingContract == null;
              return false;
            })))
              freeAgent.GetAskContract();
            // Chooses the lowest-Value defenseman rated 77 or more whose asking salary, cut by 10
            // percent, fits cap space. Example: an asking 1,000,000 needs 900,000 of cap space,
            // yet the contract below pays the full 1,000,000.
            signing = Enumerable.FirstOrDefault<Skater>(Enumerable.OrderBy<Skater, int>(Enumerable.Where<Skater>(League.SkaterList, x =>
            {
              if (x.TeamID == 100 && x.Position == Position.D && x.Overall >= 77)
                return x.AskingContract.Salary * 0.9f <= team.CapSpace;
              return false;
            }), x => x.Value));
            if (signing != null)
            {
              // A one-year contract at the asking salary, with true and League.Year passed to the
              // constructor.
              signing.Contract = new Contract(team.ID, signing.AskingContract.Salary, 1, true, League.Year);
              signing.TeamID = team.ID;
              team.Add(signing, true);
              ++signedCount;
              News.AddFA(team, signing, signing.Contract);
            }
            else
              break;
          }
          // The remaining need is NbAHLDefense as it reads now minus this block's signings;
          // trading is tried only when that is positive.
          int defenseLeft = team.NbAHLDefense;
          if (defenseLeft - signedCount > 0)
          {
            // The salary floor for a trade chip is the sum of the three NbAHL counts times
            // 1,000,000. Example: counts 1, 2 and 1 give 4,000,000.
            cap = (team.NbAHLGoalie + team.NbAHLFoward + team.NbAHLDefense) * 1000000;
            // The chip is the lowest-Value signed non-defenseman paid at least that floor, so
            // trading him away keeps the team's defense intact.
            Skater tradeChip = Enumerable.FirstOrDefault<Skater>(Enumerable.Where<Skater>(Enumerable.OrderBy<Skater, int>(team.SkaterList, x => x.Value), x =>
            {
              if (x.Contract != null && x.Position != Position.D)
                return x.Contract.Salary >= cap;
              return false;
            }));
            List<Team> list = new List<Team>();
            if (tradeChip != null)
              list = Enumerable.ToList<Team>(Enumerable.ThenBy<Team, bool>(Enumerable.OrderBy<Team, int>(Enumerable.Where<Team>(League.TeamList, x =>
              {
                if (x.CapSpace >= tradeChip.Contract.Salary)
                  return Enumerable.Count<Skater>(x.SkaterList, y =>
                  {
                    if (y.Overall >= 77 && y.Position == Position.D && y.Contract != null)
                      return y.Contract.Salary > 0;
                    return false;
                  }) > 6;
                return false;
              }), x => x.RosterValue), x => x.Conference == team.Conference));
            if (tradeChip != null && list.Count > 0)
            {
              // NbAHLDefense is reread on every pass, so a trade that lowers it to zero ends the
              // partner loop.
              for (int index1 = 0; index1 < Enumerable.Count<Team>(list) && team.NbAHLDefense > 0; ++index1)
              {
                // The chip goes into the offer only when the floor is at least the team's cap
                // space; otherwise this side starts with no player.
                if (cap >= team.CapSpace)
                  playerListOne.Add(tradeChip);
                // Targets are the partner's signed defensemen rated 77 or more whose salary fits
                // cap space plus the chip's salary, lowest Value first.
                defenseTargets = Enumerable.ToList<Skater>(Enumerable.OrderBy<Skater, int>(Enumerable.Where<Skater>(list[index1].SkaterList, x =>
                {
                  if (x.Overall >= 77 && x.Position == Position.D && x.Contract != null)
                    return x.Contract.Salary <= team.CapSpace + tradeChip.Contract.Salary;
                  return false;
                }), x => x.Value));
                for (int index2 = 0; index2 < defenseTargets.Count; ++index2)
                {
                  // Targets are tried one at a time. A successful trade breaks only this inner
                  // loop; the outer loop then clears the other buffers and goes on to the next
                  // partner if NbAHLDefense is still positive.
                  playerListTwo.Add(defenseTargets[index2]);
                  if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], TradeType.Minor))
                  {
                    TradeOffer trade = new TradeOffer(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], 2, null);
                    if (League.Trade(trade.TeamOne, trade.TeamTwo, trade.PlayerOne, trade.PlayerTwo, trade.PickOne, trade.PickTwo, null, null))
                    {
                      playerListTwo.Clear();
                      break;
                    }
                  }
                  else if (index2 == defenseTargets.Count - 1)
                  {
                    // When Equalize rejects the last target, one more attempt is made with the
                    // partner's side left empty.
                    playerListTwo.Clear();
                    if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], TradeType.Minor))
                    {
                      TradeOffer trade = new TradeOffer(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], 2, null);
                      if (League.Trade(trade.TeamOne, trade.TeamTwo, trade.PlayerOne, trade.PlayerTwo, trade.PickOne, trade.PickTwo, null, null))
                      {
                        playerListTwo.Clear();
                        break;
                      }
                    }
                  }
                  // Cleared after every attempt so each target is offered alone.
                  playerListTwo.Clear();
                }
                playerListOne.Clear();
                pickListTwo.Clear();
                pickListOne.Clear();
              }
            }
          }
          // Whatever need remains after signings is met with generated defensemen of type TWD;
          // with no shortfall the loop doesn't run.
          int defenseShort = team.NbAHLDefense;
          for (int index = 0; index < defenseShort - signedCount; ++index)
            League.GeneratePlayerForce(team.ID, Position.D, PlayerType.TWD);
        }
        // Mirrors the defense block for forwards, that is, skaters whose Position isn't D.
        if (team.NbAHLFoward > 0)
        {
          signedCount = 0;
          Skater signing = null;
          int forwardNeeded = team.NbAHLFoward;
          for (int index = 0; index < forwardNeeded; ++index)
          {
            if (!Verification.MaxContract(team, 1))
              break;
            // Asking contracts are filled in before the filter below reads their salary.
            foreach (Skater freeAgent in Enumerable.ToList<Skater>(Enumerable.Where<Skater>(League.SkaterList, x =>
            {
              if (x.TeamID == 100 && x.Position != Position.D)
                return x.AskingContract == null;
              return false;
            })))
              freeAgent.GetAskContract();
            // Same 10 percent cut on asking salary as for defensemen, with the same full-salary
            // contract.
            signing = Enumerable.FirstOrDefault<Skater>(Enumerable.OrderBy<Skater, int>(Enumerable.Where<Skater>(League.SkaterList, x =>
            {
              if (x.TeamID == 100 && x.Position != Position.D && x.Overall >= 77)
                return x.AskingContract.Salary * 0.9f <= team.CapSpace;
              return false;
            }), x => x.Value));
            if (signing != null)
            {
              signing.Contract = new Contract(team.ID, signing.AskingContract.Salary, 1, true, League.Year);
              signing.TeamID = team.ID;
              team.Add(signing, true);
              ++signedCount;
              News.AddFA(team, signing, signing.Contract);
            }
            else
              break;
          }
          int forwardLeft = team.NbAHLFoward;
          if (forwardLeft - signedCount > 0)
          {
            cap = (team.NbAHLGoalie + team.NbAHLFoward + team.NbAHLDefense) * 1000000;
            // Here the chip is a defenseman, so trading him away keeps the forward group intact.
            Skater tradeChip = Enumerable.FirstOrDefault<Skater>(Enumerable.Where<Skater>(Enumerable.OrderBy<Skater, int>(team.SkaterList, x => x.Value), x =>
            {
              if (x.Contract != null && x.Position == Position.D)
                return x.Contract.Salary >= cap;
              return false;
            }));
            List<Team> list = new List<Team>();
            if (tradeChip != null)
              list = Enumerable.ToList<Team>(Enumerable.ThenBy<Team, bool>(Enumerable.OrderBy<Team, int>(Enumerable.Where<Team>(League.TeamList, x =>
              {
                if (x.CapSpace >= tradeChip.Contract.Salary)
                  return Enumerable.Count<Skater>(x.SkaterList, y =>
                  {
                    if (y.Overall >= 77 && y.Position != Position.D && y.Contract != null)
                      return y.Contract.Salary > 0;
                    return false;
                  }) > 6;
                return false;
              }), x => x.RosterValue), x => x.Conference == team.Conference));
            if (tradeChip != null && list.Count > 0)
            {
              // NbAHLFoward is reread on every pass, so the loop ends once a trade lowers it to
              // zero.
              for (int index1 = 0; index1 < Enumerable.Count<Team>(list) && team.NbAHLFoward > 0; ++index1)
              {
                if (cap >= team.CapSpace)
                  playerListOne.Add(tradeChip);
                // Targets are the partner's signed forwards rated 77 or more whose salary fits cap
                // space plus the chip's salary.
                forwardTargets = Enumerable.ToList<Skater>(Enumerable.OrderBy<Skater, int>(Enumerable.Where<Skater>(list[index1].SkaterList, x =>
                {
                  if (x.Overall >= 77 && x.Position != Position.D && x.Contract != null)
                    return x.Contract.Salary <= team.CapSpace + tradeChip.Contract.Salary;
                  return false;
                }), x => x.Value));
                for (int index2 = 0; index2 < forwardTargets.Count; ++index2)
                {
                  playerListTwo.Add(forwardTargets[index2]);
                  if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], TradeType.Minor))
                  {
                    TradeOffer trade = new TradeOffer(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], 2, null);
                    if (League.Trade(trade.TeamOne, trade.TeamTwo, trade.PlayerOne, trade.PlayerTwo, trade.PickOne, trade.PickTwo, null, null))
                    {
                      playerListTwo.Clear();
                      break;
                    }
                  }
                  else if (index2 == forwardTargets.Count - 1)
                  {
                    // Last-target fallback with an empty partner side, as in the defense block.
                    playerListTwo.Clear();
                    if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], TradeType.Minor))
                    {
                      TradeOffer trade = new TradeOffer(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], 2, null);
                      if (League.Trade(trade.TeamOne, trade.TeamTwo, trade.PlayerOne, trade.PlayerTwo, trade.PickOne, trade.PickTwo, null, null))
                      {
                        playerListTwo.Clear();
                        break;
                      }
                    }
                  }
                  playerListTwo.Clear();
                }
                playerListOne.Clear();
                pickListTwo.Clear();
                pickListOne.Clear();
              }
            }
          }
          int forwardShort = team.NbAHLFoward;
          // Remaining forwards are generated at Position.C with type TWF.
          for (int index = 0; index < forwardShort - signedCount; ++index)
            League.GeneratePlayerForce(team.ID, Position.C, PlayerType.TWF);
        }
        int goalieNeeded = team.NbAHLGoalie;
        if (goalieNeeded > 0)
        {
          signedCount = 0;
          Goalie signing = null;
          int index = 0;
          // Uses a while loop whose counter rises only on a signing; the other exits are the
          // MaxContract check and the break when no candidate is found.
          while (index < goalieNeeded)
          {
            if (!Verification.MaxContract(team, 1))
              break;
            // Every TeamID 100 goalie lacking an asking contract gets one, since the filter below
            // reads AskingContract.Salary.
            foreach (Goalie freeAgent in League.GoalieList.Where<Goalie>(x =>
            {
              if (x.TeamID == 100)
                return x.AskingContract == null;
              return false;
            }).ToList<Goalie>())
              freeAgent.GetAskContract();
            // Takes the lowest-Value TeamID 100 goalie rated 77 or more whose asking salary, cut
            // by 10 percent, fits cap space.
            signing = Enumerable.FirstOrDefault<Goalie>(Enumerable.OrderBy<Goalie, int>(Enumerable.Where<Goalie>(League.GoalieList, x =>
            {
              if (x.TeamID == 100 && x.Overall >= 77)
                return x.AskingContract.Salary * 0.9f <= team.CapSpace;
              return false;
            }), x => x.Value));
            if (signing != null)
            {
              signing.Contract = new Contract(team.ID, signing.AskingContract.Salary, 1, true, League.Year);
              signing.TeamID = team.ID;
              team.Add(signing, true);
              ++signedCount;
              News.AddFA(team, signing, signing.Contract);
              ++index;
            }
            else
              break;
          }
          int goalieLeft = team.NbAHLGoalie;
          if (goalieLeft - signedCount > 0)
          {
            cap = (team.NbAHLGoalie + team.NbAHLFoward + team.NbAHLDefense) * 1000000;
            // The chip can be any signed skater paid at least the floor, since none of them is a
            // goalie.
            Skater skater = Enumerable.FirstOrDefault<Skater>(Enumerable.Where<Skater>(Enumerable.OrderBy<Skater, int>(team.SkaterList, x => x.Value), x =>
            {
              if (x.Contract != null)
                return x.Contract.Salary >= cap;
              return false;
            }));
            List<Team> list = new List<Team>();
            if (skater != null)
              list = Enumerable.ToList<Team>(Enumerable.ThenBy<Team, bool>(Enumerable.OrderBy<Team, int>(Enumerable.Where<Team>(League.TeamList, x =>
              {
                if (x.CapSpace >= skater.Contract.Salary)
                  return Enumerable.Count<Goalie>(x.GoalieList, y => y.Overall >= 76) > 2;
                return false;
              }), x => x.RosterValue), x => x.Conference == team.Conference));
            if (skater != null && list.Count > 0)
            {
              for (int index1 = 0; index1 < Enumerable.Count<Team>(list) && team.NbAHLGoalie > 0; ++index1)
              {
                if (cap >= team.CapSpace)
                  playerListOne.Add(skater);
                // Targets are the partner's signed goalies rated 76 or more whose salary fits cap
                // space plus the chip's salary, lowest Value first.
                goalieTargets = Enumerable.ToList<Goalie>(Enumerable.OrderBy<Goalie, int>(Enumerable.Where<Goalie>(list[index1].GoalieList, x =>
                {
                  if (x.Overall >= 76 && x.Contract != null)
                    return x.Contract.Salary <= team.CapSpace + skater.Contract.Salary;
                  return false;
                }), x => x.Value));
                for (int index2 = 0; index2 < goalieTargets.Count; ++index2)
                {
                  playerListTwo.Add(goalieTargets[index2]);
                  if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], TradeType.Minor))
                  {
                    TradeOffer trade = new TradeOffer(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], 2, null);
                    if (League.Trade(trade.TeamOne, trade.TeamTwo, trade.PlayerOne, trade.PlayerTwo, trade.PickOne, trade.PickTwo, null, null))
                    {
                      playerListTwo.Clear();
                      break;
                    }
                  }
                  else if (index2 == goalieTargets.Count - 1)
                  {
                    // Last-target fallback with an empty partner side, as in the skater blocks.
                    playerListTwo.Clear();
                    if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], TradeType.Minor))
                    {
                      TradeOffer trade = new TradeOffer(playerListOne, playerListTwo, pickListOne, pickListTwo, team, list[index1], 2, null);
                      if (League.Trade(trade.TeamOne, trade.TeamTwo, trade.PlayerOne, trade.PlayerTwo, trade.PickOne, trade.PickTwo, null, null))
                      {
                        playerListTwo.Clear();
                        break;
                      }
                    }
                  }
                  playerListTwo.Clear();
                }
                playerListOne.Clear();
                pickListTwo.Clear();
                pickListOne.Clear();
              }
            }
          }
          int goalieShort = team.NbAHLGoalie;
          // Remaining goalies are generated with type DFD.
          for (int index1 = 0; index1 < goalieShort - signedCount; ++index1)
            League.GeneratePlayerForce(team.ID, Position.G, PlayerType.DFD);
        }
        // After the three position blocks, players are generated once more for each of the three
        // NbAHL counts as they read at this point; these loops run whether or not the blocks above
        // already generated players.
        int goalieCount = team.NbAHLGoalie;
        for (int index = 0; index < goalieCount; ++index)
          League.GeneratePlayerForce(team.ID, Position.G, PlayerType.DFD);
        int defenseCount = team.NbAHLDefense;
        for (int index = 0; index < defenseCount; ++index)
          League.GeneratePlayerForce(team.ID, Position.D, PlayerType.TWD);
        int forwardCount = team.NbAHLFoward;
        for (int index = 0; index < forwardCount; ++index)
          League.GeneratePlayerForce(team.ID, Position.C, PlayerType.TWF);
      }
      // Second pass: only non-user teams with more than eight signed goalies try to move one.
      foreach (Team team in Enumerable.Where<Team>(League.TeamList, x =>
      {
        if (Enumerable.Count<Goalie>(x.GoalieList, y => y.Contract != null) <= 8)
          return false;
        return x.ID != League.USER_TEAM;
      }))
      {
        // Offers the lowest-Value signed goalie with non-negative Value and Overall of 77 or less;
        // null when none fits, in which case no trade is tried.
        Goalie extraGoalie = Enumerable.FirstOrDefault<Goalie>(Enumerable.OrderBy<Goalie, int>(Enumerable.Where<Goalie>(team.GoalieList, x =>
        {
          if (x.Contract != null && x.Value >= 0)
            return x.Overall <= 77;
          return false;
        }), x => x.Value));
        // Partners are other teams whose signed-goalie count plus two is under eight, so at most
        // five. Example: five qualifies (7 < 8), six doesn't (8). They are shuffled by ordering on
        // Random.
        List<Team> list = Enumerable.ToList<Team>(Enumerable.OrderBy<Team, int>(Enumerable.Where<Team>(League.TeamList, x =>
        {
          if (x.ID != team.ID)
            return Enumerable.Count<Goalie>(x.GoalieList, y => y.Contract != null) + 2 < 8;
          return false;
        }), x => x.Random));
        if (extraGoalie != null)
        {
          foreach (Team teamTwo in list)
          {
            // Here the buffers are cleared before each attempt rather than after, so leftovers
            // from the team loop or a failed Equalize can't leak into the offer.
            playerListTwo.Clear();
            playerListOne.Clear();
            pickListTwo.Clear();
            pickListOne.Clear();
            playerListOne.Add(extraGoalie);
            if (Equalize(playerListOne, playerListTwo, pickListOne, pickListTwo, team, teamTwo, TradeType.Minor))
            {
              TradeOffer trade = new TradeOffer(playerListOne, playerListTwo, pickListOne, pickListTwo, team, teamTwo, 2, null);
              if (League.Trade(trade.TeamOne, trade.TeamTwo, trade.PlayerOne, trade.PlayerTwo, trade.PickOne, trade.PickTwo, null, null))
              {
                playerListTwo.Clear();
                // One successful trade ends this team's search, so each team moves at most one
                // goalie in this pass.
                break;
              }
            }
          }
        }
      }
    }
  }
}
