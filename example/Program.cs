// The start: does Unity's part for the game's scripts. It builds the objects that the first scene and
// one level would hold, runs frames with scripted input and prints what the game did. In the run the
// player dies once on the spikes, the level reloads, then the player takes the donut and the key and
// reaches the exit, where the time goes to the level's leaderboard.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Objects made by Make and not yet activated. Activate turns every one of them on and then
    /// empties the list, so each scene build starts from an empty list.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();
    static LevelSelect menu;
    static Text timer;
    static GameObject leaderboardCanvas;
    static TimeLeaderboard leaderboard;
    static GameObject player;

    /// <summary>
    /// The object starts inactive and is queued in built, so the scripts added to it stay asleep
    /// until Activate wakes the whole scene together.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", int layer = 0)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.tag = tag;
        go.layer = layer;
        go.transform.position = new Vector3(x, y, 0f);
        built.Add(go);
        return go;
    }

    static void Box(GameObject go, bool trigger, float width = 1f, float height = 1f)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        box.size = new Vector2(width, height);
    }

    static Sound Sound(string name)
    {
        return new Sound { name = name, clip = AudioClip.Create(name, 22050, 1, 44100, false), volume = 1f };
    }

    // Unity activates a scene's objects once all of them are built.
    static void Activate()
    {
        foreach (GameObject go in built)
        {
            go.SetActive(true);
        }
        built.Clear();
    }

    static void BuildMenu()
    {
        GameObject save = Make("Save Manager", 0, 0);
        save.AddComponent<SaveLoadManager>();

        GameObject audio = Make("Audio Manager", 0, 0);
        audio.AddComponent<AudioSource>();
        AudioManager music = audio.AddComponent<AudioManager>();
        // 441000 samples at 44100 Hz makes a ten-second clip, long enough to still be playing
        // across the few simulated frames.
        music.mainMenuMusic = AudioClip.Create("Main Menu", 441000, 2, 44100, false);
        music.ost = new[] { AudioClip.Create("Track 1", 441000, 2, 44100, false), AudioClip.Create("Track 2", 441000, 2, 44100, false) };
        music.sounds = new[] { Sound("HurtPlayer"), Sound("Donut"), Sound("Key"), Sound("Level Complete") };

        GameObject steam = Make("Steam Manager", 0, 0);
        steam.AddComponent<SteamManager>().appId = 1;

        menu = Make("Level Select", 0, 0).AddComponent<LevelSelect>();
        menu.levelNumbers = new[] { 1, 2 };
        // One lock flag per entry of levelNumbers, all false to start.
        menu.levelUnlocked = new bool[2];
        menu.locks = new[] { Make("Lock 1", 0, 0), Make("Lock 2", 0, 0) };
        menu.menuQuit = "Main Menu";
        Activate();
    }

    static void BuildLevel()
    {
        // This object is created directly rather than through Make, so it is not in built and
        // Activate never turns it on.
        GameObject particle = new GameObject("Death Particle");
        Host.Prefab(particle);

        player = Make("Player", 0, 0, "Player");
        player.AddComponent<Rigidbody2D>();
        Box(player, false);
        // The check point sits 0.5 below the player's centre, at its feet, and moves with the
        // player as a child.
        GameObject feet = Make("Ground Check", 0, -0.5f);
        feet.transform.parent = player.transform;
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.groundCheck = feet.transform;
        controller.groundCheckRadius = 0.1f;
        // Layer 8 only. The ground below is on that layer and is one unit tall at y -1, so its top
        // is at -0.5, where the check circle of radius 0.1 sits.
        controller.whatIsGround = 1 << 8;

        Box(Make("Ground", 0, -1, "Untagged", 8), false, 40f, 1f);

        // Placed left of the start at x -3, so holding the axis at -1 runs the player into it.
        GameObject spikes = Make("Spikes", -3, 0);
        Box(spikes, true);
        spikes.AddComponent<SpriteRenderer>();
        spikes.AddComponent<Spikes>().bloodSpikes = new Sprite("Blood Spikes");

        // Along the ground to the right the donut is at 3, the key at 6 and the exit at 12, so a
        // right run meets them in that order.
        GameObject donut = Make("Donut", 3, 0);
        Box(donut, true);
        PickUpDonuts donutScript = donut.AddComponent<PickUpDonuts>();

        GameObject key = Make("Key", 6, 0);
        Box(key, true);
        key.AddComponent<KeyOpen>();

        timer = Make("Timer", 0, 5).AddComponent<Text>();

        leaderboardCanvas = Make("Leaderboard Canvas", 0, 0);
        leaderboard = leaderboardCanvas.AddComponent<TimeLeaderboard>();
        leaderboard.leaderboardName = "Level 1";
        leaderboard.nextLevel = "Level 2";
        leaderboard.avatar0 = new SteamAvatar[10];
        leaderboard.player0 = new Text[10];
        leaderboard.score0 = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            // Avatar and name share one row object under the canvas. The score text is a separate
            // object that is not parented to the canvas.
            GameObject row = Make("Row " + i, 0, -i);
            row.transform.parent = leaderboardCanvas.transform;
            leaderboard.avatar0[i] = row.AddComponent<SteamAvatar>();
            leaderboard.player0[i] = row.AddComponent<Text>();
            leaderboard.score0[i] = Make("Score " + i, 0, -i).AddComponent<Text>();
        }

        GameObject exit = Make("Exit", 12, 0);
        Box(exit, true);
        GameObject grate = Make("Grate", 12, 0);
        grate.transform.parent = exit.transform;
        LevelLoader loader = exit.AddComponent<LevelLoader>();
        loader.levelToLoad = "Level 2";
        loader.unlockLevel = 2;
        loader.levelSelectPosition = 1;
        loader.timerText = timer;
        loader.grate = grate.transform;
        loader.donut = true;
        loader.donutsScript = donutScript;
        loader.leaderboardName = "Level 1";
        loader.leaderboardCanvas = leaderboardCanvas;

        LevelManager manager = Make("Level Manager", 0, 0).AddComponent<LevelManager>();
        manager.deathParticle = particle;
        manager.respawnDelay = 1f;

        GameObject camera = Make("Main Camera", 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().player = player;
        camera.AddComponent<CameraShaker>();

        // The canvas is left out of activation, so it stays hidden until the exit shows it. Its
        // rows are still activated but sit under an inactive parent.
        built.Remove(leaderboardCanvas);
        Activate();
    }

    static int Main()
    {
        // Saved data from earlier runs is deleted, so each run starts with a fresh save.
        string data = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        if (Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
        Host.Reset(data);
        // Build indices are 0, 1 and 2 in this order, which is what LoadScene(0) and the printed
        // buildIndex refer to.
        Host.Scenes = new[] { "Main Menu", "Level 1", "Level 2" };
        Console.WriteLine("Scenes: " + string.Join(", ", Host.Scenes));
        // Runs on every scene load. Each load of Level 1 rebuilds its objects and counts up, so
        // the first play gives 1 and the reload after the death gives 2.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("Loaded scene " + scene.buildIndex + ": " + scene.name);
            if (scene.name == "Main Menu")
            {
                BuildMenu();
            }
            else if (scene.name == "Level 1")
            {
                levelLoads++;
                BuildLevel();
            }
        };

        SceneManager.LoadScene(0);
        Host.Frame();

        // The menu's button for the first level.
        menu.LevelLoad("Level 1");
        Host.Frame();

        // Left into the spikes: the level reloads after the respawn delay.
        Host.Hold("Move Horizontal", -1f);
        // The loop stops as soon as the second load of Level 1 has happened, or after at most 500
        // frames.
        for (int i = 0; i < 500 && levelLoads < 2; i++)
        {
            Host.Frame();
        }
        Console.WriteLine("Deaths: " + SaveLoadManager.Instance.deaths);

        // Right through the donut and the key to the exit.
        Host.Hold("Move Horizontal", 1f);
        // The loop stops once the exit has shown the leaderboard canvas, or after at most 500
        // frames.
        for (int i = 0; i < 500 && !leaderboardCanvas.activeSelf; i++)
        {
            // The text is read before each frame, and only non-empty text is kept, so the last
            // shown time survives whatever the exit does to the timer.
            if (timer.text != string.Empty)
            {
                lastTimer = timer.text;
            }
            Host.Frame();
        }
        Console.WriteLine("Timer at the exit: " + lastTimer);
        // A few more frames let the Steam manager's per-frame Update answer the leaderboard query
        // that was sent at the exit.
        Host.Frames(3);

        // Reads the save file back from disk, so the printed values are what was stored rather
        // than what is held in memory.
        SaveLoadManager.Instance.LoadFile();
        Console.WriteLine("Saved progress: openLevel " + SaveLoadManager.Instance.openLevel + ", deaths " + SaveLoadManager.Instance.deaths + ", donuts " + SaveLoadManager.Instance.donuts);
        Console.WriteLine("Leaderboard Level 1: " + leaderboard.player0[0].text + " " + leaderboard.score0[0].text);
        // Exit code 0 only if the leaderboard is showing and level 2 is saved as open; any other
        // outcome returns 1.
        return leaderboardCanvas.activeSelf && SaveLoadManager.Instance.openLevel == 2 ? 0 : 1;
    }

    /// <summary>
    /// Set from the sceneLoaded handler and the exit loop in Main.
    /// </summary>
    static string lastTimer;
    static int levelLoads;
}
