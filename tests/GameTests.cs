/*
 * xUnit tests that play the game frame by frame through Engine.Frame, holding the given key names
 * down for each frame. Load registers the scenes, opens one, places the mouse and lets 30 frames
 * settle. Objects are then found by tag, or by exact name among the active Engine.Objects.
 * FireUntil makes player one shoot at player two until a condition holds. Durations are written as
 * seconds times 60 frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test per feature of the game, each on the scenes as the player builds them.
public class GameTests
{
    /// <summary>
    /// Every frame gets the same keys, so a call holds them throughout; zero frames advances
    /// nothing.
    /// </summary>
    static void Run(int frames, params string[] keys)
    {
        for (var i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    /// <summary>
    /// Only active objects count, and names must match exactly, so spawned copies are looked up
    /// with their "(Clone)" suffix.
    /// </summary>
    static GameObject[] All(string name) => Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();
    static GameObject Tagged(string tag) => GameObject.FindWithTag(tag);
    /// <summary>
    /// Single throws unless exactly one active object has the name.
    /// </summary>
    static Vector3 At(string name) => All(name).Single().transform.position;
    static Rigidbody2D Body(string tag) => Tagged(tag).GetComponent<Rigidbody2D>();
    static string Score(string tag) => Tagged(tag).GetComponent<Text>().text;

    /// <summary>
    /// The mouse is set before the 30 settle frames, so turrets that follow it are already aimed
    /// when the test starts.
    /// </summary>
    static void Load(string scene, float mouseX = 700, float mouseY = 300)
    {
        Scenes.Register();
        Engine.Load(scene);
        Input.mousePosition = new Vector3(mouseX, mouseY, 0);
        Run(30);
    }

    // P1 aims at P2's hull and fires whenever reloaded, until done; both hold their stop keys, as
    // hits would otherwise push them out of range in a world without friction.
    static void FireUntil(Func<bool> done)
    {
        // The condition is checked before each frame, so an already true condition fires nothing.
        for (var frame = 0; !done(); frame++)
        {
            // The aim point is read again every frame because the hull moves and is replaced on
            // respawn; with no P2 hull it falls back to (5,0,0).
            var target = Tagged("P2Buttom")?.transform.position ?? new Vector3(5, 0, 0);
            // World units map to 60 pixels around screen (400,300); for example a target at x=5,
            // y=0 gives (700,300), the same as Load's default mouse.
            Input.mousePosition = new Vector3(400 + target.x * 60, 300 + target.y * 60, 0);
            // 60*300 = 18000 frames is the most a single wait may take.
            Assert.True(frame < 60 * 300, "timed out");
            // Space is held on even frames only, with an empty key name on odd frames.
            Engine.Frame("x", "m", frame % 2 == 0 ? "space" : "");
        }
    }

    [Fact]
    public void BannerSlidesThenStopsAndCameraTrailsIt()
    {
        Load("Menu");
        // After the 30 settle frames the banner is at -3 + 30*0.02 = -2.4.
        Assert.Equal(-3 + 30 * 0.02f, At("Banner").y, 0.001f);
        Assert.Equal(-0.5f, At("Camera").y, 0.001f);
        Assert.Equal(-10, At("Camera").z);
        Run(150);
        var stopped = At("Banner").y;
        Run(120);
        // The banner stops above -1, and the camera then sits at the same height.
        Assert.True(stopped > -1);
        Assert.Equal(stopped, At("Banner").y);
        Assert.Equal(stopped, At("Camera").y, 0.001f);
    }

    [Fact]
    public void PlayOpensMainScene()
    {
        Load("Menu");
        // SendMessage calls the handler directly, and the scene change shows after one frame.
        All("Play").Single().SendMessage("OnMouseDown");
        Run(1);
        Assert.Equal("MainScene", Engine.Scene);
    }

    [Fact]
    public void RoundStartSpawnsOneModelPerPlayerAndPauseFindsThem()
    {
        Load("MainScene");
        var pause = Tagged("MainCamera").GetComponent<Pause>();
        // Pause's four fields must be the same objects the tags find, in this order.
        Assert.Equal(new[] { pause.p1Buttom, pause.p1Tover, pause.p2Buttom, pause.p2Tover }, new[] { "P1Buttom", "P1Tower", "P2Buttom", "P2Tower" }.Select(Tagged));
        Assert.Contains(pause.p1Tover.name, new[] { "P1MouseTurret(Clone)", "P1IS7Turret(Clone)" });
        // Swapping "Hull" for "Turret" in the hull's name must give the turret's name, so each
        // player's hull and turret come from the same model.
        Assert.Equal(pause.p1Tover.name, pause.p1Buttom.name.Replace("Hull", "Turret"));
        Assert.Equal(pause.p2Tover.name, pause.p2Buttom.name.Replace("Hull", "Turret"));
    }

    [Fact]
    public void DriveStopAndTurn()
    {
        Load("MainScene");
        var hull = Tagged("P1Buttom").transform;
        Run(60, "w");
        Assert.True(Body("P1Buttom").velocity.x > 0);
        Assert.Equal(0, Body("P1Buttom").velocity.y, 0.001f);
        Run(1, "x");
        // A single frame of the stop key zeroes the velocity exactly.
        Assert.Equal(0, Body("P1Buttom").velocity.magnitude);
        Run(10, "a");
        // The thresholds on either side of 270 show that "a" raises the angle and "d" lowers it
        // past its start.
        Assert.True(hull.rotation.eulerAngles.z > 275);
        Run(20, "d");
        Assert.True(hull.rotation.eulerAngles.z < 265);
    }

    [Fact]
    public void TurretSitsOnHullTurnsByKeysOrFollowsMouse()
    {
        Load("MainScene", 400, 600);
        // The mouse at (400,600) is world (0,5); from P1 at (-5,0) that direction points at 45
        // degrees.
        Assert.Equal(45, Tagged("P1Tower").transform.rotation.eulerAngles.z, 1f);
        var turret = Tagged("P2Tower").transform;
        Run(30, "k");
        Assert.Equal(130, turret.rotation.eulerAngles.z, 0.1f);
        Run(60, "l");
        // Sixty frames of "l" turn the turret back 80 degrees from 130.
        Assert.Equal(50, turret.rotation.eulerAngles.z, 0.1f);
        Run(60, "up");
        Run(1, "m");
        Assert.True(turret.position.x < 5);
        // After driving and stopping, the turret still shares the hull's exact position.
        Assert.Equal(Tagged("P2Buttom").transform.position, turret.position);
    }

    [Fact]
    public void FireThenReload()
    {
        Load("MainScene");
        var turret = Tagged("P1Tower").GetComponent<Tover>();
        var panel = turret.ReloadPanel.GetComponent<SpriteRenderer>();
        Run(1, "space");
        // The bullet spawns at FirePoint, and the panel turns black while reloading.
        Assert.Equal(turret.FirePoint.position, At("Bullet(Clone)"));
        Assert.Equal(Color.black, panel.color);
        Run(1);
        // A second press during the reload fires nothing.
        Run(1, "space");
        Assert.Single(All("Bullet(Clone)"));
        Run(5 * 60);
        Assert.True(turret.isReloaded);
        Assert.Equal(Color.white, panel.color);
    }

    [Fact]
    public void BulletFliesAlongItsUpThenLeavesAHole()
    {
        // The mouse at (100,600) is world (-5,5), straight above P1 at (-5,0), so the shot flies
        // along +y at 10.
        Load("MainScene", 100, 600);
        Run(1, "space");
        var bullet = All("Bullet(Clone)").Single().transform;
        Run(2);
        Assert.Equal(10, Body("Bullet").velocity.y, 0.01f);
        // The bullet lasts 300 frames and leaves a hole where it last stood.
        Run(5 * 60 - 2);
        var last = bullet.position;
        Run(1);
        Assert.Empty(All("Bullet(Clone)"));
        Assert.Equal(last, At("Hole(Clone)"));
    }

    [Fact]
    public void BulletHitsCostArmourThenLives()
    {
        Load("MainScene");
        var hull = Tagged("P2Buttom").GetComponent<Movement>();
        var armor = hull.armor;
        FireUntil(() => hull.armor < armor);
        // At least one bullet moves along +x faster than the 10 a fresh shot has.
        Assert.Contains(All("Bullet(Clone)"), b => b.GetComponent<Rigidbody2D>().velocity.x > 10);
        // The first loss of armour also takes health to 2, and emptying the armour takes it to 1.
        Assert.Equal(2, hull.health);
        FireUntil(() => hull.armor == 0);
        Assert.Equal(1, hull.health);
    }

    [Fact]
    public void FragScoresLeavesAnExplosionAndRespawnsBoth()
    {
        Load("MainScene");
        var p1 = Tagged("P1Buttom");
        FireUntil(() => Score("Score1P") == "1");
        Assert.Single(All("Explosion(Clone)"));
        Run(1, "escape");
        Assert.Empty(All("Panel"));
        // A new P1 hull object shows both players respawned, with P2 back at 2 health.
        Assert.NotSame(p1, Tagged("P1Buttom"));
        Assert.Equal(2, Tagged("P2Buttom").GetComponent<Movement>().health);
        Assert.Equal("0", Score("Score2P"));
        Run(2 * 60);
        // The explosion is gone within 120 frames.
        Assert.Empty(All("Explosion(Clone)"));
    }

    [Fact]
    public void ScoresAddUpAndTheFragAfterFiveReloadsMainScene()
    {
        Load("MainScene");
        for (var score = 1; score <= 5; score++)
        {
            FireUntil(() => Score("Score1P") != (score - 1).ToString());
            Assert.Equal(score.ToString(), Score("Score1P"));
        }
        var camera = Tagged("MainCamera");
        // The sixth frag reloads the scene, which shows as a new MainCamera object, and both
        // scores restart at "0".
        FireUntil(() => Tagged("MainCamera") != camera);
        Assert.Equal(("0", "0"), (Score("Score1P"), Score("Score2P")));
    }

    [Fact]
    public void EscapeShowsThePanelAndAppliesKeys()
    {
        Load("MainScene");
        // The key fields are edited before escape, and escape applies them.
        Engine.Objects.Single(o => o.name == "p1forward").GetComponent<InputField>().text = "i";
        Engine.Objects.Single(o => o.name == "p1shoot").GetComponent<InputField>().text = "f";
        Run(1, "escape");
        Assert.Single(All("Panel"));
        Run(30, "w");
        // Once rebound, "w" no longer moves the hull and "i" does; space no longer fires and "f"
        // does.
        Assert.Equal(0, Body("P1Buttom").velocity.magnitude);
        Run(30, "i");
        Assert.True(Body("P1Buttom").velocity.x > 0);
        Run(1, "space");
        Assert.Empty(All("Bullet(Clone)"));
        Run(1, "f");
        Assert.Single(All("Bullet(Clone)"));
        Run(1, "escape");
        Assert.Empty(All("Panel"));
    }

    [Fact]
    public void RestartReloadsMainScene()
    {
        Load("MainScene");
        Run(60, "w");
        All("Camera").Single().SendMessage("RestartButton");
        Run(3);
        // Within 3 frames the restart puts P1 back at its spawn point (-5,0,0).
        Assert.Equal(new Vector3(-5, 0, 0), Tagged("P1Buttom").transform.position);
    }

    [Fact]
    public void DecorAndMapArePlacedInTheirRanges()
    {
        Load("MainScene");
        var decor = All("Decor1(Clone)").Concat(All("Decor2(Clone)")).Select(o => o.transform.position).ToArray();
        Assert.Equal(20, decor.Length);
        // All 20 decor pieces lie on whole-number coordinates inside the given box.
        Assert.All(decor, p => Assert.True(p.x >= -10 && p.x <= 9 && p.y >= -6 && p.y <= 5 && p.x % 1 == 0 && p.y % 1 == 0));
        var map = At("Map");
        Assert.True(map.x >= -6 && map.x <= 6 && map.y >= -4 && map.y <= 3);
    }

    [Fact]
    public void ShotsAndHolesAreRemovedInTime()
    {
        Load("MainScene");
        foreach (var (name, seconds) in new[] { ("Shot(Clone)", 1), ("Hole(Clone)", 45) })
        {
            FireUntil(() => All(name).Any());
            var first = All(name)[0];
            // Each object survives exactly seconds*60 frames and is gone on the next frame: 60
            // frames for a shot, 2700 for a hole.
            Run(seconds * 60);
            Assert.Contains(first, Engine.Objects);
            Run(1);
            Assert.DoesNotContain(first, Engine.Objects);
        }
    }

    [Fact]
    public void CrateContactCostsNothingAndTheCrateStops10sLater()
    {
        Load("MainScene");
        var hull = Tagged("P1Buttom").GetComponent<Movement>();
        var lives = (hull.armor, hull.health);
        var crate = All("Crate").Single().GetComponent<Rigidbody2D>();
        // The hull turns until its angle reaches 301, then drives until the crate starts moving.
        while (hull.transform.rotation.eulerAngles.z < 301)
        {
            Run(1, "a");
        }
        while (crate.velocity.magnitude == 0)
        {
            Run(1, "w");
        }
        Assert.Equal(lives, (hull.armor, hull.health));
        // Contact costs no armour or health, and the crate keeps moving for 599 frames and stops
        // on frame 600.
        Run(10 * 60 - 1);
        Assert.NotEqual(0, crate.velocity.magnitude);
        Run(1);
        Assert.Equal(0, crate.velocity.magnitude);
    }
}
