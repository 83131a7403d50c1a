// Stand-in for the Unity engine: Component, Transform, Behaviour, MonoBehaviour, Renderer, Camera.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public Renderer renderer => gameObject.renderer;
    public Camera camera => gameObject.camera;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    // Stand-in hook: runs after AddComponent attached the component (not for Instantiate copies).
    internal virtual void Attached() { }
}

public class Transform : Component
{
    internal Transform parentT;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

    internal Transform() { }

    // Re-parenting keeps localPosition; activation changes send their messages.
    public Transform parent
    {
        get => parentT;
        // Unity instead keeps the world position when parent is set, adjusting localPosition.
        set
        {
            parentT?.children.Remove(this);
            parentT = value;
            value?.children.Add(this);
            Host.Sync(gameObject);
        }
    }

    /// <summary>
    /// Only the parents' positions add up here, unlike Unity, where the parents' rotation and scale
    /// also shape the world position.
    /// </summary>
    public Vector3 position
    {
        get => parentT == null ? localPosition : parentT.position + localPosition;
        set => localPosition = parentT == null ? value : value - parentT.position;
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public Transform FindChild(string name) => children.Find(c => c.name == name);

    public Transform Find(string name)
    {
        Transform t = this;
        foreach (var p in name.Split('/')) t = t?.FindChild(p);
        return t;
    }

    public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);
    public void Rotate(Vector3 eulerAngles) => localEulerAngles += eulerAngles;
    public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
}

public class Behaviour : Component
{
    [SerializeField] bool enabled_ = true;
    internal bool awoken, on, started;
    internal List<Routine> routines = new List<Routine>();

    public bool enabled
    {
        get => enabled_;
        set { enabled_ = value; Sync(); }
    }

    // Awake once when first active in hierarchy; OnEnable/OnDisable when active-and-enabled changes.
    internal void Sync()
    {
        if (Host.hold > 0 || destroyed) return;
        if (!awoken && gameObject.activeInHierarchy)
        {
            awoken = true;
            Host.Send(this, "Awake");
        }
        bool want = enabled_ && gameObject.activeInHierarchy;
        if (want && !on)
        {
            on = true;
            Host.Send(this, "OnEnable");
        }
        else if (!want && on) Off();
    }

    internal void Off()
    {
        on = false;
        routines.Clear();
        Host.Send(this, "OnDisable");
    }
}

internal class Routine
{
    public IEnumerator e;
    public int frame;
}

public class MonoBehaviour : Behaviour
{
    // Runs to the first yield at once; each yield resumes in the next frame.
    public void StartCoroutine(IEnumerator routine)
    {
        // On an inactive object this stub returns silently, and a yielded WaitForSeconds or other
        // instruction is ignored; Unity logs an error for the first and waits as the instruction
        // says.
        if (!gameObject.activeInHierarchy) return;
        var r = new Routine { e = routine, frame = Host.frame };
        routines.Add(r);
        if (!routine.MoveNext()) routines.Remove(r);
    }
}

public class Renderer : Component
{
    public bool enabled = true;
    public Bounds bounds;
    public Material material;
}

public class Camera : Behaviour
{
    public float orthographicSize = 160;
    public float aspect => (float)Screen.width / Screen.height;

    public static Camera main
    {
        get
        {
            foreach (var o in Host.all)
            {
                if (o is GameObject g && g.tag == "MainCamera" && g.activeInHierarchy && g.camera) return g.camera;
            }
            return null;
        }
    }
}
