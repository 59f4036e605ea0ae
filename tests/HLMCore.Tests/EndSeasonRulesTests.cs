/*
 * Each test builds a league and drives one end-of-season or staff rule through League, Scout and
 * Team calls: retirement, scouting, hiring a scout, and a whole season simmed into the next year.
 * The last test seeds League.Generator so its season plays the same way each run, and clears
 * TheDraft afterwards.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Hockey_Legacy_2.Trophies;

namespace HLMCore.Tests
{
    public class EndSeasonRulesTests
    {
        [Fact]
        public void RetiredSkatersLeaveTheirTeamWhateverItsId()
        {
            NewLeague.Start(6);
            var frostfield = League.TeamList.Single(t => t.ID == 52);
            // Every skater of team 52 is made 40 at the league year, so retirement has candidates.
            foreach (var s in frostfield.SkaterList.ToList())
                s.Birthday = new DateTime(League.Year - 40, 1, 1);

            League.Retirement();

            // Retired skaters keep team ID 52, which is how they are picked out here. Those who
            // retired must be off both lists, and those who stay must still be in
            // League.SkaterList.
            var retired = League.Retired.OfType<Skater>().Where(s => s.TeamID == 52).ToList();
            Assert.NotEmpty(retired);
            Assert.All(retired, s => Assert.DoesNotContain(s, frostfield.SkaterList));
            Assert.All(retired, s => Assert.DoesNotContain(s, League.SkaterList));
            Assert.All(frostfield.SkaterList, s => Assert.Contains(s, League.SkaterList));
        }

        [Fact]
        public void WeeksOfScoutingRevealOnlyTheAssignedProspects()
        {
            NewLeague.Start(6);
            var scout = League.TeamList.Single(t => t.ID == League.USER_TEAM).ScoutList.First(s => s.Employed);
            var region = scout.Country;
            var inRegion = League.RookieList.Where(r => r.PlayingCountry == region).ToList();
            var assigned = inRegion.First();
            var other = inRegion.Last();
            var before = Math.Abs(assigned.PointRecrue - assigned.PointScout);
            // Sets a 24-week assignment in the scout's own country, so eight Week calls leave 24 -
            // 8 = 16.
            scout.SetAssignement(region, 24, true);
            // Only the first prospect in the region is on the list. The region's last prospect,
            // which must be a different one, stays hidden at -1.
            scout.SetProspectList(new List<int> { assigned.ID });

            for (int week = 0; week < 8; week++)
                scout.Week();

            // The assigned prospect reaches tier 2 or more, his offense shows its true value, and
            // the scout's estimate moves closer to PointRecrue.
            Assert.True(assigned.Tier >= 2);
            Assert.Equal(assigned.Offense, assigned.VisibleOffense);
            Assert.True(Math.Abs(assigned.PointRecrue - assigned.PointScout) < before);
            Assert.Equal(-1, other.VisibleOffense);
            Assert.Equal(-1, other.VisiblePlayerType);
            Assert.Equal(16, scout.AssignementLenght);
        }

        [Fact]
        public void AScoutSignsOnlyAtHisAskingAndAFiredOneStillCosts()
        {
            NewLeague.Start(6);
            var team = League.TeamList.Single(t => t.ID == League.USER_TEAM);
            var free = League.ScoutList.First(s => s.Salary == 0);
            var asking = free.GetAskingSalary();
            var payroll = team.ScoutSalary();

            // An offer 10,000 below the ask is refused and he joins no list. The exact ask is
            // accepted and adds his salary to the team's scout payroll.
            Assert.False(free.Hire(asking - 10000));
            Assert.DoesNotContain(free, team.ScoutList);
            Assert.True(free.Hire(asking));
            Assert.Contains(free, team.ScoutList);
            Assert.Equal(payroll + asking, team.ScoutSalary());

            // Firing takes him off the list, but the payroll keeps his salary.
            free.Fire();

            Assert.DoesNotContain(free, team.ScoutList);
            Assert.Equal(payroll + asking, team.ScoutSalary());
        }

        [Fact]
        public void ASeasonSimmedToItsEndCrownsAChampionDraftsAndStartsTheNextYear()
        {
            League.Generator = new Random(9); // the same season on every run
            NewLeague.Start(6);
            var year = League.Year;
            var prospects = League.RookieList.Select(r => r.ID).ToList();
            // Contracts with 3 or more years left, each stored with its current length, so every
            // one can lose a year and still be running.
            var contracts = League.SkaterList.Where(s => s.Contract != null && s.Contract.Lenght >= 3).ToDictionary(s => s.Contract, s => s.Contract.Lenght);

            // The day of the last scheduled game. Sim runs to the ID after it, which ends the
            // regular season.
            var lastGameDay = League.DayList.First(d => d.Date == League.GameList.Max(g => g.Date)).ID;
            League.Sim(lastGameDay + 1);
            Assert.All(League.TeamList, t => Assert.Equal(t.IsPlayoffSpot(), t.Clinch));
            // Exactly 16 teams clinch, and each team's Clinch flag matches IsPlayoffSpot.
            Assert.Equal(16, League.TeamList.Count(t => t.Clinch));

            // Runs past the last day of the calendar into the new year.
            League.Sim(League.DayList.Count + 1);
            League.TheDraft = null; // NewYear leaves the next year's draft, which a later NewGame would not replace

            Assert.Equal(year + 1, League.Year);
            Assert.Equal(0, League.DayID);
            Assert.False(League.DraftDone);
            // The last history entry is a comma-separated year and short city name, and its year
            // is the new league year.
            var champion = TrophyManagement.LC.History.Last().Split(",");
            Assert.Equal((year + 1).ToString(), champion[0]);
            Assert.Contains(League.TeamList, t => t.OriginalShortCity == champion[1]);
            // Every old prospect has left the rookie list, and at least one now plays for a team
            // other than 100.
            Assert.DoesNotContain(League.RookieList, r => prospects.Contains(r.ID));
            // A coin decides a new winger's side: right wings are not left to the few the rest of the generator makes.
            Assert.True(League.RookieList.Count(r => r.Position == Position.RW) * 2 >= League.RookieList.Count(r => r.Position == Position.LW));
            Assert.Contains(League.SkaterList, s => prospects.Contains(s.ID) && s.TeamID != 100);
            var kept = League.SkaterList.Where(s => s.Contract != null && contracts.ContainsKey(s.Contract)).ToList();
            Assert.NotEmpty(kept);
            // Each kept contract has exactly one year less, so 3 becomes 2.
            Assert.All(kept, s => Assert.Equal(contracts[s.Contract] - 1, s.Contract.Lenght));
        }
    }
}
