/*
 * Shared base for the game's xUnit tests: each test builds inactive objects with Make, Add, Box
 * and Body, fills their fields, then calls Go to activate them together, and advances time through
 * Host's frame and second calls. The constructor resets Host onto a fresh temporary data folder,
 * records each loaded scene name in loads and each logged error or exception in errors. Dispose
 * resets again, deletes the folder and fails the test if anything was logged. Save, Audio, Player
 * and Steam wrap setups most tests repeat, and Prefab with Marker lets a test count spawned
 * copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in, Steam and the managers are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Marks a prefab's copies, so a test can find them.
public class Marker : MonoBehaviour
{
    /// <summary>
    /// Filled from Awake, so it holds one entry per activated copy; the inactive template made by
    /// Prefab never wakes and isn't counted. Each test's constructor clears it.
    /// </summary>
    public static readonly List<Marker> made = new List<Marker>();

    void Awake()
    {
        made.Add(this);
    }
}

// Builds objects as a scene holds them, runs frames on the stand-in, and resets it around each test.
public abstract class GameTest : IDisposable
{
    static readonly string[] SoundNames = { "HurtPlayer", "Donut", "Key", "Level Complete", "Ponchito", "Bouncer", "Fart", "RedEnemyDeath", "Portal", "UI", "UI1" };
    /// <summary>
    /// A separate folder for each test instance, handed to Host.Reset and deleted in Dispose; the
    /// "N" format gives the GUID as 32 hex digits without hyphens.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Objects made since the last Go; Go activates them in the order they were made and empties
    /// the list.
    /// </summary>
    readonly List<GameObject> built = new List<GameObject>();
    protected readonly List<string> loads = new List<string>();
    readonly List<string> errors = new List<string>();

    protected GameTest()
    {
        Host.Reset(data);
        Marker.made.Clear();
        Host.Scenes = new[] { "Main Menu", "Level 1", "Level 2", "Level Select", "Fin", "Secret 1", "Secret 2" };
        SceneManager.sceneLoaded += (scene, mode) => loads.Add(scene.name);
        Application.logMessageReceived += (condition, stack, type) =>
        {
            // Only errors and exceptions are kept; warnings and plain logs pass.
            if (type == LogType.Exception || type == LogType.Error)
            {
                errors.Add(condition + stack);
            }
        };
    }

    // A script's exception is only logged, as in Unity; here it fails the test.
    public void Dispose()
    {
        // Assert.Empty comes last so the folder is removed even when logged errors fail the test.
        Host.Reset(data);
        Directory.Delete(data, true);
        Assert.Empty(errors);
    }

    // Inactive until Go(), so Awake sees the filled fields.
    protected GameObject Make(string name = "Object", float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.tag = tag;
        go.layer = layer;
        go.transform.position = new Vector3(x, y, 0);
        built.Add(go);
        return go;
    }

    protected T Add<T>(string name = "Object", float x = 0, float y = 0, string tag = "Untagged", int layer = 0) where T : Component
    {
        return Make(name, x, y, tag, layer).AddComponent<T>();
    }

    /// <summary>
    /// Defaults to a 1 by 1 trigger; pass trigger false for a solid collider such as ground.
    /// Returns the same component so calls can nest, as in Box(Add&lt;T&gt;(...)).
    /// </summary>
    protected static T Box<T>(T component, bool trigger = true, float width = 1, float height = 1) where T : Component
    {
        BoxCollider2D box = component.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        box.size = new Vector2(width, height);
        return component;
    }

    protected static Rigidbody2D Body(Component component)
    {
        Rigidbody2D body = component.gameObject.AddComponent<Rigidbody2D>();
        // Zero gravity keeps bodies where they were placed; tests that need falling raise
        // gravityScale themselves, as the jump test does.
        body.gravityScale = 0;
        return body;
    }

    protected void Go()
    {
        // Activation follows creation order, so earlier objects wake before later ones; objects
        // made after this call wait for the next Go.
        foreach (GameObject go in built)
        {
            go.SetActive(true);
        }
        built.Clear();
    }

    protected static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Inactive so the template itself never runs Awake and adds nothing to Marker.made; only
        // its copies do.
        prefab.SetActive(false);
        prefab.AddComponent<Marker>();
        return Host.Prefab(prefab);
    }

    protected SaveLoadManager Save()
    {
        SaveLoadManager save = Add<SaveLoadManager>("Save");
        // This Go also activates anything made earlier and not yet activated, so call Save first
        // when other objects must wake after it.
        Go();
        return save;
    }

    protected AudioManager Audio()
    {
        GameObject go = Make("Audio");
        go.AddComponent<AudioSource>();
        AudioManager audio = go.AddComponent<AudioManager>();
        audio.mainMenuMusic = Clip("Menu");
        audio.ost = new[] { Clip("Track 1"), Clip("Track 2"), Clip("Track 3") };
        // One sound per name in SoundNames, each with its own clip; Played looks them up by these
        // names.
        audio.sounds = SoundNames.Select(n => new Sound { name = n, clip = Clip(n), volume = 1 }).ToArray();
        Go();
        return audio;
    }

    static AudioClip Clip(string name)
    {
        // 1000 samples at 1000 Hz on one channel: a one-second, non-streamed clip.
        return AudioClip.Create(name, 1000, 1, 1000, false);
    }

    protected static bool Played(string sound)
    {
        // First throws if no sound has that name, so a misspelt name fails the test rather than
        // returning false.
        return AudioManager.Instance.sounds.First(s => s.name == sound).source.isPlaying;
    }

    // A player that checks for ground of layer 8, with no gravity unless a test turns it on.
    protected PlayerController Player(float x = 0, float y = 0)
    {
        PlayerController player = Box(Add<PlayerController>("Player", x, y, "Player"), false);
        Body(player);
        // The check point sits 0.5 below the centre, on the bottom edge of the 1 by 1 box; the
        // player stays inactive until the caller's Go.
        GameObject feet = Make("Ground Check", x, y - 0.5f);
        feet.transform.parent = player.transform;
        player.groundCheck = feet.transform;
        player.groundCheckRadius = 0.1f;
        player.whatIsGround = 1 << 8;
        return player;
    }

    protected static Client Steam(string user = "Player")
    {
        // Each call signs in as user with a new client, so tests switch users by calling it again.
        Host.SteamUser = user;
        return new Client(1);
    }
}
