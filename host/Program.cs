// The host: Unity's part. It builds the scene "gra" (Gra.cs), runs frames on simulated time and reads the player's
// commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("VOXELRUSH_GAMEPAD") is string pad) Input.joystickNames = new[] { pad };
        Gra.Start();
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Commands.Run(line); }
            catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
        }
        if (!EngineLoop.QuitRequested) Application.Quit();
        PlayerPrefs.Flush();
        return 0;
    }
}
