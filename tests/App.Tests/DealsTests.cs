/*
 * Drives the app with scripted taps from a fresh Kestrel Falls career and checks the screen text
 * it returns for trades, contract extensions and free-agent signings. Play adds the career setup
 * in front of each test's commands and drops the screens that setup produced, so each test indexes
 * screens by the position of its own commands. Tests that send offers then sim the calendar with
 * Calendar, 3 and SIM TO before checking who signed.
 */
namespace App.Tests
{
    // Trade, Contract and Free Agency, as a user reaches them from a new Kestrel Falls career.
    public class DealsTests
    {
        static readonly string[] NewCareer = { "tap CONTINUE", "tap NEW CAREER", "tap KESTREL FALLS", "tap NEW CAREER", "tap Got it!", "tap Got it!" };

        /// <summary>
        /// Skipping NewCareer.Length + 1 screens drops the starting screen and one screen per setup
        /// command, so screens[0] is the screen after the first command passed in; in the first
        /// test, screens[5] follows the first tap Trade.
        /// </summary>
        static List<string> Play(params string[] commands) => Phone.Run(NewCareer.Concat(commands).ToArray()).Skip(NewCareer.Length + 1).ToList();

        [Fact]
        public void ATradeOverTheCapIsRefusedAndAFairOneWithAPickGoesThrough()
        {
            // Pellholt for Tremcliffe is refused at screens[5]. Tremcliffe is then dropped from
            // the offer with the long tap, and Jelinek plus Ashford's 2020 second-round pick,
            // found under PICKS, make up the offer that is accepted.
            var screens = Play("drawer Trade", "tap ADD PLAYER", "tap L. Pellholt", "tap ADD PLAYER #2", "tap C. Tremcliffe", "tap Trade",
                "longtap Carter Tremcliffe", "tap ADD PLAYER #2", "tap K. Jelinek", "tap ADD PLAYER #2", "tap PICKS", "tap APPLY FILTERS", "tap 2020 #2",
                "tap Trade", "drawer News");

            Assert.Contains("toast: Kestrel Falls would be over the salary cap", screens[5]);
            Assert.Contains("Space: $10.725M", screens[12]);
            Assert.Contains("2020 2nd Round Pick | ASH", screens[12]);
            Assert.Contains("toast: Trade accepted", screens[13]);
            Assert.Contains("Kestrel Falls trades L. Pellholt to Ashford for K. Jelinek, 2020 2nd round (ASH)", screens[14]);
        }

        [Fact]
        public void ATradeGoesToTheTeamPickedFromTheList()
        {
            var screens = Play("drawer Trade", "tap Ashford", "tap Cascade", "tap ADD PLAYER", "tap L. Pellholt", "tap ADD PLAYER #2", "tap L. Pellcombe", "tap Trade", "drawer News");

            Assert.Contains("KES | CAS", screens[2]);
            Assert.Contains("toast: Trade accepted", screens[7]);
            Assert.Contains("Kestrel Falls trades L. Pellholt to Cascade for L. Pellcombe", screens[8]);
        }

        // Ashford is first by city: its partner is the next team, whose figures the header shows, and the arrows go on from it.
        [Fact]
        public void TheFirstTeamByCityTradesWithTheNextOneAndTheArrowsGoOnFromIt()
        {
            var screens = Phone.Run("tap CONTINUE", "tap NEW CAREER", "tap Ashford", "tap NEW CAREER", "tap Got it!", "tap Got it!",
                "drawer Trade", "tap arrow_right", "tap arrow_left", "tap arrow_left");

            // This test calls Phone.Run without Play, so it keeps the starting screen and the six
            // setup screens, and screens[7] is the Trade page itself.
            Assert.Matches(@"    Bayshore\n    Contracts: 26/50   Space: \$5.15M   Status: Pretender", screens[7]);
            Assert.Contains("    Bayview\n", screens[8]);
            Assert.Contains("    Bayshore\n", screens[9]);
            // The second left arrow goes past Bayshore to Timberline rather than to Ashford, the
            // user's own team.
            Assert.Contains("    Timberline\n", screens[10]);
        }

        [Fact]
        public void AnOwnPlayerSignsAnExtensionAtHisAskButNotALowballOne()
        {
            var screens = Play("drawer Contract", "tap C. Lavby", "tap EXTEND", "tap SEND OFFER", "back",
                "tap G. Belcdale", "tap EXTEND", "longtap remove", "longtap remove", "longtap remove", "longtap remove", "longtap remove", "tap SEND OFFER", "back",
                "drawer Calendar", "tap 3", "tap SIM TO", "tap DISMISS", "drawer Contract", "drawer News");

            Assert.Contains("Colton Lavby wants a 2 years contract worth $1.333M", screens[2]);
            Assert.Contains("[$5.477M]", screens[11]);
            // screens[0] is the payroll before any deal. After the sim it is $72.683M, a $0.283M
            // rise, and only Lavby, signed at his ask, appears in the news.
            Assert.Contains("$72.4M/$81.5M", screens[0]);
            Assert.Contains("[C. Lavby · 2 x $1.333M", screens[18]);
            Assert.Contains("[G. Belcdale · 1 x $7.35M", screens[18]);
            Assert.Contains("$72.683M/$81.5M", screens[18]);
            Assert.Contains("C. Lavby", screens[19]);
            Assert.DoesNotContain("Belcdale", screens[19]);
        }

        [Fact]
        public void SortedAndFilteredRowsOpenTheirOwnPlayerAndTheOffersAreAnswered()
        {
            var screens = Play("drawer Contract", "tap NAME", "tap M. Halwick", "tap EXTEND", "tap SEND OFFER", "back",
                "drawer Free Agency", "tap G", "tap APPLY FILTERS", "tap E. Bromfors", "tap SIGN", "longtap remove", "longtap remove", "longtap remove", "tap SEND OFFER", "back",
                "drawer Calendar", "tap 3", "tap SIM TO", "tap DISMISS");

            Assert.Contains("Mathieu Halwick wants", screens[3]);
            Assert.Contains("Emil Bromfors wants", screens[10]);
            // screens[^2] follows SIM TO and lists each offer's outcome: the ask is accepted, and
            // the offer cut by three removes is refused.
            Assert.Contains("- M. Halwick | 2 x $1.333M | Accepted", screens[^2]);
            Assert.Contains("- E. Bromfors | 2 x $1.155M | Refused", screens[^2]);
        }

        [Fact]
        public void AFreeAgentSignsWithinTheCapAndTheNextOneOverItDoesNot()
        {
            // Thirty long taps on add fill screens[3] to screens[32], raising Sullstein's offer
            // from his $1.905M ask to the $9.1M shown on the last of them.
            var raises = Enumerable.Repeat("longtap add", 30);
            var screens = Play(new[] { "drawer Free Agency", "tap J. Sullstein", "tap SIGN" }.Concat(raises)
                .Concat(new[] { "tap SEND OFFER", "back", "tap Z. Barrson", "tap SIGN", "tap SEND OFFER", "back", "drawer Calendar", "tap 3", "tap SIM TO", "tap DISMISS", "drawer News", "drawer Free Agency" }).ToArray());

            Assert.Contains("[J. Sullstein · 2 x $1.905M", screens[0]);
            Assert.Contains("[$9.1M]", screens[32]);
            // Of the 45 screens, ^4 follows SIM TO, ^2 is News and ^1 is Free Agency again:
            // Barrson stays a free agent, while Sullstein, signed at $9.1M, leaves the list.
            Assert.Contains("- Z. Barrson | 2 x $2.55M | Refused", screens[^4]);
            Assert.Contains("J. Sullstein", screens[^2]);
            Assert.Contains("$9.1M", screens[^2]);
            Assert.DoesNotContain("Barrson", screens[^2]);
            Assert.Contains("Solano Key", screens[^2]);
            Assert.DoesNotContain("J. Sullstein", screens[^1]);
            Assert.Contains("[Z. Barrson · 2 x $2.55M", screens[^1]);
        }
    }
}
