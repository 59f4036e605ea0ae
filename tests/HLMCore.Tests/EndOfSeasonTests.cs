/*
 * Each test builds a league, marks the teams in the playoff matchups as playoff teams, runs the
 * lottery and checks next year's first round. The draft test then uses the first pick.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace HLMCore.Tests
{
    public class EndOfSeasonTests
    {
        /// <summary>
        /// Flags both teams of every series as playoff teams and returns the rest, which are the
        /// teams the lottery ranks first.
        /// </summary>
        private static List<Team> MissedThePlayoffs()
        {
            League.GetPlayoffsMatchup();
            foreach (var serie in League.PlayoffList)
                serie.Higher.Playoff = serie.Lower.Playoff = true;
            return League.TeamList.Where(t => !t.Playoff).ToList();
        }

        [Fact]
        public void LotteryGivesTheFirstPickToATeamThatMissedThePlayoffs()
        {
            NewLeague.Start(6);
            var out15 = MissedThePlayoffs();

            League.Lottery();

            // Next year's first-round picks in overall order. The totals must run from 1 up to the
            // team count with no gap and no repeat.
            var firstRound = League.PickList.Where(p => p.Year == League.Year + 1 && p.Round == 1).OrderBy(p => p.Total).ToList();
            Assert.True(League.LotteryDone);
            Assert.Equal(Enumerable.Range(1, League.TeamList.Count), firstRound.Select(p => p.Total));
            Assert.Contains(out15, t => t.ID == firstRound[0].Original);
            // The first 15 picks all belong to teams that missed the playoffs.
            Assert.All(firstRound.Take(15), p => Assert.Contains(out15, t => t.ID == p.Original));
        }

        [Fact]
        public void DraftTurnsProspectsIntoPlayersOfThePickOwners()
        {
            NewLeague.Start(6);
            MissedThePlayoffs();
            League.Lottery();
            var owner = League.TeamList.First(t => t.ID == League.PickList.First(p => p.Year == League.Year + 1 && p.Round == 1 && p.Total == 1).Owner);
            // The prospect with the highest PointRecrue is the one drafted.
            var best = League.RookieList.OrderByDescending(r => r.PointRecrue).First();
            var prospects = League.RookieList.Count;

            League.Draft(best);

            // Found by name among the owner's skaters and goalies. Single fails the test if no
            // player matches or if two do.
            var drafted = owner.SkaterList.Cast<Player>().Concat(owner.GoalieList).Single(p => p.FirstName == best.FirstName && p.LastName == best.LastName);
            Assert.Equal(owner.ID, drafted.TeamID);
            Assert.Equal(prospects - 1, League.RookieList.Count);
            // The pick that was used is gone from the list.
            Assert.DoesNotContain(League.PickList, p => p.Year == League.Year + 1 && p.Total == 1 && p.Round == 1);
            Assert.True(League.DraftDone);
        }
    }
}
