// The scenes and prefabs, as Unity's files hold them; art is blank.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

/// <summary>
/// Builds every scene in code: Register sets build index 0 to Menu and 1 to 3 to Level1 to Level3,
/// and SceneManager runs the matching builder after clearing the old scene's objects.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.buildSettings = new[] { Scene("Menu", () => Make("Menu", 0, 0).AddComponent<MenuManager>()), Scene("Level1", () => Level(1)), Scene("Level2", () => Level(2)), Scene("Level3", () => Level(3)) };
    }

    /// <summary>
    /// Wraps each builder so that a load first prints "scene &lt;name&gt;", which is how the host's
    /// output shows scene changes.
    /// </summary>
    static (string, Action) Scene(string name, Action build) => (name, () => { Console.WriteLine("scene " + name); build(); });

    // Presses the UI button bound to the public method of a behaviour in the scene.
    public static void Click(string method)
    {
        // Takes the first active behaviour, in object order, whose type has a public method of
        // that name, and calls it with no arguments. A method on an inactive object, or a private
        // one, is reported as no button.
        var b = Engine.Live<MonoBehaviour>().Find(b => b.GetType().GetMethod(method) != null);
        if (b == null) Console.WriteLine("no button " + method);
        else b.GetType().GetMethod(method).Invoke(b, null);
    }

    static GameObject Make(string name, float x, float y, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static GameObject Body(string name, float x, float y, float radius, float mass = 1)
    {
        var g = Make(name, x, y);
        g.AddComponent<Rigidbody>().mass = mass;
        g.AddComponent<Collider>().radius = radius;
        return g;
    }

    static void Level(int n)
    {
        var camera = Make("Main Camera", 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var level = Make("LevelManager", 0, 0);
        level.AddComponent<LevelManager>().Set("winText", Make("WinText", 0, 2).AddComponent<Text>().gameObject).Set("lostText", Make("LostText", 0, -2).AddComponent<Text>().gameObject);
        level.AddComponent<GameManager>();
        // Body adds the meteorite to the scene and Prefab then takes it out, so it serves only as
        // the template handed to the spawner, and tag searches never count it.
        var meteoride = Engine.Prefab(Body("Meteoride", 0, 0, 0.3f));
        meteoride.tag = "Meteoride";
        meteoride.AddComponent<Movement>();
        meteoride.AddComponent<MeteorideControler>();
        var sight = Make("Sight", 0, 0);
        sight.AddComponent<RotateObject>();
        Make("Spawner", 0, 0).AddComponent<MeteorideSpawmerManager>().Set("meteoride", meteoride).Set("sight", sight);
        var death = Make("Death", 0, 0);
        // The two debris pieces sit 0.5 to either side of Death's origin, and the Prefab call on
        // Death below removes them along with it.
        Body("Debris", -0.5f, 0, 0.2f).transform.parent = death.transform;
        Body("Debris", 0.5f, 0, 0.2f).transform.parent = death.transform;
        var explosion = Engine.Prefab(Make("Explosion", 0, 0));
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<ParticleSystemMultiplier>();
        explosion.AddComponent<ExplosionPhysicsForce>();
        var earth = Body("Earth", 6, 3, 1);
        earth.tag = "Earth";
        earth.AddComponent<EarthControler>().Set("deat", Engine.Prefab(death)).Set("explosion", explosion);
        Body("Moon", -4, -n, 1, 1000).AddComponent<Gravity>();
        var tt = Make("TT", -6, 4);
        tt.SetActive(false);
        Make("LowerRocket", -6, 4).AddComponent<LowerRocket>().Set("TT", tt);
        // Only level 3 and above gets the Sniper with its rocket template; n also sets the Moon's
        // height, from -1 to -3.
        if (n < 3) return;
        var rocket = Engine.Prefab(Make("Rocket", 0, -1.5f));
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<Movement>();
        Make("Sniper", 0, 0).AddComponent<Sniper>().Set("rocket", rocket);
    }
}
