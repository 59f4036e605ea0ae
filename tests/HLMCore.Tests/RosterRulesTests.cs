/*
 * Starts a career with team 7 as the user and checks the roster rules through Lineup, Team,
 * Verification and Player calls. Some tests then sim through the first games, so a move has to
 * show up in who actually plays. Injury outcomes are made repeatable by seeding League.Generator
 * before the career starts.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using HLMCore.Model;

namespace HLMCore.Tests
{
    // The rules under the roster pages: lines, roster moves, the injury reserve and jersey numbers.
    public class RosterRulesTests
    {
        static Team UserTeam() => League.TeamList.First(t => t.ID == League.USER_TEAM);

        /// <summary>
        /// Counts a skater as playing when he is on any of the four forward lines or three defence
        /// pairs; Scratch and Minor aren't checked.
        /// </summary>
        static bool Dressed(Lineup lineup, Skater s) =>
            new[] { lineup.FirstLine, lineup.SecondLine, lineup.ThirdLine, lineup.ForthLine, lineup.FirstPair, lineup.SecondPair, lineup.ThirdPair }.Any(l => l.Contains(s));

        [Fact]
        public void AScratchSwappedIntoTheFirstLineLowersTheRatingAndPlaysTheNextGame()
        {
            NewLeague.Start(7);
            var team = UserTeam();
            var lineup = team.LineUp;
            // Takes the first line's best offensive player and swaps him with the first scratch
            // who isn't a defenceman.
            var star = lineup.FirstLine.OrderByDescending(x => x.Offense).First();
            var scratch = lineup.Scratch.First(x => x.Position != Position.D);
            // Read before the swap so the drop in team offense can be compared afterwards.
            var offense = team.Offense;

            lineup.SwitchSkater(star, scratch);

            Assert.True(team.Offense < offense);
            Assert.Contains(scratch, lineup.FirstLine);
            Assert.Contains(star, lineup.Scratch);
            var firstGame = League.GameList.Where(g => g.Home == team || g.Away == team).Min(g => g.Date);
            // The target is the day ID of the team's first game plus one; the asserts expect the
            // scratch to have exactly one game and the star none.
            League.Sim(League.DayList.First(d => d.Date == firstGame).ID + 1);
            Assert.Equal(1, scratch.GetThisYearStats().GamePlayed);
            Assert.Equal(0, star.GetThisYearStats().GamePlayed);

            // Moved onto an empty scratch card, he is scratched, not lost.
            lineup.SwitchSkater(scratch, new[] { 2, 0, 0 });
            Assert.Contains(scratch, lineup.Scratch);
            Assert.False(Dressed(lineup, scratch));
        }

        [Fact]
        public void ARosterMoveSwapsAPlayerWithTheFarmWithinTheLimits()
        {
            NewLeague.Start(7);
            var team = UserTeam();
            // The player sent down is on the roster but not in the lineup; the one called up is
            // off the roster with a positive salary. Neither is a defenceman.
            var down = team.SkaterList.First(x => x.OnRoster && x.OnLineUp == false && x.Position != Position.D && x.Contract != null);
            var up = team.SkaterList.First(x => !x.OnRoster && x.Position != Position.D && x.Contract != null && x.Contract.Salary > 0);

            // Takes the players going up first, then the players going down.
            team.LineUp.MouvementNoUpdate(new List<Player> { up }, new List<Player> { down });

            Assert.True(up.OnRoster);
            Assert.False(down.OnRoster);
            // After the move, the goalie limits sit at their edges: MaxGoalieOnRoster holds with 1
            // but not 0, and MinGoalieOnRoster holds with -1 but not 0.
            Assert.True(Verification.MaxGoalieOnRoster(team, 1) && !Verification.MaxGoalieOnRoster(team, 0));
            Assert.True(Verification.MinGoalieOnRoster(team, -1) && !Verification.MinGoalieOnRoster(team, 0));
        }

        [Fact]
        public void AnInjuredPlayerOnTheReserveLeavesTheLinesAndComesBackWhenTakenOff()
        {
            NewLeague.Start(7);
            var lineup = UserTeam().LineUp;
            var player = lineup.FirstLine[0];
            player.Injuries.Add(new Injury(InjuryType.Knee, Motivation.Low, 5, League.Today.Date));
            // Both the injury and the reserve flag are set before SetLineUp(true) rebuilds the
            // lines.
            player.OnInjuryReserve = true;

            lineup.SetLineUp(true);
            Assert.False(Dressed(lineup, player));

            // Both are undone before the rebuild, so the player can be placed on a line again.
            player.OnInjuryReserve = false;
            player.Injuries.Clear();
            lineup.SetLineUp(true);
            Assert.True(Dressed(lineup, player));
        }

        [Fact]
        public void InjuriesFollowTheSettingsAndAnInjuredUserPlayerIsReportedAndLeavesTheRoster()
        {
            // Seeded before Start, so the league build and both sims draw the same numbers on
            // every run.
            League.Generator = new Random(3);
            NewLeague.Start(7);
            var firstGame = League.DayList.First(d => d.Date == League.GameList.Min(g => g.Date)).ID;
            League.GameConfig.Injury = false;
            // With injuries off, ten days of play from the first game day must leave no skater
            // injured anywhere.
            League.Sim(firstGame + 10);
            Assert.DoesNotContain(League.SkaterList, x => x.IsInjured());

            League.GameConfig.Injury = true;
            League.GameConfig.InjuryFrequency = 5;
            League.Sim(firstGame + 30);
            // Keeps injury notices that aren't healing notices.
            var reported = League.Notifications.Where(a => a.IsInjury && !a.IsInjuryHealty).Select(a => a.Player).ToList();
            Assert.NotEmpty(reported);
            // Only reported players who are still injured are checked: each must be off the roster
            // and on no line.
            Assert.All(reported.Where(x => x.IsInjured()), x => Assert.False(x.OnRoster || x is Skater s && Dressed(UserTeam().LineUp, s)));
            Assert.True(UserTeam().NumberOnRoster <= League.MaxOnRoster);
        }

        [Fact]
        public void TheUserTeamWearsDistinctNumbersAndATakenOneIsReplaced()
        {
            NewLeague.Start(7);
            // Skaters and goalies under contract with the user team.
            var players = UserTeam().SkaterList.Cast<Player>().Concat(UserTeam().GoalieList).Where(x => x.TeamID == League.USER_TEAM && x.Contract != null).ToList();

            Assert.All(players, p => Assert.InRange(p.Number, 1, 98));
            Assert.Equal(players.Count, players.Select(p => p.Number).Distinct().Count());
            players[1].SetNumber(players[0].Number);
            // Called with no argument after taking a teammate's number, SetNumber must choose
            // another one.
            players[1].SetNumber();
            Assert.NotEqual(players[0].Number, players[1].Number);
        }
    }
}
