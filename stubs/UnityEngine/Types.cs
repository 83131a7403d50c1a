// Stand-in for the Unity engine: value types, assets and static services (Vector2/3, Bounds, Mathf, Time, Screen, Input, Application, Resources...).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
}

public struct Bounds
{
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
}

public static class Mathf
{
    public static int FloorToInt(float f) => (int)Math.Floor(f);
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static float Abs(float f) => Math.Abs(f);
    public static int Abs(int i) => Math.Abs(i);
    public static float Max(float a, float b) => Math.Max(a, b);
    public static int Max(int a, int b) => Math.Max(a, b);
    public static float Min(float a, float b) => Math.Min(a, b);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
}

public class Material : Object { }

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

public enum KeyCode { None = 0, Escape = 27 }

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public static class Screen
{
    public static int width { get; internal set; } = 1024;
    public static int height { get; internal set; } = 768;
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static string loadedLevelName { get; internal set; }

    public static string persistentDataPath
    {
        get
        {
            string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
            // The folder comes from PERSISTENT_DATA_PATH or a temp folder and is created on each
            // read, not Unity's per-platform data folder.
            if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
            Directory.CreateDirectory(p);
            return p;
        }
    }

    /// <summary>
    /// OpenURL only prints and LoadLevel only records the name: unlike Unity, no browser opens and
    /// no scene loads.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    public static void LoadLevel(string name) => loadedLevelName = name;

    // OnApplicationQuit to every live behaviour, then the host stops.
    public static void Quit()
    {
        foreach (var o in Host.all.ToArray())
        {
            if (o is MonoBehaviour m && !m.destroyed && !m.gameObject.asset) Host.Send(m, "OnApplicationQuit");
        }
        Host.quit = true;
    }
}

public static class Resources
{
    // A registered prefab, else Resources/<path>.* beside the program as a TextAsset, else null.
    public static Object Load(string path)
    {
        if (Host.prefabs.TryGetValue(path, out var g)) return g;
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)), name = Path.GetFileName(path);
        if (!Directory.Exists(dir)) return null;
        string f = Directory.GetFiles(dir, name + ".*").FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == name);
        return f == null ? null : new TextAsset(File.ReadAllText(f)) { name = name };
    }
}
