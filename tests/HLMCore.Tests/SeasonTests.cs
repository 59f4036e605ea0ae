/*
 * Builds a league for team 6 from the shipped data and checks what simming produces: scored games,
 * standings totals, player goals, goal events and the effect of the scoring setting.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace HLMCore.Tests
{
    public class SeasonTests
    {
        [Fact]
        public void NewGameBuildsTheLeagueFromTheShippedData()
        {
            NewLeague.Start(6);

            Assert.Equal(6, League.USER_TEAM);
            Assert.True(League.TeamList.Count >= 31);
            foreach (var team in League.TeamList)
            {
                Assert.True(team.SkaterList.Count >= 18, team.City);
                Assert.True(team.GoalieList.Count >= 2, team.City);
                Assert.True(team.CapSpend <= League.SalaryCap, team.City);
            }
            // Every team must have exactly 82 scheduled games, home and away together.
            Assert.All(League.TeamList, t => Assert.Equal(82, League.GameList.Count(g => g.Home == t || g.Away == t)));
        }

        [Fact]
        public void DaysPlayedThroughDayScoreGamesAndChangeTheStandings()
        {
            NewLeague.Start(6);
            var firstGameDay = League.GameList.Min(g => g.Date);
            var dayId = League.DayList.First(d => d.Date == firstGameDay).ID;

            // Sims through three game dates, the first game day and the two after it, and stops at
            // day ID dayId + 3.
            League.Sim(dayId + 3);

            var played = League.GameList.Where(g => g.Date <= firstGameDay.AddDays(2)).ToList();
            Assert.NotEmpty(played);
            Assert.All(played, g => Assert.True(g.Simmed));
            // No played game may end tied.
            Assert.All(played, g => Assert.NotEqual(g.ScoreHome, g.ScoreAway));
            // Each game counts once for each of its two teams, so the sum of games played is twice
            // the game count.
            Assert.Equal(played.Count * 2, League.TeamList.Sum(t => t.Stats.GamePlayed));
            Assert.Equal(played.Sum(g => g.ScoreHome + g.ScoreAway), League.TeamList.Sum(t => t.Stats.GF));
            Assert.Equal(played.Count, League.TeamList.Sum(t => t.Stats.Win));
            // Every goal in a simmed game must appear in a skater's season Goal total; skaters
            // without season stats are left out.
            Assert.Equal(League.GameList.Where(g => g.Simmed).Sum(g => g.ScoreHome + g.ScoreAway), League.SkaterList.Where(s => s.GetThisYearStats() != null).Sum(s => s.GetThisYearStats().Goal));
            Assert.Equal(dayId + 3, League.DayID);
            var mine = played.First(g => g.Home.ID == 6 || g.Away.ID == 6);
            // Events whose first field is "1" must match the game's goal total one for one, and
            // their fifth field must hold one to three semicolon-separated entries.
            Assert.Equal(mine.ScoreHome + mine.ScoreAway, mine.Events.Count(e => e[0] == "1"));
            Assert.All(mine.Events.Where(e => e[0] == "1"), e => Assert.InRange(e[4].Split(';').Length, 1, 3));
        }

        [Fact]
        public void LeagueScoringScalesTheGoals()
        {
            NewLeague.Start(6);
            // Plays 100 games between the first two teams with seeds 0 to 99, so both totals use
            // the same seeds and differ only in the Scoring value.
            int Goals(int scoring) => System.Linq.Enumerable.Range(0, 100).Sum(seed =>
            {
                League.GameConfig.Scoring = scoring;
                League.Generator = new Random(seed);
                var game = new Game(League.TeamList[0], League.TeamList[1], true, League.Today.Date);
                game.Play();
                return game.ScoreHome + game.ScoreAway;
            });

            Assert.True(Goals(1040) > Goals(1000));
        }

        [Fact]
        public void StandingsCountTwoPointsAWinAndOneAnOvertimeLossAndRankByThem()
        {
            NewLeague.Start(6);
            var firstGameDay = League.GameList.Min(g => g.Date);
            League.Sim(League.DayList.First(d => d.Date == firstGameDay).ID + 10);
            var played = League.GameList.Where(g => g.Simmed).ToList();

            foreach (var team in League.TeamList)
            {
                var games = played.Where(g => g.Home == team || g.Away == team).ToList();
                int Mine(Game g) => g.Home == team ? g.ScoreHome : g.ScoreAway;
                int Theirs(Game g) => g.Home == team ? g.ScoreAway : g.ScoreHome;
                Assert.Equal(games.Count(g => Mine(g) > Theirs(g)), team.Stats.Win);
                // An overtime loss is a loss in a game with overtime or a shootout.
                Assert.Equal(games.Count(g => Mine(g) < Theirs(g) && (g.OT || g.SO)), team.Stats.OTL);
                // Five wins and two overtime losses give 12 points.
                Assert.Equal(2 * team.Stats.Win + team.Stats.OTL, team.Stats.Points);
            }
            // Makes sure at least one game went past regulation, so the overtime loss rule is
            // actually tested.
            Assert.Contains(played, g => g.OT || g.SO);
            var league = League.Standings(StandingType.League);
            Assert.Equal(league.Select(t => t.Stats.Points).OrderByDescending(p => p), league.Select(t => t.Stats.Points));
            var division = League.Standings(StandingType.Division);
            // Within each division, points must not increase down the standings.
            Assert.All(division.GroupBy(t => t.Division), d => Assert.Equal(d.Select(t => t.Stats.Points).OrderByDescending(p => p), d.Select(t => t.Stats.Points)));
        }
    }
}
