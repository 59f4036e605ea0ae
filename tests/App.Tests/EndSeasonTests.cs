/*
 * Runs two long career scripts from a fresh Kestrel Falls start. One goes through scouting day,
 * prospect assignment and hiring a scout. The other sims a season through retirement, playoffs,
 * awards, lottery and draft, then checks the draft and playoff stats pages. That test marks the
 * Pro purchase as owned and resets MainActivity.ProChecked on the way in and out, so the paid
 * state ends with the test. Both tests index screens straight from Phone.Run, so index 7 is the
 * first screen after the six setup commands.
 */
using DesignLibrary_Tutorial;
using System.Text.RegularExpressions;
using Plugin.InAppBilling;

namespace App.Tests
{
    public class EndSeasonTests
    {
        static readonly string[] NewCareer = { "tap CONTINUE", "tap NEW CAREER", "tap Kestrel Falls", "tap NEW CAREER", "tap Got it!", "tap Got it!" };

        [Fact]
        public void ScoutsAreAssignedOnScoutingDayAndHiredAtTheirAskingSalary()
        {
            // A prospect viewed before scouting shows Not scouted. A new scout's offer lowered
            // once is declined, and raised once more it is accepted.
            var screens = Phone.Run(NewCareer.Concat(new[] {
                "drawer Prospects", "tap R. Heikorpi", "back",
                "drawer Calendar", "tap SCOUTING", "tap SIM TO", "tap Go to scouting staff",
                "tap Unassigned", "tap ASSIGN PROSPECTS", "tap AUTO", "tap SET ASSIGNMENT",
                "tap HIRE A SCOUT", "tap x $", "tap remove", "tap SEND OFFER", "tap add", "tap SEND OFFER" }).ToArray());

            Assert.Contains("TOP1", screens[7]);
            Assert.StartsWith("== RookieCardActivity ==", screens[8]);
            Assert.Contains("Not scouted", screens[8]);
            Assert.Contains("Your scouting staff are ready for assignment!", screens[12]);
            // The staff grows from 8/12 at screens[13] to 9/12 at screens[23] after the second
            // offer, and AUTO fills all 15 assignment slots in one step.
            Assert.Contains("8/12 scouts", screens[13]);
            Assert.Contains("0/15", screens[15]);
            Assert.Contains("15/15", screens[16]);
            Assert.Contains("Scouting 15 prospects in", screens[17]);
            Assert.Contains("1/3", screens[17]);
            Assert.StartsWith("== ScoutCardActivity ==", screens[19]);
            Assert.Contains("Offer declined!", screens[21]);
            Assert.StartsWith("== MainActivity: Scouting Staff ==", screens[23]);
            Assert.Contains("9/12 scouts", screens[23]);
        }

        [Fact]
        public void ASeasonSimmedToTheDraftGoesThroughPlayoffsLotteryAndDraft()
        {
            // Paid for this run, so no ad stops the sim; the app checks the purchase again at its main menu.
            CrossInAppBilling.TestPurchases.Add("hlm20.pro");
            MainActivity.ProChecked = false;
            try
            {
                var screens = Phone.Run(NewCareer.Concat(new[] {
                    "drawer Options", "tap Notification", "tap Reminder Notification", "tap Injury Notification",
                    "tap Recovery Notification", "tap Champion Notification", "back", "tap Trade", "tap Trade Alert",
                    "drawer Calendar", "tap insert_invitation", "tap June", "tap RETIREMENT", "tap SIM TO", "tap RETIREMENT", "tap GO TO RETIREMENT", "tap POS",
                    "drawer Calendar", "tap insert_invitation", "tap June", "tap LOTTERY", "tap SIM TO",
                    "drawer Playoffs", "drawer Awards", "drawer Lottery", "drawer Exit", "tap CANCEL", "tap START LOTTERY", "tap REVEAL ALL", "tap CONTINUE",
                    "drawer Calendar", "tap insert_invitation", "tap June", "tap DRAFT", "tap SIM TO",
                    "drawer Draft", "tap SIM DRAFT", "tap DRAFT BOARD", "tap SELECTION", "tap CONTINUE", "drawer Draft History", "drawer Playoffs Stats",
                    "tap G #2", "tap CLEAR", "tap G", "tap APPLY FILTERS" }).ToArray());

                // at is the screen 38 from the end, so at + 37 is the last screen and every check
                // counts back from the final APPLY FILTERS. With one screen per command plus the
                // starting screen, 53 screens give at = 15, and at + 8 = 23 is the screen after
                // POS.
                var at = screens.Count - 38;
                // POS sorts the retirees' column that holds goalies' ratings and skaters' positions: goalies by rating first.
                Assert.StartsWith("== MainActivity: Retirement ==", screens[at + 8]);
                // First throws if the page has no retiree row at all, which fails the test.
                Assert.Matches(@"^  - \[[^·]+ · \d+ · \d+ · \d+ · \d\.\d\d ·", screens[at + 8].Split('\n').First(l => l.StartsWith("  - [")));
                Assert.Contains("June 2020", screens[at + 13]);
                Assert.Contains("Finals", screens[at + 14]);
                Assert.Contains("Legacy Cup", screens[at + 15]);
                Assert.Contains("2020 |", screens[at + 15]);
                Assert.Contains("START LOTTERY", screens[at + 16]);
                Assert.DoesNotContain("Team Awards", screens[at + 16]);
                Assert.Contains("If you exit, the lottery will be simulated", screens[at + 17]);
                Assert.Contains("START LOTTERY", screens[at + 18]);
                Assert.Contains("arrow_", screens[at + 20]);
                Assert.StartsWith("== MainActivity: Office ==", screens[at + 21]);
                Assert.StartsWith("== MainActivity: 2020 Draft ==", screens[at + 27]);
                Assert.Contains("The Draft is over.", screens[at + 28]);
                Assert.Contains("- 1 | ", screens[at + 29]);
                Assert.Contains("2020 Draft", screens[at + 32]);
                Assert.Matches(@"\[1 · [^·]+ · [A-Z]{3} · (LW|C|RW|D) · \d+ ·", screens[at + 33]);
                // Each skater row's sixth field is read as goals. G #2 sorts by goals, so the
                // first five values must already be in descending order; ties or fewer than five
                // rows still pass.
                var goals = Regex.Matches(screens[at + 34], @"\[\d+ · [^·]+ · [A-Z]{3} · (LW|C|RW|D) · \d+ · (\d+) ·").Select(m => int.Parse(m.Groups[2].Value)).ToList();
                Assert.Equal(goals.Take(5).OrderByDescending(g => g), goals.Take(5));
                // CLEAR, G and APPLY FILTERS switch the list to goalies, whose rows must carry a
                // three-decimal save figure starting with 0 or 1.
                Assert.Contains("[#] | [NAME] | [GP] | [W] | [GAA] | [SVS] | [SO]", screens[at + 37]);
                Assert.Matches(@"\[\d+ · [^·]+ · [A-Z]{3} · \d+ · \d+ · \d+\.\d\d · [01]\.\d{3} · \d+ ·", screens[at + 37]);
            }
            finally
            {
                // Only this purchase is removed here, while RunPaidIn in FrameTests clears the
                // whole set.
                CrossInAppBilling.TestPurchases.Remove("hlm20.pro");
                MainActivity.ProChecked = false;
            }
        }
    }
}
