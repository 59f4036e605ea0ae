using Hockey_Legacy_2.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HLMCore.Tests
{
    // Starts a career from the app's shipped assets, as the app does through Link.Init(Assets).
    public static class NewLeague
    {
        /// <summary>
        /// The assets are copied beside the test binaries.
        /// </summary>
        public static string Assets => Path.Combine(AppContext.BaseDirectory, "Assets");

        /// <summary>
        /// League state is static, so each test starts its own career here and the tests run one at
        /// a time.
        /// </summary>
        public static string Start(int teamId)
        {
            // A new temp folder per start, so one test's saves and config never reach another.
            var folder = Directory.CreateTempSubdirectory("hlm").FullName;
            League.FileLoad = new Android(name => File.OpenRead(Path.Combine(Assets, name)), folder);
            League.NewGame(teamId, SaveUtil.LoadConfig(folder));
            return folder;
        }
    }
}
