// Stand-in for the Unity engine: GameObject (hierarchy activation, components, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal List<Component> comps = new List<Component>();
    internal bool self = true, asset;
    public int layer;
    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        Host.all.Add(this);
        transform = new Transform();
        Attach(transform);
    }

    internal void Attach(Component c)
    {
        c.gameObject = this;
        comps.Add(c);
        Host.all.Add(c);
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    public bool activeSelf => self;
    public bool activeInHierarchy => self && !asset && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
    public Renderer renderer => GetComponent<Renderer>();
    public Camera camera => GetComponent<Camera>();

    public void SetActive(bool value)
    {
        self = value;
        Host.Sync(this);
    }

    public T AddComponent<T>() where T : Component
    {
        var c = (T)Activator.CreateInstance(typeof(T));
        Attach(c);
        c.Attached();
        (c as Behaviour)?.Sync();
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (var c in comps)
        {
            if (c is T t) return t;
        }
        return default;
    }

    // Self first, then active children depth first.
    public T GetComponentInChildren<T>()
    {
        T r = GetComponent<T>();
        for (int i = 0; r == null && i < transform.children.Count; i++)
        {
            var g = transform.children[i].gameObject;
            if (g.self) r = g.GetComponentInChildren<T>();
        }
        return r;
    }

    // Active objects only; a name with '/' is a path from a root object.
    public static GameObject Find(string name)
    {
        string[] p = name.TrimStart('/').Split('/');
        foreach (var o in Host.all)
        {
            if (o is GameObject g && g.name == p[0] && g.activeInHierarchy && (p.Length == 1 || g.transform.parentT == null))
            {
                Transform t = g.transform;
                for (int i = 1; i < p.Length && t != null; i++) t = t.FindChild(p[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// A message no component has is dropped silently here, while Unity's SendMessage, with its
    /// default RequireReceiver option, logs an error.
    /// </summary>
    public void SendMessage(string methodName)
    {
        foreach (var c in comps.ToArray())
        {
            if (c is MonoBehaviour) Host.Send(c, methodName);
        }
    }
}
