// Starts the game at IntroScene, then reads one command a line (see GameHost) and prints what
// the screen shows when asked.
using System;

static class Program
{
    static int Main(string[] args)
    {
        var host = new GameHost();
        host.Start(args.Length > 0 ? args[0] : "IntroScene");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            string output = host.Run(line);
            if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
        }
        host.Run("quit");
        return 0;
    }
}
