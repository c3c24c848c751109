// The scenes the Unity player would load, built in code (there are no scene files here); each
// object has only the components and names that the scripts look up or reference. No art.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from code as root GameObjects. Host.Open sets Build as
/// SceneManager.sceneBuilder, and the frame loop calls it after a pending load has cleared
/// GameObject.scene, so everything here is made fresh on each load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Names of the enemy aircraft prefabs that Prefabs registers with Resources, each tagged
    /// "enemy" and given dynamicEnemyAttack, getStationTarget and a SphereCollider.
    /// </summary>
    static readonly string[] aircraft = { "ARC-1", "E45-1", "F5-1", "F15-1", "SUN-1", "U60-1" };

    public static void Build(string scene)
    {
        Console.WriteLine("scene loaded: " + scene);
        // Tagged MainCamera so Camera.main finds it. At the origin with the identity rotation it
        // looks along +z, which is why every object tapped below sits at positive z.
        var camera = Make("Main Camera", default, "MainCamera");
        camera.AddComponent<Camera>();
        Make("Canvas");
        // The roadToLevel screen gets only the camera, the Canvas and its own script, with no
        // StoreUserInfo.
        if (scene == "roadToLevel")
        {
            var road = Make("roadToLevel").AddComponent<roadToLevel>();
            road.levelText = road.gameObject.AddComponent<Text>();
            return;
        }
        // StoreUserInfo comes first: the other scripts read the save files in their Start.
        var store = Make("StoreUserInfo").AddComponent<StoreUserInfo>();
        store.totalCoinsText = store.gameObject.AddComponent<Text>();
        bool battle = scene == "Extreme Battle";
        // Any scene that is neither "Extreme Battle" nor named "Level-…" ends here with the
        // camera, the Canvas and StoreUserInfo.
        if (!battle && !scene.StartsWith("Level-")) return;

        Label("coins");
        var gameOverPanel = Make("gameOverPanel");
        var gameOverReason = Label("gameOverReason", gameOverPanel);
        // The panel is switched off after its label is added, so the label is inactive in the
        // hierarchy too, and GameObject.Find and FindObjectsOfType skip both until the panel is
        // shown.
        gameOverPanel.SetActive(false);
        var caution = Make("healthCaution");
        caution.SetActive(false);

        var game = Make("Game");
        if (battle)
        {
            foreach (var name in new[] { "numberOfEnemyText", "stageText", "bestScoreText" }) Label(name);
            Make("departureStation", new Vector3(0, 10, 60));
            var stageStatus = Label("stageStatus");
            stageStatus.gameObject.SetActive(false);
            game.AddComponent<distrubuteEnemy>().stageStatus = stageStatus.gameObject;
            game.AddComponent<extremeBattleLevelInfo>();
            game.AddComponent<gameOverControl>().gameOverPanel = gameOverPanel;
        }
        else
        {
            Label("levelName");
            // The level number is the scene name after "Level-": "Level-3" gives 3.
            game.AddComponent<getLevelName>().levelNumber = int.Parse(scene.Substring("Level-".Length));
            var result = game.AddComponent<findEnemyGameObjects>();
            result.enemyNumberText = Label("numberOfEnemies");
            result.panel = Make("resultPanel");
            Label("Text", result.panel);
            result.earnedCoins = Label("earnedCoins", result.panel);
            result.panel.SetActive(false);
        }
        game.AddComponent<earnCoins>();
        var bullets = game.AddComponent<checkBullet>();
        bullets.gameOverPanel = gameOverPanel;
        bullets.gameOverReason = gameOverReason;
        var bombs = game.AddComponent<hitEnemy>();
        // The player starts with 24 bombs in the battle and 10 in a level.
        bombs.bulletPieces = battle ? 24 : 10;
        bombs.bulletText = Label("bombs");
        var health = game.AddComponent<healthStatus>();
        health.healthText = Label("health");
        health.gameOverPanel = gameOverPanel;
        health.gameOverReason = gameOverReason;
        game.AddComponent<showHealthCaution>().caution = caution;
        game.AddComponent<playAndPauseGame>();
        game.AddComponent<selectStation>();

        int stations = battle ? 12 : 5;
        for (int i = 0; i < stations; i++)
            Make("Station" + (i + 1), new Vector3(i % 6 * 4 - 10, i / 6 * 4 + 2, battle ? 30 : 15 + i), "station");
        // Only levels get enemies here: three at x -12, 0 and 12, height 8 and depth 40.
        for (int i = 0; !battle && i < 3; i++)
        {
            var enemy = Make("enemy" + (i + 1), new Vector3(i * 12 - 12, 8, 40), "enemy");
            enemy.AddComponent<enemyAttack>();
            enemy.AddComponent<hitToScreen>();
            enemy.AddComponent<getStationTarget>();
            // Physics.Raycast tests this collider, so without it a tap's bomb cannot hit this
            // enemy.
            enemy.AddComponent<SphereCollider>();
        }
        // x is half the screen width, 640.
        Make("enemyMarker", new Vector3(Camera.width / 2, 80, 0)).AddComponent<enemyMarker>();
    }

    /// <summary>Registers the prefabs with Resources, once at the start.</summary>
    public static void Prefabs()
    {
        // Resources.Add takes each prefab and its children out of GameObject.scene, so none of
        // them is found, updated or cleared by a scene load. Instantiate makes copies that do join
        // the scene.
        var box = Make("DisplayBox");
        box.AddComponent<DisplayBox>();
        Label("title", box);
        // The buttons are children of the box, so they leave the scene with it and are cloned with
        // it.
        foreach (var name in new[] { "Ok", "Yes", "No" }) Make(name).transform.SetParent(box.transform);
        Resources.Add(box);
        var explosion = Make("ExplosionMobile");
        explosion.AddComponent<AudioSource>();
        Resources.Add(explosion);
        var bomb = Make("enemyBomb");
        bomb.AddComponent<Rigidbody>();
        bomb.AddComponent<bombDistance>();
        Resources.Add(bomb);
        foreach (var name in aircraft)
        {
            var enemy = Make(name, default, "enemy");
            enemy.AddComponent<dynamicEnemyAttack>();
            enemy.AddComponent<getStationTarget>();
            enemy.AddComponent<SphereCollider>();
            Resources.Add(enemy);
        }
    }

    /// <summary>
    /// The GameObject constructor adds the object to GameObject.scene. Position defaults to the
    /// origin and tag to "Untagged".
    /// </summary>
    static GameObject Make(string name, Vector3 position = default, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        return made;
    }

    static Text Label(string name, GameObject parent = null)
    {
        var label = Make(name);
        // A null parent leaves the label a root. SetParent keeps the label's world position, the
        // origin.
        label.transform.SetParent(parent?.transform);
        return label.AddComponent<Text>();
    }
}
