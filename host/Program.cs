using System;
using System.IO;

namespace Host
{
    /// <summary>
    /// The start: `dotnet run --project host [--seed N] [--script FILE]`, then one command a line
    /// (wait S, screen, click NAME, tap NAME, choose NAME N, objects [TEXT], quit).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int seed = Environment.TickCount;
            TextReader input = Console.In;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--seed") seed = int.Parse(args[++i]);
                else if (args[i] == "--script") input = new StreamReader(args[++i]);
            }
            var host = new GameHost(seed);
            string line;
            while (!host.Quit && (line = input.ReadLine()) != null)
            {
                if (input != Console.In) Console.WriteLine("> " + line);
                host.Run(line);
            }
            return 0;
        }
    }
}
