/*
 * Each test seeds League.Generator, replays a new Kestrel Falls career through the calendar up to
 * the first game, then runs its own commands. It reads the last screens by counting back from the
 * end of the list. ToFirstGame holds that path and lets a test pick the seed and the answer to the
 * trade offer. The injury test writes out its longer path to December in full.
 */
using Hockey_Legacy_2.Model;
using System.Text.RegularExpressions;

namespace App.Tests
{
    // A seeded league (League.Generator) makes the days' events the same on every run: with seed 5 a trade offer, the HLM21
    // reminder and the new-season alert come before the first game, on 4 October against Port Aldine.
    public class SeasonTests
    {
        /// <summary>
        /// Takes every Shot N label in the order it appears, so two screens compare equal only if
        /// they show the same shot counts in the same order.
        /// </summary>
        static string[] Shots(string screen) => Regex.Matches(screen, @"Shot \d+").Select(m => m.Value).ToArray();

        /// <summary>
        /// Uses seed 5 with the trade accepted, the path the class comment describes.
        /// </summary>
        static List<string> ToFirstGame(params string[] commands) => ToFirstGame(5, "tap Accept", commands);

        static List<string> ToFirstGame(int seed, string tradeAnswer, params string[] commands)
        {
            League.Generator = new Random(seed);
            // Each pass taps the calendar month, October, the game and the SIM TO button.
            var toOctober = new[] { "tap September 2019", "tap October", "tap vs PAL", "tap SIM TO 04 OCTOBER 2019" };
            // After the new career and a sim to 7 September, the pass runs three times. Each run
            // is followed by the commands that close where it stopped: the trade answer, then back
            // and DISMISS, then Cancel. The final tap opens the game day.
            var start = new[] { "tap CONTINUE", "tap NEW CAREER", "tap KESTREL FALLS", "tap NEW CAREER", "tap Got it!", "tap Got it!",
                "drawer Calendar", "tap 7", "tap SIM TO 07 SEPTEMBER 2019", "tap Dismiss" }
                .Concat(toOctober).Append(tradeAnswer).Concat(toOctober).Append("back").Append("tap DISMISS")
                .Concat(toOctober).Append("tap Cancel").Append("tap vs PAL");
            // Returns every screen from the app's start, so callers index from the end by the
            // number of their own commands.
            return Phone.Run(start.Concat(commands).ToArray());
        }

        [Fact]
        public void SimmingADayPlaysItsGamesAndTheOfficeStandingsAndNewsFollow()
        {
            // Counting back: n-5 is the sim, n-4 the team standing, n-3 the league table, n-2 the
            // news, and n-1 the office.
            var s = ToFirstGame("tap SIM DAY", "drawer Team Standing", "tap League", "drawer News", "drawer Office");
            var n = s.Count;

            // The first game, on 4 October, is a 4-3 win, which gives a 1-0-0 record.
            Assert.Contains("[4 · W 4-3]", s[n - 5]);
            Assert.Contains("(1 - 0 - 0)", s[n - 5]);
            // The South East section lists three of the named teams before its Wild Card part.
            Assert.Matches(@"South East ·.*\n(.*\[\d · (PIN|RED|ASH|BAY|EMP|LIB|STE|CAP) ·.*\n){3}.*Wild Card", s[n - 4]);
            Assert.Contains("[16 · BVW · 2 · 1 · 1 · 0 · 2 · -4 · 6 · 10]", s[n - 3]);
            Assert.Contains("[9 · KES · 1 · 1 · 0 · 0 · 2 · +1 · 4 · 3]", s[n - 3]);
            // The news carries the trade that the setup accepted.
            Assert.Contains("Kestrel Falls trades O. Thornwick to Red Mesa for W. Reddard", s[n - 2]);
            Assert.Contains("Record | (1 - 0 - 0)", s[n - 1]);
            Assert.Contains("Season | 1/82", s[n - 1]);
        }

        [Fact]
        public void PlayByPlayGameLeftEarlyIsSimmedAndStored()
        {
            // Counting back: n-5 is the live game, n-4 the exit warning after back, n-2 the screen
            // after START, and n-1 the calendar after EXIT.
            var s = ToFirstGame("tap PLAY BY PLAY", "back", "tap CANCEL", "tap START", "tap EXIT");
            var n = s.Count;

            Assert.StartsWith("== MainActivity: Kestrel Falls vs Port Aldine ==", s[n - 5]);
            Assert.Contains("If you exit, the game will be simulated", s[n - 4]);
            Assert.Contains("Ended", s[n - 2]);
            Assert.Contains("Three Stars", s[n - 2]);
            Assert.StartsWith("== MainActivity: Calendar ==", s[n - 1]);
            // The calendar cell for the 4th holds a stored result, whichever team won.
            Assert.Matches(@"\[4 · (W|L|OTW|OTL) \d+-\d+\]", s[n - 1]);
        }

        // With seed 30 (the trade offer declined) the first game, played live at x4, has its last two goals within one tick of the
        // clock: 03:46 and 00:53 of the third.
        [Fact]
        public void PlayByPlayShowsEveryGoalOfTheLastTickInItsPeriodAndEndsOnTheStoredScore()
        {
            // Seven commands follow the setup: n-4 is the live game after START, n-3 the calendar
            // after EXIT, and n-1 the game opened again from the 4th.
            var s = ToFirstGame(30, "tap DECLINE", "tap PLAY BY PLAY", "tap x1", "tap x2", "tap START", "tap EXIT", "tap 4", "tap PLAY BY PLAY");
            var n = s.Count;

            // The scoreboard reads Kestrel Falls 1, Port Aldine 4, Ended in the 3rd, and Port
            // Aldine's periods are 2, 1 and 1.
            Assert.Matches(@"\n    1\n    Shot \d+\n    3rd\n    Ended\n    4\n", s[n - 4]);
            Assert.Contains("Port Aldine | 2 | 1 | 1\n", s[n - 4]);
            // Both goals of the last tick, at 03:46 and 00:53, appear in the third period's play
            // list.
            Assert.Matches(@"  3RD\n(.*\n){2}.*03:46 KES 1 - PAL 3\n(.*\n){2}.*00:53 KES 1 - PAL 4", s[n - 4]);
            // The calendar stores the same 4-1 loss the live game ended on.
            Assert.Contains("[4 · L 4-1]", s[n - 3]);
            // Opened again from the calendar, the ended game counts its goals among the shots, as the live game did.
            Assert.Equal(Shots(s[n - 4]), Shots(s[n - 1]));
        }

        // With seed 5 the season's first injury report, in November, is T. Nelsick's; C. Wexcroft's comes in December.
        [Fact]
        public void AnInjuryIsReportedAndTheOfficeAndTheInjuryReserveCountItsDaysAlike()
        {
            // Does not use ToFirstGame, because this path runs on to 20 December and declines
            // every trade offer.
            League.Generator = new Random(5);
            // The first tap names the month the calendar is showing, so the argument follows where
            // the previous sim stopped: September three times, then October, November and
            // December.
            string[] ToDecember(string month) => new[] { "tap " + month + " 2019", "tap December", "tap 20", "tap SIM TO 20 DECEMBER 2019" };
            var s = Phone.Run(new[] { "tap CONTINUE", "tap NEW CAREER", "tap KESTREL FALLS", "tap NEW CAREER", "tap Got it!", "tap Got it!",
                "drawer Calendar", "tap 7", "tap SIM TO 07 SEPTEMBER 2019", "tap Dismiss" }
                .Concat(ToDecember("September")).Append("tap DECLINE").Concat(ToDecember("September")).Append("back").Append("tap DISMISS")
                .Concat(ToDecember("September")).Append("tap Cancel").Append("tap DECLINE").Concat(ToDecember("October"))
                .Append("tap Continue").Append("tap Continue").Append("tap DECLINE").Concat(ToDecember("November")).Append("tap DECLINE")
                .Concat(ToDecember("December")).Append("tap Continue").Append("drawer Office").Append("drawer Injury Reserve")
                .Append("tap C. Wexcroft").Append("drawer Office").ToArray());
            // Counting back: n-6 is where the December sim stopped, n-4 the office, n-3 the injury
            // reserve, n-2 the screen after tapping Wexcroft, and n-1 the office again.
            var n = s.Count;

            Assert.Contains("Carter Wexcroft suffered an ankle injury", s[n - 6]);
            Assert.Contains("Carter Wexcroft | 4", s[n - 4]);
            Assert.Contains("Lineup | 22/23", s[n - 4]);
            // Wexcroft's 4 days show in both the office and the reserve. Tapping him changes his
            // status from IR to ROSTER, while the lineup count stays 22/23.
            Assert.Contains("[C. Wexcroft · D · 83 · Ankle · 4 · IR]", s[n - 3]);
            Assert.Contains("[C. Wexcroft · D · 83 · Ankle · 4 · ROSTER]", s[n - 2]);
            Assert.Contains("Lineup | 22/23", s[n - 1]);
        }

        [Fact]
        public void PlayerStatsSortByAColumnFilterSearchAndOpenAPlayer()
        {
            // Eleven commands: n-9 follows the first G tap, n-8 and n-6 the first two APPLY
            // FILTERS, n-4 the CLEAR and apply, and n-1 is the searched player's card.
            var s = ToFirstGame("tap SIM DAY", "drawer Player Stats", "tap G #2", "tap APPLY FILTERS", "tap G", "tap APPLY FILTERS",
                "tap CLEAR", "tap APPLY FILTERS", "menu Search", "type Hellvik", "tap T. Hellvik");
            var n = s.Count;

            Assert.DoesNotContain("0.9", s[n - 9]);
            // The first filter leaves only Kestrel Falls skaters, each with 1 after the position
            // after the single simmed day.
            Assert.Matches(@"\[\d+ · [^·]+ · KES · (LW|C|RW|D) · 1 ·", s[n - 8]);
            Assert.DoesNotContain("· PAL ·", s[n - 8]);
            // The second G tap gives goalie rows, with a two-decimal and a three-decimal column
            // and no centers.
            Assert.Matches(@"\[\d+ · [^·]+ · KES · 1 · [01] · \d+\.\d\d · [01]\.\d{3} ·", s[n - 6]);
            Assert.DoesNotContain("· C ·", s[n - 6]);
            // After clearing, Port Aldine skaters appear again.
            Assert.Matches(@"\[\d+ · [^·]+ · PAL · (LW|C|RW|D) · 1 ·", s[n - 4]);
            Assert.Contains("== PlayerCardActivity ==", s[n - 1]);
            Assert.Contains("Tobias Hellvik", s[n - 1]);
        }
    }
}
