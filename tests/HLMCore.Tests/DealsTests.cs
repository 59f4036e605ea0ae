/*
 * Each test builds a fresh league and checks one AI decision: a trade the AI team accepts, a trade
 * it refuses, and which expiring players ContractAI offers new deals to. The first two tests show
 * that the six-argument Trade moves the players at once when it is accepted and leaves them in
 * place when it is refused.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace HLMCore.Tests
{
    public class DealsTests
    {
        private static Team User => League.TeamList.First(t => t.ID == League.USER_TEAM);

        [Fact]
        public void TradeAIAcceptsAFairOfferAndMovesThePlayers()
        {
            NewLeague.Start(6);
            // Uses the same pairing rule as the notification test, but searches every non-user
            // team with an ID under 100.
            var (mine, theirs) = User.SkaterList.Where(s => s.Contract != null)
                .SelectMany(s => League.SkaterList.Where(o => o.TeamID != User.ID && o.TeamID < 100 && o.Contract != null && o.Position == s.Position), (s, o) => (s, o))
                .First(x => x.s.Value >= x.o.Value && x.s.Value <= x.o.Value * 1.05f && Math.Abs(x.s.Contract.Salary - x.o.Contract.Salary) < 100000);
            var other = League.TeamList.First(t => t.ID == theirs.TeamID);

            var accepted = League.Trade(User, other, new List<Player> { mine }, new List<Player> { theirs }, new List<Pick>(), new List<Pick>());

            Assert.True(accepted);
            Assert.Equal(other.ID, mine.TeamID);
            Assert.Contains(theirs, User.SkaterList);
            Assert.DoesNotContain(mine, User.SkaterList);
        }

        [Fact]
        public void TradeAIRefusesALopsidedOffer()
        {
            NewLeague.Start(6);
            var other = League.TeamList.First(t => t.ID != League.USER_TEAM);
            var mine = User.SkaterList.Where(s => s.Contract != null).OrderBy(s => s.Value).First();
            // Pairs my lowest-valued player with their highest-valued one whose salary fits within
            // mine plus the cap space, so only the value gap can make the AI refuse.
            var star = other.SkaterList.Where(s => s.Contract != null && s.Contract.Salary <= mine.Contract.Salary + User.CapSpace).OrderByDescending(s => s.Value).First();

            var accepted = League.Trade(User, other, new List<Player> { mine }, new List<Player> { star }, new List<Pick>(), new List<Pick>());

            Assert.False(accepted);
            Assert.Equal(other.ID, star.TeamID);
            Assert.Contains(mine, User.SkaterList);
        }

        [Fact]
        public void ContractAIResignsItsOwnExpiringPlayersButNotTheUsers()
        {
            NewLeague.Start(6);
            var other = League.TeamList.First(t => t.ID != League.USER_TEAM);
            var theirs = other.SkaterList.Where(s => s.Contract != null && s.Age >= 27).OrderByDescending(s => s.Value).First();
            var mine = User.SkaterList.Where(s => s.Contract != null && s.Age >= 27).OrderByDescending(s => s.Value).First();
            // Both contracts are set to one year left, so each player is expiring before the AI
            // runs.
            theirs.Contract.Lenght = 1;
            mine.Contract.Lenght = 1;

            // Initialise comes before Analyse, and the offers Analyse makes are read from each
            // player's Offers.
            ContractAI.Initialise();
            ContractAI.Analyse();

            // The AI team offers its own player a deal, while the user's player gets none.
            Assert.Contains(theirs.Offers, c => c.TeamID == other.ID && c.Lenght > 0);
            Assert.Empty(mine.Offers);
        }
    }
}
