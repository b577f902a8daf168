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

    // Leaves the scene at the end of the frame.
    public static void Destroy(GameObject g) => Engine.doomed.Add(g);
    public static T FindObjectOfType<T>() => Engine.Live<T>().FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var g = Instantiate(original, null);
        g.transform.position = position;
        g.transform.rotation = rotation;
        return g;
    }

    // Clones the object, its children and its components' fields; keeps its local position.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var g = new GameObject(original.name) { tag = original.tag };
        g.SetActive(original.activeSelf);
        g.transform.parent = parent;
        g.transform.local = original.transform.local;
        g.transform.rotation = original.transform.rotation;
        foreach (var c in original.components.Where(c => !(c is Transform)))
            g.Add((Component)((Object)c).MemberwiseClone());
        foreach (var child in original.transform.children) Instantiate(child.gameObject, g.transform);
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
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        if (c is MonoBehaviour b) Engine.Send(b, "Awake");
        return c;
    }

    public T AddComponent<T>() where T : Component, new() => Add(new T());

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
    internal bool started;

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

    // A child keeps its offset from its parent.
    public Vector3 position
    {
        // A child's position is its parent's position plus its offset, whereas Unity also turns
        // and scales the offset by the parent's rotation and scale.
        get { return _parent == null ? local : _parent.position + local; }
        set { local = _parent == null ? value : value - _parent.position; }
    }

    public Quaternion rotation { get; set; } = Quaternion.identity;
    public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);
}
