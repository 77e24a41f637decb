using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and MainScene scenes in code; plain empty objects stand for the art.
/// </summary>
public static class Scenes
{
    // Key fields of the pause menu, in the order of each player's keys below.
    static readonly string[] KeyFields = { "forward", "backward", "left", "right", "towerLeft", "towerRight", "shoot", "stop" };
    static readonly string[] P1Keys = { "w", "s", "a", "d", "q", "e", "space", "x" };
    static readonly string[] P2Keys = { "up", "down", "left", "right", "k", "l", "return", "m" };

    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("MainScene", MainScene);
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static void Menu()
    {
        var camera = Make("Camera", 0, 0, -10, "MainCamera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraM>();
        follow.speedMoving = 1;
        var banner = Make("Banner", 0, -3);
        var banners = banner.AddComponent<Banners>();
        banners.move = new Vector3(0, 1, 0);
        banners.speed = 0.02f;
        banners.time = 2;
        follow.tower = banner.transform;
        Make("Play").AddComponent<OpenMainScene>();
    }

    static void MainScene()
    {
        var camera = Make("Camera", 0, 0, -10, "MainCamera");
        camera.AddComponent<Camera>();
        var pause = camera.AddComponent<Pause>();
        pause.Ui = Make("Panel");
        foreach (var (player, keys) in new[] { ("p1", P1Keys), ("p2", P2Keys) })
        {
            for (var i = 0; i < KeyFields.Length; i++)
            {
                var field = Make(player + KeyFields[i]);
                field.transform.parent = pause.Ui.transform;
                field.AddComponent<InputField>().text = keys[i];
                typeof(Pause).GetField(field.name).SetValue(pause, field.GetComponent<InputField>());
            }
        }
        Make("Score1P", tag: "Score1P").AddComponent<Text>().text = "0";
        Make("Score2P", tag: "Score2P").AddComponent<Text>().text = "0";

        var shot = Timed("Shot", 1);
        var explosion = Timed("Explosion", 2);
        var bullet = Make("Bullet", tag: "Bullet");
        bullet.AddComponent<Rigidbody2D>();
        var flight = bullet.AddComponent<Bullet>();
        flight.force = 600;
        flight.holePref = Timed("Hole", 45);
        Engine.Remove(bullet);
        pause.P1Spawn = Spawner("P1", -5, -90, P1Keys, true, bullet, shot, explosion);
        pause.P2Spawn = Spawner("P2", 5, 90, P2Keys, false, bullet, shot, explosion);

        var background = Make("Background").AddComponent<BackgroundSpawner>();
        background.backObjects = new[] { Make("Decor1"), Make("Decor2") };
        Engine.Remove(background.backObjects[0]);
        Engine.Remove(background.backObjects[1]);
        background.XaxisMin = -10;
        background.XaxisMax = 10;
        background.YaxisMin = -6;
        background.YaxisMax = 6;
        Make("Map").AddComponent<MapTurn>();
        var crate = Make("Crate", 0, 3);
        crate.AddComponent<Rigidbody2D>().mass = 10;
        crate.AddComponent<physics>();
    }

    static GameObject Timed(string name, float seconds)
    {
        var gameObject = Make(name);
        gameObject.AddComponent<Destroy>().timeToDest = seconds;
        Engine.Remove(gameObject);
        return gameObject;
    }

    static GameObject Spawner(string player, float x, float turn, string[] keys, bool isMouse, GameObject bullet, GameObject shot, GameObject explosion)
    {
        var spawn = Make(player + "Spawn", x);
        spawn.transform.rotation = Quaternion.Euler(0, 0, turn);
        var spawner = spawn.AddComponent<SpawnTanks>();
        spawner.ButtomMouse = Hull(player + "Mouse", player, 150, 1, 4, keys, shot, explosion);
        spawner.TowerMouse = Turret(player + "Mouse", player, keys, isMouse, bullet);
        spawner.ButtomIs7 = Hull(player + "IS7", player, 250, 2, 2, keys, shot, explosion);
        spawner.ToverIs7 = Turret(player + "IS7", player, keys, isMouse, bullet);
        return spawn;
    }

    static GameObject Hull(string model, string player, float force, float speedRotation, int armor, string[] keys, GameObject shot, GameObject explosion)
    {
        var hull = Make(model + "Hull", tag: player + "Buttom");
        hull.AddComponent<Rigidbody2D>().mass = 100;
        var movement = hull.AddComponent<Movement>();
        movement.buttomTag = hull.tag;
        movement.forwardButton = keys[0];
        movement.backButton = keys[1];
        movement.leftButton = keys[2];
        movement.rightButton = keys[3];
        movement.stopButton = keys[7];
        movement.force = force;
        movement.speedRotation = speedRotation;
        movement.armor = armor;
        movement.health = 2;
        movement.shootPref = shot;
        movement.deathTankPref = explosion;
        Engine.Remove(hull);
        return hull;
    }

    static GameObject Turret(string model, string player, string[] keys, bool isMouse, GameObject bullet)
    {
        var turret = Make(model + "Turret", tag: player + "Tower");
        var tover = turret.AddComponent<Tover>();
        tover.buttomTag = player + "Buttom";
        tover.speed = 10;
        tover.leftTurnButton = keys[4];
        tover.rightTurnButton = keys[5];
        tover.fireButton = keys[6];
        tover.reloadTime = 3;
        tover.BulletPrefab = bullet;
        tover.isMouse = isMouse;
        // A shot leaves along the turret's +x.
        tover.FirePoint = Make("FirePoint", 1.2f).transform;
        tover.FirePoint.rotation = Quaternion.Euler(0, 0, -90);
        tover.FirePoint.parent = turret.transform;
        tover.ReloadPanel = Make("ReloadPanel");
        tover.ReloadPanel.AddComponent<SpriteRenderer>();
        tover.ReloadPanel.transform.parent = turret.transform;
        Engine.Remove(turret);
        return turret;
    }
}
