// Stand-in for the Unity engine (not Unity): the player's loop, the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public const float step = 0.02f;
    // The objects of the current scene, children included.
    public static List<GameObject> objects = new();
    internal static List<Object> doomed = new();
    internal static bool inFrame;
    static long frame;
    static double time => frame * (double)step;
    static List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    // The components of type T on the scene's active objects.
    public static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

    // Makes a prefab: the objects that make creates stay outside every scene.
    public static GameObject Prefab(Func<GameObject> make)
    {
        var scene = objects;
        objects = new();
        var g = make();
        objects = scene;
        return g;
    }

    // Sets a [SerializeField] field, as a scene or prefab file does.
    public static T Set<T>(this T c, string field, object value) where T : Component
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(c, value);
        return c;
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
    }

    public static void Frame()
    {
        inFrame = true;
        frame++;
        foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        Each("FixedUpdate");
        foreach (var r in Live<Rigidbody>()) r.transform.position += r.velocity * step;
        var c = Live<Collider>();
        for (int i = 0; i < c.Count; i++)
            for (int j = i + 1; j < c.Count; j++)
            {
                var a = c[i];
                var b = c[j];
                if (a.attachedRigidbody == null && b.attachedRigidbody == null || (a.transform.position - b.transform.position).magnitude > a.radius + b.radius)
                    touching.Remove((a, b));
                else if (touching.Add((a, b)))
                {
                    Each("OnCollisionEnter", a.gameObject, new Collision(b.gameObject));
                    Each("OnCollisionEnter", b.gameObject, new Collision(a.gameObject));
                }
            }
        Each("Update");
        foreach (var r in routines.Where(r => time >= r.at).ToList())
        {
            routines.Remove(r);
            Resume(r.owner, r.routine);
        }
        Each("LateUpdate");
        foreach (var o in doomed.ToList())
        {
            if (o is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                Remove(g.Tree().ToList());
            }
            o.destroyed = true;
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
        Remove(objects.ToList());
        routines.Clear();
        touching.Clear();
        SceneManager.active = SceneManager.next;
        SceneManager.next = -1;
        SceneManager.buildSettings[SceneManager.active].build();
    }

    static void Remove(List<GameObject> gone)
    {
        foreach (var g in gone)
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

    // Calls a message by reflection, public or private; an exception is written out and the frame goes on.
    internal static void Send(MonoBehaviour b, string message, params object[] args)
    {
        var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (m == null) return;
        try
        {
            if (m.Invoke(b, args.Take(m.GetParameters().Length).ToArray()) is IEnumerator routine) Resume(b, routine);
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
