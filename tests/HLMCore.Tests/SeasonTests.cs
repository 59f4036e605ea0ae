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
            Assert.All(League.TeamList, t => Assert.Equal(82, League.GameList.Count(g => g.Home == t || g.Away == t)));
        }

        [Fact]
        public void DaysPlayedThroughDayScoreGamesAndChangeTheStandings()
        {
            NewLeague.Start(6);
            var firstGameDay = League.GameList.Min(g => g.Date);
            var dayId = League.DayList.First(d => d.Date == firstGameDay).ID;

            League.Sim(dayId + 3);

            var played = League.GameList.Where(g => g.Date <= firstGameDay.AddDays(2)).ToList();
            Assert.NotEmpty(played);
            Assert.All(played, g => Assert.True(g.Simmed));
            Assert.All(played, g => Assert.NotEqual(g.ScoreHome, g.ScoreAway));
            Assert.Equal(played.Count * 2, League.TeamList.Sum(t => t.Stats.GamePlayed));
            Assert.Equal(played.Sum(g => g.ScoreHome + g.ScoreAway), League.TeamList.Sum(t => t.Stats.GF));
            Assert.Equal(played.Count, League.TeamList.Sum(t => t.Stats.Win));
            Assert.Equal(League.GameList.Where(g => g.Simmed).Sum(g => g.ScoreHome + g.ScoreAway), League.SkaterList.Where(s => s.GetThisYearStats() != null).Sum(s => s.GetThisYearStats().Goal) + League.GameList.Count(g => g.Simmed && g.SO));
            Assert.Equal(dayId + 3, League.DayID);
        }
    }
}
