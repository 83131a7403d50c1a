using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's menu scene afresh for a test: the engine is reset, every made-on-first-use static of the
// scripts (fields ending in '_') is cleared and the statistics live in a new folder.
public static class TestScene
{
    public static string Reset(string statisticsJson = null)
    {
        Host.Reset();
        foreach (Type type in typeof(TheGame).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.Name.EndsWith("_") && !field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
        }
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        if (statisticsJson != null)
        {
            File.WriteAllText(Path.Combine(dir, "statistics.json"), statisticsJson);
        }
        return dir;
    }

    public static string Load(string statisticsJson = null, int width = 1024, int height = 768)
    {
        string dir = Reset(statisticsJson);
        Host.SetScreenSize(width, height);
        MenuScene.Load();
        Host.RunFrames(3);
        return dir;
    }
}
