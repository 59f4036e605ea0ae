/*
 * Each test builds a fresh league with NewLeague.Start and works on the static League state,
 * reaching the user's team through User. Trades and contract offers go straight through League and
 * Player calls. League.FAChooseContract then resolves the pending offers, so the tests can check
 * who signed, the cap and which offers remain.
 */
using Hockey_Legacy_2.Model;

namespace HLMCore.Tests
{
    // The rules the Trade, Contract and Free Agency pages rest on.
    public class DealsRulesTests
    {
        /// <summary>
        /// Looked up on each use, so it reads the team list of whichever league NewLeague.Start
        /// last built.
        /// </summary>
        private static Team User => League.TeamList.First(t => t.ID == League.USER_TEAM);

        [Fact]
        public void AnAITradeOfferToTheUserWaitsAsANotificationUntilAccepted()
        {
            NewLeague.Start(6);
            var other = League.TeamList.First(t => t.ID != League.USER_TEAM);
            // Picks a same-position pair, both under contract, where my player is worth 1.0 to
            // 1.05 times theirs and the salaries differ by under 100,000. For a value of 50, mine
            // may be 50 to 52.5. First throws if no pair exists, which fails the test.
            var (mine, theirs) = User.SkaterList.Where(s => s.Contract != null)
                .SelectMany(s => other.SkaterList.Where(o => o.Contract != null && o.Position == s.Position), (s, o) => (s, o))
                .First(x => x.s.Value >= x.o.Value && x.s.Value <= x.o.Value * 1.05f && Math.Abs(x.s.Contract.Salary - x.o.Contract.Salary) < 100000);

            // With the AI team first, this is an offer to the user: it returns true but moves no
            // one, and leaves a trade notification.
            var offered = League.Trade(other, User, new List<Player> { theirs }, new List<Player> { mine }, new List<Pick>(), new List<Pick>(), null, null);

            Assert.True(offered);
            var alert = Assert.Single(League.Notifications, n => n.IsTrade);
            Assert.Equal(other, alert.AwayTeam);
            Assert.Equal(User.ID, mine.TeamID);
            Assert.True(alert.IsValid());

            // Accepting replays the notification's players and picks with the user team first,
            // which moves both players.
            Assert.True(League.Trade(User, alert.AwayTeam, alert.UserPlayer, alert.AwayPlayer, alert.UserPick, alert.AwayPick, null, null));
            Assert.Equal(other.ID, mine.TeamID);
            Assert.Equal(User.ID, theirs.TeamID);
        }

        [Fact]
        public void AnOwnPlayerTakesAnOfferAtHisAskAndRefusesALowballOne()
        {
            NewLeague.Start(6);
            // Takes the two highest-rated players aged 25 or more on one-year contracts, so the
            // league must have at least two.
            var expiring = User.SkaterList.Where(s => s.Contract != null && s.Contract.Lenght == 1 && s.Age >= 25).OrderByDescending(s => s.Overall).Take(2).ToList();
            var (taker, refuser) = (expiring[0], expiring[1]);
            var refuserContract = refuser.Contract;
            var ask = taker.GetAskContract();
            // The expected cap spend once the taker re-signs: his old salary leaves and his ask
            // comes in.
            var capAfter = User.CapSpend - taker.Contract.Salary + ask.Salary;

            taker.ContractOffer(new Contract(User.ID, ask.Salary, ask.Lenght, true), User);
            // Offers three quarters of the ask for three years, for example 3,000,000 against an
            // ask of 4,000,000.
            refuser.ContractOffer(new Contract(User.ID, refuser.GetAskContract().Salary * 3 / 4, 3, true), User);
            League.FAChooseContract(true);

            Assert.Equal(ask.Salary, taker.Contract.Salary);
            Assert.Equal(ask.Lenght, taker.Contract.Lenght);
            Assert.Equal(capAfter, User.CapSpend);
            // The refuser keeps the very contract he had, and no offer is left pending.
            Assert.Same(refuserContract, refuser.Contract);
            Assert.Empty(refuser.Offers);
        }

        [Fact]
        public void WithForceSignAFreeAgentTakesTheUsersLowballOverABetterOffer()
        {
            NewLeague.Start(6);
            // Set on the static config after the league is built and before any offer is made.
            League.GameConfig.ForceSign = true;
            var other = League.TeamList.First(t => t.ID != League.USER_TEAM);
            // Free agents are drawn from team ID 100, the ID an unsigned agent still has in the
            // next test.
            var agent = League.SkaterList.First(s => s.TeamID == 100 && s.Age >= 25 && s.Overall >= 78);
            var lowball = new Contract(User.ID, agent.GetAskContract().Salary / 2, 2, true);
            // The other team offers the full ask for two years, while the user offers half the
            // ask.
            agent.ContractOffer(new Contract(other.ID, agent.AskingContract.Salary, 2, true), other);
            agent.ContractOffer(lowball, User);

            League.FAChooseContract(true);

            // With ForceSign the user's lower offer wins, and the agent holds that same Contract
            // object.
            Assert.Equal(User.ID, agent.TeamID);
            Assert.Same(lowball, agent.Contract);
        }

        [Fact]
        public void AFreeAgentSignsWithinTheCapButNotOverIt()
        {
            NewLeague.Start(6);
            var agents = League.SkaterList.Where(s => s.TeamID == 100 && s.Age >= 25 && s.Overall >= 78).Take(2).ToList();
            var (first, second) = (agents[0], agents[1]);
            // The first agent is offered all of the cap space, so once he signs, the second
            // agent's ask no longer fits.
            first.ContractOffer(new Contract(User.ID, User.CapSpace, 2, true), User);
            second.ContractOffer(new Contract(User.ID, second.GetAskContract().Salary, 2, true), User);

            League.FAChooseContract(true);

            Assert.Equal(User.ID, first.TeamID);
            Assert.Contains(first, User.SkaterList);
            // The cap space left is below the second agent's ask, so he stays at team 100 and his
            // offer is dropped.
            Assert.True(User.CapSpace < second.GetAskContract().Salary);
            Assert.Equal(100, second.TeamID);
            Assert.Empty(second.Offers);

            // A two-way deal above the two-way maximum is cut to it, not left empty.
            var twoWay = new Contract(User.ID, League.MaxSalary2Way + 100000, 2, false);
            Assert.Equal((User.ID, League.MaxSalary2Way, 2), (twoWay.TeamID, twoWay.Salary, twoWay.Lenght));
        }
    }
}
