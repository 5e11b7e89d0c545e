// Stand-in for the game's highscore server and the maker's ad server: starts Server on 127.0.0.1 and runs
// until Ctrl+C.
using System;
using System.Globalization;
using System.Threading;

namespace HighscoreServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 8080;
            string dataFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length
                    && int.TryParse(args[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out port))
                {
                    i++;
                }
                else if (args[i] == "--data" && i + 1 < args.Length)
                {
                    dataFile = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("usage: HighscoreServer [--port N] [--data FILE]");
                    return 2;
                }
            }

            var server = new Server(port, dataFile);
            server.Start();
            Console.WriteLine("HighscoreServer listening on http://127.0.0.1:" + server.Port + "/");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
