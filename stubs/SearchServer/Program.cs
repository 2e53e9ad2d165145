// Stand-in for the web search engine: serves the search over the pages of one folder on
// 127.0.0.1 until Enter is pressed.
using System;
using System.IO;

namespace SearchServer
{
    public static class Program
    {
        /// <summary>
        /// SearchServer.exe [port] [folder]: port 5080 and the current folder by default.
        /// </summary>
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var folder = args.Length > 1 ? args[1] : Directory.GetCurrentDirectory();
            using (var server = new SearchEngine(port, folder))
            {
                server.Start();
                Console.WriteLine($"Searching {Path.GetFullPath(folder)} at http://127.0.0.1:{server.Port}/ - press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
