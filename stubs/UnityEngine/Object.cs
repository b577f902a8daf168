// Stand-in for the Unity engine (not Unity): objects, components and the scene hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);
    public override string ToString() => name;

    // Removed from the scene at the end of the frame.
    public static void Destroy(Object o) => Engine.doomed.Add(o);
    public static T FindObjectOfType<T>() => Engine.Live<T>().FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var g = Clone(original, null);
        g.transform.position = position;
        g.transform.rotation = rotation;
        g.Awake();
        return g;
    }

    // Keeps the original's local pose under the new parent.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var g = Clone(original, parent);
        g.Awake();
        return g;
    }

    static GameObject Clone(GameObject o, Transform parent)
    {
        var g = new GameObject(o.name) { tag = o.tag };
        g.SetActive(o.activeSelf);
        g.transform.parent = parent;
        g.transform.local = o.transform.local;
        g.transform.rotation = o.transform.rotation;
        foreach (var c in o.components.Where(c => !(c is Transform)))
        {
            var k = (Component)((Object)c).MemberwiseClone();
            if (k is MonoBehaviour b) b.awoken = b.started = false;
            g.Add(k);
        }
        foreach (var child in o.transform.children) Clone(child.gameObject, g.transform);
        return g;
    }
}

public sealed class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform { get; }
    internal List<Component> components = new();
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = Add(new Transform());
        Engine.objects.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = Add(new T());
        Awake();
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        active = value;
        Awake();
    }

    internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

    // Awake for every behaviour of an active object in the scene that has not had it yet.
    internal void Awake()
    {
        if (!Engine.objects.Contains(this)) return;
        foreach (var b in Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
        {
            if (b.awoken) continue;
            b.awoken = true;
            Engine.Send(b, "Awake");
        }
    }

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    // Runs up to the first yield now, the rest in later frames.
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class Transform : Component
{
    internal Vector3 local;
    internal List<Transform> children = new();
    Transform _parent;

    public Transform parent
    {
        get { return _parent; }
        set
        {
            _parent?.children.Remove(this);
            _parent = value;
            _parent?.children.Add(this);
        }
    }

    // A child's position follows its parent's position and rotation.
    public Vector3 position
    {
        get { return _parent == null ? local : _parent.position + _parent.rotation * local; }
        set { local = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
    }

    public Quaternion rotation { get; set; } = Quaternion.identity;

    public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);
}
