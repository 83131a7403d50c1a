// Stand-in for the Unity engine: UnityEngine.Object (name, null when destroyed, Instantiate, Destroy, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    // Copies a GameObject's hierarchy (or a component's object, returning the copied component); the copy is live.
    public static Object Instantiate(Object original)
    {
        // Only a GameObject or a component can be copied here; any other Object, such as a
        // Material, fails this cast, whereas Unity's Instantiate clones it.
        GameObject src = original as GameObject ?? ((Component)original).gameObject;
        var map = new Dictionary<Object, Object>();
        GameObject copy;
        Host.hold++;
        try
        {
            copy = Clone(src, null, map);
            foreach (var p in map)
            {
                if (p.Key is Component && !(p.Key is Transform))
                {
                    CopyFields(p.Key, p.Value, typeof(Component), map);
                }
            }
        }
        finally { Host.hold--; }
        copy.name = src.name + "(Clone)";
        Host.Sync(copy);
        return map[original];
    }

    static GameObject Clone(GameObject s, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(s.name) { layer = s.layer, tag = s.tag, self = s.self };
        Transform a = s.transform, b = g.transform;
        b.localPosition = a.localPosition;
        b.localEulerAngles = a.localEulerAngles;
        b.localScale = a.localScale;
        b.parentT = parent;
        parent?.children.Add(b);
        map[s] = g;
        map[a] = b;
        foreach (var c in s.comps)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType());
            g.Attach(n);
            map[c] = n;
        }
        foreach (var t in a.children) Clone(t.gameObject, b, map);
        return g;
    }

    // Serialized fields: public or [SerializeField], not readonly, declared on the classes below stop.
    static void CopyFields(object s, object d, Type stop, Dictionary<Object, Object> map)
    {
        for (Type t = s.GetType(); t != stop && t != null; t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    f.SetValue(d, CopyValue(f.GetValue(s), map));
                }
            }
        }
    }

    static object CopyValue(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
        if (v is Array a)
        {
            var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
            return r;
        }
        Type t = v?.GetType();
        // A dictionary, a delegate or an instance of a class without [Serializable] reaches the
        // copy by reference, while Unity does not copy such fields and leaves them as the new
        // component initializes them.
        if (t == null || !t.IsClass || v is Delegate || t.Assembly == typeof(object).Assembly && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            return v;
        }
        if (v is IList l)
        {
            var r = (IList)Activator.CreateInstance(t);
            foreach (var e in l) r.Add(CopyValue(e, map));
            return r;
        }
        if (!t.IsDefined(typeof(SerializableAttribute), false)) return v;
        var n = Activator.CreateInstance(t, true);
        CopyFields(v, n, null, map);
        return n;
    }

    // Takes effect at the end of the current frame (or of the next one when called between frames).
    public static void Destroy(Object o)
    {
        if (o is not null && !Host.doomed.Contains(o)) Host.doomed.Add(o);
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        foreach (var o in Host.all)
        {
            if (o is T t && o is Component c && c.gameObject.activeInHierarchy) return t;
        }
        return null;
    }
}
