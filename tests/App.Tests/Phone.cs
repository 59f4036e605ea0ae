using AndroidDevice;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    // Drives the app through the device program's own session, on one thread of its own: the device makes the thread that
    // starts the app its UI thread.
    public static class Phone
    {
        public static List<string> Run(params string[] commands) => RunIn(Directory.CreateTempSubdirectory("device").FullName, commands);

        // The device's storage is this folder: a second run on it is the app restarted.
        public static List<string> RunIn(string storage, params string[] commands)
        {
            // screens[0] is the start screen, followed by one screen per command, which is why the
            // tests skip their new-career commands plus one.
            var screens = new List<string>();
            Exception failure = null;
            // An exception left on this thread would end the test process, so it is kept here and
            // rethrown after Join.
            var thread = new Thread(() =>
            {
                try
                {
                    var session = new DeviceSession(DeviceSession.FindLauncher(), storage);
                    screens.Add(session.Start());
                    foreach (var command in commands)
                        screens.Add(session.Run(command));
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }, 16 * 1024 * 1024);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception("The app failed", failure);
            return screens;
        }
    }
}
