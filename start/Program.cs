// The start: plays the host's part for the game's scripts. It loads the first scene and reads the
// player's commands from standard input, one a line, until the input ends or the game quits.
//   Start [--prefs FILE]   (FILE keeps the saved settings; by default in the user's data folder)
using System;
using UnityEngine;
using UnityStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--prefs") PlayerPrefs.path = args[1];
        Commands.Begin();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Commands.Run(line);
    }
}
