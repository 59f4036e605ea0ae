/*
 * Starts a fresh career with NewLeague.Start and checks two league rules: reading back a custom
 * prospect line, and how the trade difficulty setting decides one offer. Each test here rebuilds
 * the shared static League first, so its result doesn't depend on the other test.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace HLMCore.Tests
{
    // Rules behind the main menu's roster tools and the Options page.
    public class FrameRulesTests
    {
        /// <summary>
        /// Looked up on every access from League.TeamList by League.USER_TEAM, so it follows
        /// whichever career was started last.
        /// </summary>
        private static Team User => League.TeamList.First(t => t.ID == League.USER_TEAM);

        // A prospect line as CreatePlayerView writes it: 0;id;first;last;height;weight;year;month;day;pos;hand;country;off;def;pot;mot;type;class;draftYear;injury
        [Theory]
        [InlineData("0;1;Jonas;Tremblay;61;190;2002;3;14;C;L;FIN;72;65;4;3;6;3;2019;1", Position.C, 72, 65, 70)]
        [InlineData("0;2;Mikko;Rask;63;205;2001;7;3;G;R;SWE;68;68;2;2;0;6;2019;3", Position.G, 68, 68, 68)]
        public void ACreatedProspectIsReadBackAsItWasWritten(string line, Position position, int offense, int defense, int overall)
        {
            NewLeague.Start(6);
            // Expected values are read back from the same semicolon fields the line was built
            // from: 2 and 3 are the names, 4 and 5 height and weight, 6 to 8 the birthday, 11 the
            // country, 17 the draft class and 19 the injury field.
            var parts = line.Split(';');

            var rookie = League.GetCustomProspectFromString(line);

            Assert.Equal((parts[2], parts[3], position), (rookie.FirstName, rookie.LastName, rookie.Position));
            Assert.Equal((int.Parse(parts[4]), int.Parse(parts[5])), (rookie.Height, rookie.Weight));
            Assert.Equal(new DateTime(int.Parse(parts[6]), int.Parse(parts[7]), int.Parse(parts[8])), rookie.Birthday);
            // Overall isn't a field of the line, so each case gives it, for example 70 for the
            // centre with 72 offense and 65 defense.
            Assert.Equal((offense, defense, overall), (rookie.Offense, rookie.Defense, rookie.Overall));
            // The literal 2019 matches field 18 in both cases.
            Assert.Equal((parts[11], (DraftClass)int.Parse(parts[17]), 2019, float.Parse(parts[19])), (rookie.Country, rookie.DraftClass, rookie.GeneratedDraftYear, rookie.InjuryResistance));
        }

        [Fact]
        public void TradeDifficultyDecidesWhetherTheSameOfferPasses()
        {
            NewLeague.Start(6);
            // Pairs a contracted user skater worth over 200 with a same-position contracted skater
            // from another team below ID 100 worth 5 to 15 percent more, with salaries within
            // 100000; a value of 300 needs a partner between 315 and 345. First throws if no pair
            // exists.
            var (mine, theirs) = User.SkaterList.Where(s => s.Contract != null && s.Value > 200)
                .SelectMany(s => League.SkaterList.Where(o => o.TeamID != User.ID && o.TeamID < 100 && o.Contract != null && o.Position == s.Position), (s, o) => (s, o))
                .First(x => x.o.Value > x.s.Value * 1.05f && x.o.Value < x.s.Value * 1.15f && Math.Abs(x.s.Contract.Salary - x.o.Contract.Salary) < 100000);
            var other = League.TeamList.First(t => t.ID == theirs.TeamID);

            // The refused offer must come first; if it went through, the second call would see the
            // players already moved.
            League.GameConfig.TradeDifficulty = 1.0f;
            var hard = League.Trade(User, other, new List<Player> { mine }, new List<Player> { theirs }, new List<Pick>(), new List<Pick>());
            League.GameConfig.TradeDifficulty = 1.2f;
            var easy = League.Trade(User, other, new List<Player> { mine }, new List<Player> { theirs }, new List<Pick>(), new List<Pick>());

            Assert.False(hard);
            Assert.True(easy);
            // Only the accepted trade moves the player, so his TeamID now equals the user's team.
            Assert.Equal(User.ID, theirs.TeamID);
        }
    }
}
