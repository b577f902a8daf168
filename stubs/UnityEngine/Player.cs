// Stand-in for the Unity engine (not Unity): camera, input, log and effects.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// Perspective, looking along +z, 60 degrees high on an 800 x 600 screen.
public class Camera : MonoBehaviour
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        float k = p.z * MathF.Tan(MathF.PI / 6) / 300;
        return transform.position + new Vector3((p.x - 400) * k, (p.y - 300) * k, p.z);
    }
}

public static class Input
{
    // Set by the host.
    public static Vector3 mousePosition { get; set; }
    internal static HashSet<string> down = new();

    // The host presses a button: it is down during the next frame.
    public static void Press(string button) => down.Add(button);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

// Nothing is drawn: the system keeps its settings and whether it plays.
public class ParticleSystem : Component
{
    float size = 1, speed = 1, lifetime = 1;
    public bool isPlaying { get; private set; }
    public MainModule main => new MainModule { s = this };
    public void Clear() { }
    public void Play() => isPlaying = true;

    public struct MainModule
    {
        internal ParticleSystem s;
        public float startSizeMultiplier { get => s.size; set => s.size = value; }
        public float startSpeedMultiplier { get => s.speed; set => s.speed = value; }
        public float startLifetimeMultiplier { get => s.lifetime; set => s.lifetime = value; }
    }
}
