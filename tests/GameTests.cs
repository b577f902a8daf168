using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using Xunit;

// The engine's state is static: in one class the tests run one at a time.
public class GameTests
{
    /// <summary>
    /// Register rebuilds buildSettings, and because this runs between frames LoadScene swaps the
    /// scene at once, so the new objects exist when Load returns.
    /// </summary>
    static void Load(int index)
    {
        Scenes.Register();
        SceneManager.LoadScene(index);
    }

    /// <summary>
    /// Searches every scene object, including inactive ones and children. It returns null once an
    /// object is destroyed, since the end of that frame takes it out of Engine.objects.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);
    static string Scene() => SceneManager.GetActiveScene().name;
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.1f);

    // Fire1 with the mouse on this point of the play plane.
    static GameObject Fire(float x, float y)
    {
        // k is about 51.96 pixels per unit, the inverse of the stub camera's scale at depth 10,
        // where the camera at z = -10 meets z = 0. For example, Fire(3, 4) puts the mouse at about
        // (555.9, 507.8).
        float k = 300 / (10 * MathF.Tan(MathF.PI / 6));
        Input.mousePosition = new Vector3(400 + x * k, 300 + y * k, 0);
        Input.Press("Fire1");
        Engine.Frame();
        return Find("Meteoride");
    }

    /// <summary>
    /// The tag equals the name, so a body named Meteoride counts as one in tag searches; it has no
    /// collider unless the test adds one.
    /// </summary>
    static GameObject Body(string name, float x, float y)
    {
        var g = new GameObject(name) { tag = name };
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<Rigidbody>();
        return g;
    }

    [Fact]
    public void MenuButtonsLoadTheLevelsAndEndQuits()
    {
        foreach (var (button, level) in new[] { ("LoadFisrtMap", "Level1"), ("LoadSecodMap", "Level2"), ("LoadTreeMap", "Level3") })
        {
            Load(0);
            Scenes.Click(button);
            Assert.Equal(level, Scene());
        }
        var quit = false;
        Application.quitting += () => quit = true;
        Load(0);
        Scenes.Click("End");
        Assert.True(quit);
    }

    [Fact]
    public void SightFollowsTheMouseThreeUnitsAlongTheAim()
    {
        Load(1);
        Fire(3, 4);
        // (3, 4) is 5 units from the origin, so 3 units along it is (1.8, 2.4).
        Near(new Vector3(1.8f, 2.4f, 0), Find("Sight").transform.position);
    }

    [Fact]
    public void FireLaunchesOnTheAimFromWhereverTheSpawnerStandsAtMostMaxMeteoriteTimes()
    {
        Load(1);
        Find("Spawner").transform.position = new Vector3(1, 1, 0);
        var m = Fire(1, 4);
        // From the spawner at (1, 1), the aim at (1, 4) points straight up: the meteorite starts 2
        // units along it and the sight 3 units along it.
        Near(new Vector3(1, 3, 0), m.transform.position);
        Near(new Vector3(1, 4, 0), Find("Sight").transform.position);
        Engine.Frame();
        Near(new Vector3(0, 12, 0), m.GetComponent<Rigidbody>().velocity);
        for (int i = 0; i < 3; i++)
        {
            Engine.Run(0.5f);
            Fire(3, 4);
        }
        // The prefab is out of Engine.objects, so only launched meteorites that are still alive
        // are counted.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Meteoride").Length);
    }

    [Fact]
    public void MovementScalesPushesBySpeedAndGravityPullsNearerMeteoritesHarder()
    {
        Load(1);
        // Level 1's Moon is at (-4, -1), so near is 2 units from it and far is 4.
        var near = Body("Meteoride", -4, 1).AddComponent<Movement>();
        var far = Body("Meteoride", -4, 3).AddComponent<Movement>();
        near.addVel(new Vector3(1, 0, 0));
        Engine.Frame();
        Near(new Vector3(4, 0, 0), near.GetComponent<Rigidbody>().velocity);
        // x has moved by 4 × 0.02 = 0.08 in the single step.
        Near(new Vector3(-3.92f, 1, 0), near.transform.position);
        Engine.Frame();
        Assert.True(near.Movemente.y < far.Movemente.y && far.Movemente.y < 0);
    }

    [Fact]
    public void AnyCollisionDestroysTheMeteoriteAndCountsIt()
    {
        Load(1);
        // Aiming at the Moon's centre makes the meteorite hit it within the second.
        Fire(-4, -1);
        Engine.Run(1);
        Assert.Null(Find("Meteoride"));
        Assert.Equal(2, LevelManager.Instance.CountMeteorite);
    }

    [Fact]
    public void TheLastMeteoriteHittingTheEarthWinsAndReplacesItWithDebrisAndExplosion()
    {
        Load(1);
        // With one meteorite left, hitting the Earth at (6, 3) is the last shot.
        LevelManager.Instance.CountMeteorite = 1;
        Fire(6, 3);
        Engine.Run(0.5f);
        Assert.True(LevelManager.Instance.win);
        Assert.Null(GameObject.FindGameObjectWithTag("Earth"));
        Near(new Vector3(6, 3, 0), Find("Death").transform.position);
        Near(new Vector3(6, 3, 0), Find("Explosion").transform.position);
        Assert.Equal(("Well Done!", ""), (Text("WinText"), Text("LostText")));
    }

    [Fact]
    public void AWinGoesToTheMenuAndALossReloadsTheLevel()
    {
        Load(1);
        // This frame runs every behaviour's Start before win is set; 2.1 seconds is 105 frames.
        Engine.Frame();
        LevelManager.Instance.win = true;
        Engine.Run(2.1f);
        Assert.Equal("Menu", Scene());
        Load(2);
        LevelManager.Instance.CountMeteorite = 0;
        Engine.Frame();
        Assert.Equal(("", "You Lose!"), (Text("WinText"), Text("LostText")));
        Engine.Run(2.1f);
        Assert.Equal(("Level2", 3), (Scene(), LevelManager.Instance.CountMeteorite));
    }

    [Fact]
    public void LevelButtonsRepeatGoBackAndLog()
    {
        Load(2);
        var level = LevelManager.Instance;
        Scenes.Click("Repead");
        Assert.Equal("Level2", Scene());
        // A different LevelManager shows that Repead reloaded the scene rather than keeping it.
        Assert.NotSame(level, LevelManager.Instance);
        var output = new StringWriter();
        Console.SetOut(output);
        Scenes.Click("Blee");
        Assert.Contains("asdasd", output.ToString());
        Scenes.Click("BackToMenu");
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void LowerRocketShowsTTOnceCountDropsBelowItsCount()
    {
        Load(1);
        Engine.Frame();
        Assert.False(Find("TT").activeSelf);
        LevelManager.Instance.CountMeteorite = 2;
        Engine.Frame();
        // Find still reaches TT while it is inactive, because it searches every scene object.
        Assert.True(Find("TT").activeSelf);
    }

    [Fact]
    public void SniperFiresARocketUnderTheEarthPushedTowardTheMouse()
    {
        Load(3);
        Fire(0, 0);
        var rocket = Find("Rocket");
        Assert.Same(GameObject.FindGameObjectWithTag("Earth").transform, rocket.transform.parent);
        Engine.Frame();
        Near(new Vector3(0, 0, -12), rocket.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ExplosionPushesEachBodyInItsRadiusOnceAndScalesItsParticles()
    {
        Load(0);
        var inside = Body("Inside", 0, 10);
        inside.AddComponent<Collider>();
        // With two colliders on one body, a push per collider would double its velocity, so (0, 4,
        // 0) shows a single push; Outside, 21 units away, stays still.
        inside.AddComponent<Collider>();
        Body("Outside", 0, -21).AddComponent<Collider>();
        var explosion = new GameObject("Explosion");
        var particles = explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
        explosion.AddComponent<ExplosionPhysicsForce>();
        Engine.Run(0.1f);
        Near(new Vector3(0, 4, 0), inside.GetComponent<Rigidbody>().velocity);
        Near(new Vector3(), Find("Outside").GetComponent<Rigidbody>().velocity);
        Assert.Equal((2f, 2f, 1.5f, true), (particles.main.startSizeMultiplier, particles.main.startSpeedMultiplier, particles.main.startLifetimeMultiplier, particles.isPlaying));
    }

    [Fact]
    public void SightEarthAndMoonSpinEveryFrame()
    {
        Load(1);
        Engine.Frame();
        foreach (var name in new[] { "Sight", "Earth", "Moon" })
            Assert.NotEqual(Quaternion.identity, Find(name).transform.rotation);
    }

    [Fact]
    public void ASecondLevelManagerDestroysItselfWithAWarning()
    {
        Load(1);
        var first = LevelManager.Instance;
        Assert.Same(Find("LevelManager").GetComponent<LevelManager>(), first);
        var output = new StringWriter();
        Console.SetOut(output);
        var second = new GameObject("Second");
        second.AddComponent<LevelManager>();
        Engine.Frame();
        // The implicit bool conversion is false once the object has been destroyed.
        Assert.False(second);
        Assert.Contains("more then one singleton", output.ToString());
        Assert.Same(first, LevelManager.Instance);
    }
}
