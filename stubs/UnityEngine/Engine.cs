// Stand-in for the Unity engine (not Unity): the player's loop, run by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    const float step = 0.02f;
    // The current scene's objects, children included.
    public static List<GameObject> objects = new();
    internal static List<GameObject> doomed = new();
    internal static bool inFrame;
    static double time;
    static List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    // The components of type T on the scene's active objects.
    public static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

    // Takes a finished object and its children out of the scene, as a prefab.
    public static GameObject Prefab(GameObject g)
    {
        objects.RemoveAll(g.Tree().Contains);
        return g;
    }

    // Sets a [SerializeField] field, as a scene or prefab file does.
    public static T Set<T>(this T c, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
        return c;
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
    }

    public static void Frame()
    {
        inFrame = true;
        time += step;
        foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        Each("FixedUpdate");
        // Bodies move only by their own velocity here, whereas Unity's Rigidbody also falls under
        // gravity by default and pushes touching bodies apart.
        foreach (var r in Live<Rigidbody>()) r.transform.position += r.velocity * step;
        var c = Live<Collider>();
        for (int i = 0; i < c.Count; i++)
            for (int j = i + 1; j < c.Count; j++)
            {
                GameObject a = c[i].gameObject, b = c[j].gameObject;
                // Colliders are spheres tested by centre distance, and a pair gets
                // OnCollisionEnter only when it starts touching. Unity also sends OnCollisionStay
                // and OnCollisionExit, which never come here.
                if (a == b || c[i].attachedRigidbody == null && c[j].attachedRigidbody == null || (a.transform.position - b.transform.position).magnitude > c[i].radius + c[j].radius)
                    touching.Remove((c[i], c[j]));
                else if (touching.Add((c[i], c[j])))
                {
                    Each("OnCollisionEnter", a, new Collision(b));
                    Each("OnCollisionEnter", b, new Collision(a));
                }
            }
        Each("Update");
        foreach (var r in routines.Where(r => time >= r.at).ToList())
        {
            routines.Remove(r);
            Resume(r.owner, r.routine);
        }
        Each("LateUpdate");
        foreach (var g in doomed)
        {
            g.transform.parent?.children.Remove(g.transform);
            Remove(g.Tree());
        }
        doomed.Clear();
        routines.RemoveAll(r => r.owner == null);
        Input.down.Clear();
        inFrame = false;
        if (SceneManager.next >= 0) Load();
    }

    // Destroys the scene and has the host's builder make the next one.
    internal static void Load()
    {
        Remove(objects);
        routines.Clear();
        touching.Clear();
        SceneManager.active = SceneManager.next;
        SceneManager.next = -1;
        SceneManager.buildSettings[SceneManager.active].build();
    }

    static void Remove(IEnumerable<GameObject> gone)
    {
        foreach (var g in gone.ToList())
        {
            objects.Remove(g);
            g.destroyed = true;
            g.components.ForEach(k => k.destroyed = true);
        }
    }

    static void Each(string message, GameObject on = null, params object[] args)
    {
        foreach (var b in on == null ? Live<MonoBehaviour>() : on.components.OfType<MonoBehaviour>().ToList())
            if (b.started && b.gameObject.activeInHierarchy) Send(b, message, args);
    }

    // Calls a message by reflection; an exception is written out and the frame goes on.
    internal static void Send(MonoBehaviour b, string message, params object[] args)
    {
        var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        try
        {
            if (m?.Invoke(b, args) is IEnumerator routine) Resume(b, routine);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        try
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds - step / 2 : step / 2)));
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }
}
