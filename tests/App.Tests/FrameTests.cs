/*
 * Drives the app through scripted taps, typing, file picks and back presses and checks the text
 * each step leaves on screen: saved careers, the Pro-only roster tools, the Pro page, the drawer's
 * pages, new-career options and the toolbar. Phone.Run and RunPaidIn return one screen per step,
 * and the assertions read index k as the screen after the k-th command, with index 0 before any.
 * Paid runs change two static values for the length of the run and set them back afterwards. Tests
 * given a storage folder run the app more than once against it, so each later run starts from what
 * the earlier one left there.
 */
using DesignLibrary_Tutorial;
using HLMCore;
using Plugin.InAppBilling;

namespace App.Tests
{
    // Saves, the main menu's roster tools, Pro page, store links, About/Partners/How To Play, Options and the frame around every page.
    public class FrameTests
    {
        /// <summary>
        /// Goes from the start screen through team selection into a running career, and dismisses
        /// the two notices shown on arrival.
        /// </summary>
        static readonly string[] NewCareer = { "tap CONTINUE", "tap NEW CAREER", "tap KESTREL FALLS", "tap NEW CAREER", "tap Got it!", "tap Got it!" };

        /// <summary>
        /// Skipping 6 + 1 = 7 entries drops the starting screen and the six setup screens, so
        /// Play's index 0 is the screen after its own first command.
        /// </summary>
        static List<string> Play(params string[] commands) => Phone.Run(NewCareer.Concat(commands).ToArray()).Skip(NewCareer.Length + 1).ToList();

        // The device's billing answers paid for this run only; the app checks the purchase again at its next main menu.
        static List<string> RunPaid(params string[] commands) => RunPaidIn(Directory.CreateTempSubdirectory("device").FullName, commands);

        /// <summary>
        /// Both values are static, so the finally block sets them back even when the run throws;
        /// otherwise later unpaid runs in the same process would see Pro.
        /// </summary>
        static List<string> RunPaidIn(string storage, params string[] commands)
        {
            CrossInAppBilling.TestPurchases.Add("hlm20.pro");
            // Cleared before the run so the app checks the purchase again instead of reusing an
            // earlier answer.
            MainActivity.ProChecked = false;
            try
            {
                return Phone.RunIn(storage, commands);
            }
            finally
            {
                CrossInAppBilling.TestPurchases.Clear();
                MainActivity.ProChecked = false;
            }
        }

        [Fact]
        public void ASavedCareerIsListedLoadedBackAndDeleted()
        {
            // Index trace: 2 is after LOAD CAREER, 9 after drawer Save, 12 the save list, 14 the
            // loaded Office, 19 the delete warning, 20 the list after CANCEL and 22 the list after
            // the confirmed DELETE.
            var screens = Phone.Run("tap CONTINUE", "tap LOAD CAREER", "back", "tap NEW CAREER", "tap ASHFORD", "tap NEW CAREER", "tap Got it!", "tap Got it!",
                "drawer Save", "drawer Exit", "tap QUIT WITHOUT SAVING", "tap LOAD CAREER", "tap Ashford", "tap LOAD",
                "drawer Exit", "tap QUIT WITHOUT SAVING", "tap LOAD CAREER", "tap Ashford", "tap DELETE", "tap CANCEL", "tap DELETE", "tap DELETE");

            Assert.Equal("== MainActivity: LOAD ==", screens[2].Trim());
            Assert.Contains("toast: Saving complete", screens[9]);
            Assert.Contains("[Ashford · Last saved on :", screens[12]);
            Assert.StartsWith("== MainActivity: Office ==", screens[14]);
            Assert.Contains("Sunday, 01 September 2019", screens[14]);
            Assert.Contains("Cap Space | $7.25M", screens[14]);
            Assert.Contains("Deleting a file is permanent", screens[19]);
            Assert.Contains("[LOAD] | [DELETE]", screens[20]);
            Assert.DoesNotContain("Ashford", screens[22]);
        }

        [Fact]
        public void RosterToolsAreProOnlyAndCreateListsANewProspect()
        {
            // With no purchase set up, CREATE leads to the Pro page instead of the creation form.
            var unpaid = Phone.Run("tap CONTINUE", "tap ROSTER", "tap CREATE");
            // Index 5 is the first CREATE with every field empty. Index 56 is a CREATE with every
            // field but the first name set, and 61 is the roster after Close. In the custom teams
            // part, typing ASH repeats the short city that Ashford already uses, so SAVE fails at
            // index 67, while BSH and a new name pass at index 72.
            var screens = RunPaid("tap CONTINUE", "tap ROSTER", "tap CREATE", "tap ADD", "tap CREATE",
                "tap OK", "tap Last name", "type Tremblay", "tap Year", "tap 2002", "tap SELECT", "tap Month", "tap March", "tap SELECT",
                "tap Day", "tap 14", "tap SELECT", "tap Country", "tap Finland", "tap SELECT", "tap Injury Resistance", "tap High", "tap SELECT",
                "tap Handeness", "tap Left", "tap SELECT", "tap Height", "tap 6'1''", "tap SELECT", "tap Weight (lbs)", "type 190",
                "tap Status", "tap Eligible to draft", "tap SELECT", "tap Position", "tap Center", "tap SELECT",
                "tap Player Type", "tap Sniper", "tap SELECT", "tap Draft Projection", "tap TOP 10", "tap SELECT", "tap Potential", "tap Top 6", "tap SELECT",
                "tap Motivation", "tap High", "tap SELECT", "tap Offense", "tap 72", "tap SELECT", "tap Defense", "tap 65", "tap SELECT", "tap CREATE",
                "tap OK", "tap First name", "type Jonas", "tap CREATE", "tap Close",
                "back", "tap CUSTOM TEAMS", "tap Bayshore", "tap BAY", "type ASH", "tap SAVE", "tap ASH", "type BSH", "tap Team name", "type Breakers", "tap SAVE");

            Assert.StartsWith("== MainActivity: HLM Pro ==", unpaid[3]);
            Assert.Contains("-- dialog: Oops! --", screens[5]);
            Assert.Contains("error: Required", screens[5]);
            Assert.Contains("-- dialog: Oops! --", screens[56]);
            Assert.Contains("The player has been created!", screens[60]);
            Assert.Contains("[J. Tremblay · 17 · C · 70 · SNP · Top 6", screens[61]);
            Assert.Contains("(error: Shortcity must be unique)", screens[67]);
            Assert.Contains("[Bayshore Breakers · EDIT]", screens[72]);
        }

        [Fact]
        public void ANamePackRenamesThePlayersItLists()
        {
            var pack = Path.Combine(Directory.CreateTempSubdirectory("pack").FullName, "names.txt");
            // Each line holds a player number, a first name and a last name, separated by
            // semicolons.
            File.WriteAllText(pack, "100302;Tim;Testman\n");
            var malformed = Path.Combine(Path.GetDirectoryName(pack), "malformed.txt");
            // The same line without its last field, which the import must refuse as a whole.
            File.WriteAllText(malformed, "100302;Tim\n");

            // Index 4 follows the malformed pick and index 6 the good one. Index 10 is Ashford's
            // roster, where player 100302 now carries the pack's name in place of the shipped one.
            var screens = RunPaid("tap CONTINUE", "tap ROSTER", "tap IMPORT", "pick " + malformed, "tap IMPORT", "pick " + pack, "tap EDIT", "tap filter_list", "tap Ashford", "tap SELECT");

            Assert.Contains("toast: Can't load namepack", screens[4]);
            Assert.DoesNotContain("Namepack loaded!", screens[4]);
            Assert.Contains("[IMPORT] | [EXPORT]", screens[4]);
            Assert.Contains("toast: Namepack loaded!", screens[6]);
            Assert.Contains("Name pack loaded", screens[6]);
            Assert.Contains("[T. Testman · 26 · RW", screens[10]);
            Assert.DoesNotContain("Belcmere", screens[10]);
        }

        [Fact]
        public void ACreatedPlayerOutlivesTheEditOfAShippedPlayer()
        {
            var storage = Directory.CreateTempSubdirectory("device").FullName;
            Directory.CreateDirectory(storage + "/Documents/Custom");
            // A created player is already on the device before either run, so the second run shows
            // whether editing a shipped player keeps it.
            File.WriteAllText(storage + "/Documents/Custom/player.txt", "1;1;Aaro;Alpha;61;190;1995;3;14;404;1;1;C;L;1;100;FIN;72;65;4;3;2018;0;0;6;1\n");

            RunPaidIn(storage, "tap CONTINUE", "tap ROSTER", "tap EDIT", "tap filter_list", "tap Port Aldine", "tap SELECT", "tap R. Riimaki", "tap Roope", "type Karl", "tap Update");
            // The second run begins at the main menu, with no CONTINUE. Index 2 is the list
            // reached through CREATE, and 7 is the Port Aldine roster that shows the name typed in
            // the first run.
            var screens = RunPaidIn(storage, "tap ROSTER", "tap CREATE", "back", "tap EDIT", "tap filter_list", "tap Port Aldine", "tap SELECT");

            Assert.Contains("[A. Alpha · 24 · C · 70", screens[2]);
            Assert.Contains("[K. Riimaki · 33 · C · 91", screens[7]);
        }

        [Fact]
        public void ARosterOfAnotherVersionOnTheDeviceOffersTheUpdateUntilItIsApplied()
        {
            var storage = Directory.CreateTempSubdirectory("device").FullName;
            Directory.CreateDirectory(storage + "/Documents/Roster");
            // An empty roster file with another version number is enough to make the app offer the
            // update.
            File.WriteAllText(storage + "/Documents/Roster/12.txt", "");

            // Index 1 is the main menu that offers NEW ROSTER, 2 the roster page with UPDATE, 3
            // the page after UPDATE and 4 the main menu again, now without the offer.
            var screens = RunPaidIn(storage, "tap CONTINUE", "tap ROSTER", "tap UPDATE", "back");

            Assert.Contains("[NEW ROSTER · ROSTER", screens[1]);
            Assert.Contains("[UPDATE · Keep your roster up to date!]", screens[2]);
            Assert.DoesNotContain("UPDATE", screens[3]);
            Assert.DoesNotContain("NEW ROSTER", screens[4]);
        }

        // The logo is kept in the device's storage and loaded at the start: the restart finds both, and DELETE brings the "+" back.
        [Fact]
        public void APickedLogoShowsInPlaceOfThePlusOfItsTeamOnlyOutlivesARestartAndIsDeleted()
        {
            var storage = Directory.CreateTempSubdirectory("device").FullName;
            var logo = Path.Combine(Directory.CreateTempSubdirectory("logo").FullName, "logo.png");
            File.WriteAllText(logo, "png");

            // Index 4 is the picker opened by the first "+", and 5 is after back closes it without
            // a pick. The two picks at "+ #2" put an image on Bayshore's row only, at index 7. The
            // short-city edit that follows must not lose the logo.
            var screens = RunPaidIn(storage, "tap CONTINUE", "tap ROSTER", "tap CUSTOM TEAMS", "tap +", "back", "tap + #2", "pick " + logo, "tap + #2", "pick " + logo,
                "tap EDIT #2", "tap BAY", "type BHX", "tap SAVE");
            // Starts over on the same storage. Tapping the image and DELETE at index 4 clears
            // Bayshore's logo, and Bayview's row keeps its image.
            var restarted = RunPaidIn(storage, "tap ROSTER", "tap CUSTOM TEAMS", "tap @ImageView", "tap DELETE");
            var again = RunPaidIn(storage, "tap ROSTER", "tap CUSTOM TEAMS");
            // Looks up Bayview's ID by city so the last assertion can check the small logo address
            // built for it.
            var bayview = Link.TeamList.First(x => x.City == "Bayview").ID;

            Assert.Contains("file picker open", screens[4]);
            Assert.StartsWith("== MainActivity: Custom Team ==", screens[5]);
            Assert.DoesNotContain("file picker open", screens[5]);
            Assert.Matches(@"\[Ashford · EDIT\]\s+Original\s+\[\+\]", screens[7]);
            Assert.Matches(@"\[Bayshore · EDIT\]\s+Original\s+\[@ImageView\]", screens[7]);
            Assert.Matches(@"\[Bayshore · EDIT\]\s+Original\s+\[@ImageView\]", restarted[2]);
            Assert.Matches(@"\[Bayview · EDIT\]\s+Original\s+\[@ImageView\]", restarted[2]);
            Assert.Matches(@"\[Bayshore · EDIT\]\s+Original\s+\[\+\]", restarted[4]);
            Assert.Matches(@"\[Bayview · EDIT\]\s+Original\s+\[@ImageView\]", restarted[4]);
            Assert.Matches(@"\[Bayshore · EDIT\]\s+Original\s+\[\+\]", again[2]);
            Assert.EndsWith("/img/bvw50.png", Link.GetSmallUriFromShortCity(bayview).ToString());
        }

        [Fact]
        public void TheProPageHandsTheStoreToTheDeviceAndProStaysOff()
        {
            // Index 2 is the Pro page, 4 the store request from DOWNLOAD HLM21, 5 the Pro page
            // with its price after back, and 6 the store request from RATE US.
            var screens = Phone.Run("tap CONTINUE", "tap GET HLM PRO", "tap DISMISS", "tap DOWNLOAD HLM21", "back", "tap RATE US");

            Assert.StartsWith("== MainActivity: HLM Pro ==", screens[2]);
            Assert.Contains("opened: market://details?id=com.hockeylegacymanager.a21", screens[4]);
            Assert.Contains("[$3.99 CAD · GET HLM PRO", screens[5]);
            Assert.Contains("opened: market://details?id=calribex.hockeylegacymanager.x20", screens[6]);
        }

        [Fact]
        public void RedditAboutPartnersAndHowToPlayOpenFromTheDrawer()
        {
            // Index 4 is the help index, where the trade text only appears after "tap Trade" at
            // index 5. Back at index 6 returns to the page opened before the help.
            var screens = Play("drawer HLM20 On Reddit!", "drawer About", "tap Privacy Policy", "drawer Partners", "drawer How To Play", "tap Trade", "back");

            Assert.Contains("opened: https://www.reddit.com/r/HockeyLegacyManager/", screens[0]);
            Assert.Contains("DISCLAIMER", screens[1]);
            Assert.Contains("opened: https://app-site.example/privacy.html", screens[2]);
            Assert.Contains("[VHL · VISIT]", screens[3]);
            Assert.StartsWith("== HelpCardActivity ==", screens[4]);
            Assert.DoesNotContain("You can trade with other teams", screens[4]);
            Assert.Contains("You can trade with other teams", screens[5]);
            Assert.StartsWith("== MainActivity: Partners ==", screens[6]);
        }

        [Fact]
        public void NewCareerOptionsDecideThePlayersNames()
        {
            // Index 6 shows the name options after Abbreviation is chosen. Index 10 is the Office,
            // where row 1 shows a generated, abbreviated name and a 0 in the next column.
            var screens = Phone.Run("tap CONTINUE", "tap NEW CAREER", "tap KESTREL FALLS", "tap General", "tap Generated Names", "tap Abbreviation",
                "back", "tap NEW CAREER", "tap Got it!", "tap Got it!");

            Assert.StartsWith("== MainActivity: Office ==", screens[10]);
            Assert.DoesNotContain("Gabriel Belcdale", screens[10]);
            Assert.Matches(@"  1 \| [A-Z]\. \w+ \| 0", screens[10]);
            // Carriage returns are removed so the check passes with either line ending.
            Assert.Contains("Use random names\n  [x]", screens[6].Replace("\r", ""));
        }

        [Fact]
        public void ToolbarHelpAndSearchExitDialogAndBackDoWhatTheCodeSays()
        {
            // Index 1 is the help card opened from Dice and 5 the search result for Lind. Index 8
            // is the Office after CANCEL with no dialog left, 10 the main menu after quitting, 11
            // team selection and 12 the main menu again after back.
            var screens = Play("drawer Calendar", "menu Dice", "back", "drawer Contract", "menu Search", "type Lind", "back",
                "drawer Exit", "tap CANCEL", "drawer Exit", "tap QUIT WITHOUT SAVING", "tap NEW CAREER", "back");

            Assert.StartsWith("== HelpCardActivity ==", screens[1]);
            Assert.Contains("The calendar allows you to see the events", screens[1]);
            Assert.StartsWith("== MainActivity: Calendar ==", screens[2]);
            Assert.Contains("[M. Lindby ·", screens[5]);
            Assert.DoesNotContain("Belcdale", screens[5]);
            Assert.StartsWith("== MainActivity: Office ==", screens[6]);
            Assert.StartsWith("== MainActivity: Office ==", screens[8]);
            Assert.DoesNotContain("-- dialog", screens[8]);
            Assert.StartsWith("== MainActivity: HLM 20 ==", screens[10]);
            Assert.StartsWith("== MainActivity: Select Your Team ==", screens[11]);
            Assert.StartsWith("== MainActivity: HLM 20 ==", screens[12]);
        }
    }
}
