/*
 * Two checks of the device run: the main menu after CONTINUE, and a new career, chosen from the
 * team list, reaching its office. Phone.Run's list starts with the start screen, so screens[4] is
 * the result of the fourth command.
 */
namespace App.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheMainMenu()
        {
            var screen = Phone.Run("tap CONTINUE").Last();

            Assert.Contains("NEW CAREER", screen);
            Assert.Contains("LOAD CAREER", screen);
            Assert.Contains("RATE US", screen);
        }

        [Fact]
        public void NewCareerWithAChosenTeamReachesItsOffice()
        {
            var screens = Phone.Run("tap CONTINUE", "tap NEW CAREER", "tap Kestrel Falls", "tap NEW CAREER");

            Assert.Contains("Select Your Team", screens[2]);
            Assert.Contains("PORT ALDINE", screens[2]);
            Assert.Contains("KESTREL FALLS", screens[2]);
            Assert.StartsWith("== MainActivity: Office ==", screens[4]);
            Assert.Contains("Kestrel Falls", screens[4]);
            Assert.Contains("MY TEAM", screens[4]);
            Assert.DoesNotContain("Select Your Team", screens[4]);
        }
    }
}
