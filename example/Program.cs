using System;
using UnityEngine;

// Loads the menu scene at the given screen size, then runs typed commands from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        Host.SetScreenSize(args.Length > 1 ? int.Parse(args[0]) : 1024, args.Length > 1 ? int.Parse(args[1]) : 768);
        MenuScene.Load();
        Host.RunFrames(3);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string answer = Commands.Execute(line);
            if (answer != string.Empty) Console.WriteLine(answer);
        }
    }
}
