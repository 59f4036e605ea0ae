/*
 * Each test starts a fresh device run from the main menu, makes a new Kestrel Falls career with
 * the shared NewCareer commands, then sends its own taps and checks the returned screens by index.
 * Play drops the screens of the career setup, so index 0 is always the screen after the test's own
 * first command. The Pro test changes static billing, secure storage and Pro state, then puts them
 * back in a finally block so that later runs see an unpaid app.
 */
using System.Text.RegularExpressions;

namespace App.Tests
{
    // Lineup, Roster Move, Jerseys and Captains, Watchlist, player and team cards, and Player Edit, from a new Kestrel Falls career.
    public class RosterTests
    {
        /// <summary>
        /// Six commands that go from the main menu to the new career's office, past two Got it!
        /// prompts.
        /// </summary>
        static readonly string[] NewCareer = { "tap CONTINUE", "tap NEW CAREER", "tap KESTREL FALLS", "tap NEW CAREER", "tap Got it!", "tap Got it!" };

        /// <summary>
        /// Phone.Run returns one screen for the start plus one per command, so skipping
        /// NewCareer.Length + 1 = 7 screens leaves exactly one screen for each command passed here.
        /// </summary>
        static List<string> Play(params string[] commands) => Phone.Run(NewCareer.Concat(commands).ToArray()).Skip(NewCareer.Length + 1).ToList();

        /// <summary>
        /// Compares first occurrences only. A missing first gives false, and a missing second makes
        /// its IndexOf -1, which also gives false, so an absent name fails the check instead of
        /// passing it.
        /// </summary>
        static bool Before(string screen, string first, string second) => screen.IndexOf(first) >= 0 && screen.IndexOf(first) < screen.IndexOf(second);

        [Fact]
        public void ASwapInTheLinesChangesTheRatingsAndGoaliesMoveOnlyWithoutAutoRotation()
        {
            // Sims to the first games, past the dialogs that stop the sim on the way (scouts, trade offers, the season's start, the Pro offer).
            // Seeded, as SeasonTests is: an unseeded league can have an injury report on opening night, which none of these close.
            Hockey_Legacy_2.Model.League.Generator = new Random(5);
            // Nine commands make one pass toward 5 October. The pass runs six times because each
            // SIM TO can stop early on a dialog, and the four commands after it answer those
            // stops.
            var simToOctober5 = Enumerable.Repeat(new[] { "drawer Calendar", "tap 2019", "tap October", "tap 5", "tap SIM TO", "tap AUTO ASSIGN", "tap DECLINE", "tap Cancel", "back" }, 6).SelectMany(x => x);
            // Indexes below follow this list: 0 is the lineup, 2 follows the Selmere tap that
            // swaps him with Verrcombe, 4 is the goalie tap made under auto rotation, and 8 and 9
            // are the goalie taps after the rotation setting is changed and saved.
            var screens = Play(new[] { "drawer Lineup", "tap F. Verrcombe", "tap L. Selmere", "tap Defense", "tap A. Almstrom",
                "tap AUTO ROTATION", "tap Enabled", "tap SAVE", "tap A. Almstrom", "tap C. Dalridge" }
                .Concat(simToOctober5).Concat(new[] { "drawer Lineup", "longtap L. Selmere", "back", "longtap F. Verrcombe" }).ToArray());

            // Before the swap, Verrcombe is listed above the Scratched heading, Selmere is below
            // it, and the line rating is 86.
            Assert.Contains("86 · OFF", screens[0]);
            Assert.True(Before(screens[0], "F. Verrcombe", "Scratched") && Before(screens[0], "Scratched", "L. Selmere"));
            // After the swap the two trade places and the rating is 85.
            Assert.Contains("85 · OFF", screens[2]);
            Assert.True(Before(screens[2], "L. Selmere", "Scratched") && Before(screens[2], "Scratched", "F. Verrcombe"));
            // With auto rotation on, the goalie tap is refused with a toast.
            Assert.Contains("toast: Disable auto rotation to change your goaltenders", screens[4]);
            // The goalie rating reads 83 with Almstrom, 79 once Dalridge is tapped, and Dalridge
            // is then listed ahead of Almstrom.
            Assert.Contains("83 · GOA", screens[8]);
            Assert.Contains("79 · GOA", screens[9]);
            Assert.True(Before(screens[9], "C. Dalridge", "A. Almstrom"));
            // After six passes of simming, the two player cards show 1 in the season row for
            // Selmere, who moved up in the swap, and 0 for the scratched Verrcombe.
            Assert.Contains("2019/2020 · KES · 1 ·", screens[^3]);
            Assert.Contains("2019/2020 · KES · 0 ·", screens[^1]);
        }

        [Fact]
        public void APlayerGoesToTheFarmAndAnotherComesUpButNotBelowSixDefensemen()
        {
            // Indexes: 0 is the Roster Move page, 5 the first Confirm, 11 the second pair picked,
            // 12 its Confirm, 13 the lineup, and 15 the add list opened again.
            var screens = Play("drawer Roster Move", "tap ADD PLAYER", "tap A. Halfield", "tap ADD PLAYER", "tap O. Thornwick", "tap Confirm",
                "longtap O. Thornwick", "longtap A. Halfield", "tap ADD PLAYER", "tap G. Parser", "tap ADD PLAYER #4", "tap M. Lindby", "tap Confirm",
                "tap Go to Lineup", "drawer Roster Move", "tap ADD PLAYER #5");

            // The roster opens with 7 defensemen. The first Confirm is refused with the
            // six-defensemen toast.
            Assert.Contains("14F | 7D | 2G", screens[0]);
            Assert.Contains("toast: Kestrel Falls would have less than 6 defensemem", screens[5]);
            Assert.Contains("[G. Parser]", screens[11]);
            Assert.Contains("[M. Lindby]", screens[11]);
            Assert.Contains("Lineup Updated", screens[12]);
            // Once the second move is confirmed, Lindby is in the lineup and Parser is not. The
            // add list then offers Parser and no longer Lindby.
            Assert.Contains("M. Lindby", screens[13]);
            Assert.DoesNotContain("G. Parser", screens[13]);
            Assert.Contains("G. Parser", screens[15]);
            Assert.DoesNotContain("M. Lindby", screens[15]);
        }

        [Fact]
        public void CaptainsNumbersAndTheWatchlistAreKeptButATakenNumberIsRefused()
        {
            // Indexes: 6 follows both letters being set; 9 and 12 follow giving 99 to Ellingstein
            // and then to Belcdale; 15 and 22 are the watchlist toggles; 20 and 24 are the
            // watchlist before and after Verrcombe's removal; 30 and 33 are the page rebuilt and
            // the alternate reassigned.
            var screens = Play("drawer Jerseys and Captains", "tap Captain", "tap Felix Verrcombe", "tap SELECT", "tap Alternate", "tap Alexis Halfield", "tap SELECT",
                "tap K. Ellingstein", "tap 99", "tap CLOSE", "tap G. Belcdale", "tap 99", "tap CLOSE",
                "drawer Lineup", "longtap F. Verrcombe", "tap @fav", "back", "longtap G. Belcdale", "tap @fav", "back", "drawer Watchlist",
                "tap Felix Verrcombe", "tap @fav", "back", "drawer Watchlist",
                "drawer Jerseys and Captains", "tap Alternate #2", "tap Gabriel Belcdale", "tap SELECT", "drawer Lineup", "drawer Jerseys and Captains",
                "tap Alternate", "tap Gabriel Belcdale", "tap SELECT");

            Assert.Contains("[Captain · Felix Verrcombe]", screens[6]);
            Assert.Contains("[Alternate · Alexis Halfield]", screens[6]);
            Assert.Contains("| C · F. Verrcombe]", screens[6]);
            Assert.Contains("| A · A. Halfield]", screens[6]);
            Assert.Contains("[99 · K. Ellingstein]", screens[9]);
            // Belcdale's tap on 99 is refused, so the page still shows a single 99 entry.
            Assert.Single(Regex.Matches(screens[12], @"\[99 "));
            Assert.Contains("toast: Verrcombe added to your watchlist", screens[15]);
            // Watchlist rows show full name, team, age, position and rating for both favourited
            // players.
            Assert.Contains("Felix Verrcombe · KES · 30 · RW · 91", screens[20]);
            Assert.Contains("Gabriel Belcdale · KES · 31 · C · 87", screens[20]);
            Assert.Contains("toast: Verrcombe removed from your watchlist", screens[22]);
            Assert.DoesNotContain("Verrcombe", screens[24]);
            Assert.Contains("Gabriel Belcdale", screens[24]);
            // The second alternate keeps his slot when the page is built again, and taking him as the first swaps the two.
            Assert.True(Before(screens[30], "[Alternate · Alexis Halfield]", "[Alternate · Gabriel Belcdale]"));
            Assert.True(Before(screens[33], "[Alternate · Gabriel Belcdale]", "[Alternate · Alexis Halfield]"));
        }

        [Fact]
        public void ThePlayerCardShowsTheContractAndStatsAndTheTeamCardTheRatings()
        {
            // Indexes: 1 is Belcdale's card, 2 the extend dialog, 8 and 11 the search filters for
            // goalies and then for skaters again, 12 the results, 14 Mullwell's profile, and 18
            // the Port Aldine team card.
            var screens = Play("drawer Lineup", "longtap G. Belcdale", "tap EXTEND", "back", "back", "drawer Player Search",
                "tap Skater", "tap Goaltender", "tap SELECT", "tap Goaltender", "tap Skater", "tap SELECT", "tap SEARCH", "tap M. Mullwell",
                "tap VIEW PROFILE", "back", "tap CANCEL", "drawer Team Standing", "tap PAL");

            // The card lists position, shot side, age and type, then the contract, then last
            // season's row for Kestrel Falls.
            Assert.Contains("C | Left | 31 yo | Sniper", screens[1]);
            Assert.Contains("1 year x $7.35M | One-way | UFA next summer", screens[1]);
            Assert.Contains("2018/2019 · KES · 72 · 25 · 57 · 82", screens[1]);
            Assert.Contains("Gabriel Belcdale wants a 4 years contract", screens[2]);
            // Skater again after Goaltender brings back the offense and defense filters that goalies don't have.
            Assert.DoesNotContain("Min Offense", screens[8]);
            Assert.Contains("Min Offense", screens[11]);
            // A right wing's type is printed as a short code, and no row prints a type word of
            // four letters or more after its number.
            Assert.Matches(@"· RW · \d+ · PWF ·", screens[12]);
            Assert.DoesNotMatch(@"· \d+ · [A-Za-z]{4,} ·", screens[12]);
            Assert.Contains("Matthew Mullwell", screens[14]);
            Assert.Contains("3 years x $12.55M", screens[14]);
            Assert.StartsWith("== TeamCardActivity ==", screens[18]);
            Assert.Contains("Port Aldine", screens[18]);
            // The Port Aldine card shows $68.325M spent against an $81.5M cap.
            Assert.Contains("Salary Cap | $68.325M/$81.5M", screens[18]);
            Assert.Contains("2019/2020", screens[18]);
        }

        [Fact]
        public void PlayerEditIsProOnlyAndARenamedPlayerShowsInTheLineup()
        {
            // Runs before the purchase is added, so this is the page an unpaid app opens.
            var unpaid = Play("drawer Player Edit");
            // TestPurchases is static, so it reaches the next run in this process. The finally
            // block removes it again.
            Plugin.InAppBilling.CrossInAppBilling.TestPurchases.Add("hlm20.pro");
            try
            {
                // Indexes: 1 is the restore message, 3 the edit list, 9 the Update after the last
                // name is emptied, 13 the list after the rename, and 14 the lineup.
                var screens = Play("drawer About", "tap RESTORE", "tap DISMISS", "drawer Player Edit", "tap L. Selmere", "tap Liam", "type Noah",
                    "tap Selmere", "type", "tap Update", "tap OK", "tap Last name", "type Brightwater", "tap Update", "drawer Lineup");

                Assert.Contains("GET HLM21", unpaid[0]);
                Assert.DoesNotContain("L. Selmere", unpaid[0]);
                Assert.Contains("Thank you for buying HLM 20 Pro version!", screens[1]);
                Assert.Contains("[L. Selmere · 26 · RW · 78", screens[3]);
                // Updating with nothing typed into the last name gives the Required error.
                Assert.Contains("error: Required", screens[9]);
                Assert.Contains("[N. Brightwater · 26 · RW · 78", screens[13]);
                // The new first and last names appear as N. Brightwater both in the edit list and
                // in the lineup.
                Assert.Contains("[N. Brightwater · 78 - RW - ENF]", screens[14]);
            }
            finally
            {
                // Undoes the purchase, the stored install value and the Pro flag, all of which are
                // kept outside this run, so the next test starts unpaid.
                Plugin.InAppBilling.CrossInAppBilling.TestPurchases.Remove("hlm20.pro");
                Xamarin.Essentials.SecureStorage.SetAsync("install", "0");
                DesignLibrary_Tutorial.MainActivity.Pro = false;
            }
        }
    }
}
