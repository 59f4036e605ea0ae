// The device stand-in's console: starts the app, then reads one command a line from standard input and prints the screen as text after each.
using System;
using System.Text;

namespace AndroidDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            bool echo = Console.IsInputRedirected;
            try
            {
                var session = new DeviceSession();
                Console.WriteLine(session.Start());
                string line;
                while (!session.HasQuit && (line = Console.ReadLine()) != null)
                {
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }
                    if (echo)
                    {
                        Console.WriteLine("> " + line.Trim());
                    }
                    var output = session.Run(line);
                    if (output.Length > 0)
                    {
                        Console.WriteLine(output);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Out.Flush();
                Console.Error.WriteLine("Unhandled exception: " + e);
                return 1;
            }
        }
    }
}
