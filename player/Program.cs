/*
 * Starts the game as the engine would: scene "Entry" first, then frames of 1/60 s driven by the
 * commands typed on standard input, one a line (see Commands). Options: --platform NAME
 * (Android by default, or IPhonePlayer, OSXPlayer, LinuxPlayer) and --data DIR (where the prefs
 * file and screenshots go; save/ by default). End of input, or Exit in the quit dialog, ends it.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--platform")
            {
                Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
            }
            else if (args[i] == "--data")
            {
                Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
            }
        }
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.StartGame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            string answer = Commands.Run(line);
            if (answer.Length > 0)
            {
                Console.WriteLine(answer);
            }
        }
        return 0;
    }
}
