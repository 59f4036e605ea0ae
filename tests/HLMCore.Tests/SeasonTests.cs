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
            Assert.NotEmpty(League.GameList);
            Assert.NotEmpty(League.DayList);
        }
    }
}
