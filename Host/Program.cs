/*
 * Reads --data (default ./data) and --seed (default the tick count), boots the game, then passes
 * each standard-input line to HostGame.Run and prints any non-empty reply; end of input returns 0
 * and an unknown or incomplete argument returns 2.
 */
using System;

// The host exe: boots the game, then runs the commands read from standard input, one a line, until EOF.
public static class HostProgram
{
    public static int Main(string[] args)
    {
        string data = "./data";
        // Without --seed each run gets a different seed, and the banner prints it so a run can be
        // repeated with --seed.
        int seed = Environment.TickCount;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
            {
                data = args[++i];
            }
            else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed))
            {
                i++;
            }
            else
            {
                Console.Error.WriteLine("usage: Host.exe [--data DIR] [--seed N]");
                return 2;
            }
        }
        Console.WriteLine("Host: data " + data + ", seed " + seed + ". Type help for the commands.");
        HostGame.Boot(data, seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = HostGame.Run(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        return 0;
    }
}
