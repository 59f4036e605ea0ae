/*
 * Plays two days past the first game day as team 6 and records the day, team 6's skater IDs, every
 * team's points and team 6's Minor list. It then saves as "test", starts a different career with
 * team 7 and loads the file. Because the loaded state must replace that other league, a load that
 * changed nothing would fail the user team check.
 */
using Hockey_Legacy_2.Model;

namespace HLMCore.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SaveAndLoadBringTheSameLeagueBack()
        {
            var folder = NewLeague.Start(6);
            League.Sim(League.DayList.First(d => d.Date == League.GameList.Min(g => g.Date)).ID + 2);
            var day = League.DayID;
            var roster = League.TeamList.First(t => t.ID == 6).SkaterList.Select(s => s.ID).OrderBy(x => x).ToList();
            var points = League.TeamList.Select(t => t.Stats.Points).ToList();
            var minor = League.TeamList.First(t => t.ID == 6).LineUp.Minor.Select(p => p.ID).ToList();

            League.Save("test");
            League.NewGame(7, SaveUtil.LoadConfig(folder));
            // The save is read from the Save folder inside the career folder, as test.hlm.
            SaveUtil.Load(Path.Combine(folder, "Save", "test.hlm"));

            Assert.Equal(6, League.USER_TEAM);
            Assert.Equal(day, League.DayID);
            Assert.Equal(roster, League.TeamList.First(t => t.ID == 6).SkaterList.Select(s => s.ID).OrderBy(x => x).ToList());
            Assert.Equal(points, League.TeamList.Select(t => t.Stats.Points).ToList());
            // Keeps the next check from passing on two empty lists.
            Assert.NotEmpty(minor);
            // A null entry in Minor would make the Cast to int throw.
            Assert.Equal(minor, League.TeamList.First(t => t.ID == 6).LineUp.Minor.Select(p => p?.ID).Cast<int>().ToList());
        }
    }
}
