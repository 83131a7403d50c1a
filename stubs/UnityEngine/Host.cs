// Stand-in for the Unity player loop: the host's part (scene loading, prefabs, frames, screen size, keys, clicks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    internal static List<Object> all = new List<Object>(), doomed = new List<Object>();
    internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
    internal static int hold, frame;
    static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    public static bool quit;

    // Builds without messages, then Awake/OnEnable for every component active in hierarchy, in creation order.
    public static void LoadScene(Action build)
    {
        hold++;
        try { build(); }
        finally { hold--; }
        foreach (var o in all.ToArray()) (o as Behaviour)?.Sync();
    }

    public static void MakePrefab(GameObject root)
    {
        foreach (var g in Tree(root)) g.asset = true;
        Sync(root);
    }

    public static void RegisterPrefab(string path, GameObject root)
    {
        MakePrefab(root);
        prefabs[path] = root;
    }

    /// <summary>
    /// Only Start, Update and coroutine steps run; unlike Unity's player loop, FixedUpdate,
    /// LateUpdate and rendering messages are never sent.
    /// </summary>
    public static void RunFrame(float deltaTime = 1 / 30f)
    {
        frame++;
        Time.time += deltaTime;
        Time.deltaTime = deltaTime;
        keys.UnionWith(pressed);
        pressed.Clear();
        var snap = all.OfType<MonoBehaviour>().ToArray();
        foreach (var b in snap)
        {
            if (b.on && !b.started) { b.started = true; Send(b, "Start"); }
        }
        foreach (var b in snap)
        {
            if (b.on && b.started) Send(b, "Update");
        }
        foreach (var b in snap)
        {
            foreach (var r in b.routines.ToArray())
            {
                if (!b.on || r.frame >= frame || !b.routines.Contains(r)) continue;
                r.frame = frame;
                if (!r.e.MoveNext()) b.routines.Remove(r);
            }
        }
        while (doomed.Count > 0)
        {
            var o = doomed[0];
            doomed.RemoveAt(0);
            Kill(o);
        }
        all.RemoveAll(o => o.destroyed);
        keys.Clear();
    }

    public static void RunFrames(float seconds)
    {
        float end = Time.time + seconds - 1e-4f;
        while (Time.time < end && !quit) RunFrame();
    }

    public static void SetScreenSize(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
    }

    public static void PressKey(KeyCode key) => pressed.Add(key);

    /// <summary>
    /// No collider is needed, unlike Unity, where OnMouseUpAsButton comes only from a collider
    /// pressed and released under the mouse.
    /// </summary>
    public static void Click(GameObject go)
    {
        if (!go.activeInHierarchy) return;
        foreach (var c in go.comps.ToArray())
        {
            if (c is MonoBehaviour m && m.on) Send(m, "OnMouseUpAsButton");
        }
    }

    public static IEnumerable<GameObject> AllObjects() => all.OfType<GameObject>().Where(g => !g.destroyed && !g.asset).ToArray();

    // Everything is destroyed at once, without messages.
    public static void Reset()
    {
        foreach (var o in all) o.destroyed = true;
        all.Clear();
        doomed.Clear();
        prefabs.Clear();
        keys.Clear();
        pressed.Clear();
        hold = frame = 0;
        Time.time = Time.deltaTime = 0;
        SetScreenSize(1024, 768);
        quit = false;
        Application.loadedLevelName = null;
        ValrorioSocial.VALRORIOSocial.reset();
    }

    internal static List<GameObject> Tree(GameObject g, List<GameObject> list = null)
    {
        list ??= new List<GameObject>();
        list.Add(g);
        foreach (var t in g.transform.children) Tree(t.gameObject, list);
        return list;
    }

    internal static void Sync(GameObject g)
    {
        foreach (var x in Tree(g))
        {
            foreach (var c in x.comps.ToArray()) (c as Behaviour)?.Sync();
        }
    }

    // A GameObject goes with its hierarchy as it is now: OnDisable, then OnDestroy, then detached.
    static void Kill(Object o)
    {
        if (o.destroyed) return;
        if (o is GameObject g)
        {
            var tree = Tree(g);
            var cs = tree.SelectMany(x => x.comps).ToArray();
            foreach (var c in cs)
            {
                if (c is Behaviour b && b.on) b.Off();
            }
            foreach (var c in cs)
            {
                if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
            }
            foreach (var x in tree)
            {
                x.destroyed = true;
                foreach (var c in x.comps) c.destroyed = true;
            }
            g.transform.parent = null;
        }
        else if (o is Component c)
        {
            if (c is Transform) return;
            if (c is Behaviour b && b.on) b.Off();
            if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
            c.destroyed = true;
            c.gameObject.comps.Remove(c);
        }
        else o.destroyed = true;
    }

    // Calls a parameterless message by name (public or not, on the class or its bases); an IEnumerator result runs as a coroutine.
    internal static void Send(object target, string name)
    {
        Type t = target.GetType();
        if (!methods.TryGetValue((t, name), out var m))
        {
            methods[(t, name)] = m = FindMethod(t, name, x => x.GetParameters().Length == 0);
        }
        // A message that throws stops the whole frame here, whereas Unity logs the exception and
        // goes on calling the other scripts.
        if (m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator e && target is MonoBehaviour mb)
        {
            mb.StartCoroutine(e);
        }
    }

    internal static MethodInfo FindMethod(Type t, string name, Func<MethodInfo, bool> ok)
    {
        for (; t != null; t = t.BaseType)
        {
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name && ok(m)) return m;
            }
        }
        return null;
    }
}
