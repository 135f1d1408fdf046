/*
 * Checks traps and level objects against the player: timed spikes and a rotating platform, falling
 * spikes, a block worn down by hits, and keys, portals, the end trigger and direct achievements.
 * Timing tests advance Host by seconds and check positions at points between the timers' switches.
 */
using System.Linq;
using Facepunch.Steamworks;
using UnityEngine;
using Xunit;

public class TrapTests : GameTest
{
    [Fact]
    public void SpikesAndPlatformsMoveOnTheirTimers()
    {
        // The player starts above the platform and is moved onto it at 0.9 s, which starts the
        // platform's 0.5 s delay.
        PlayerController player = Player(0, 3);
        UpSpikes up = Add<UpSpikes>("Up Spikes", 10);
        up.spikes = Make("Spikes", 10);
        up.spikes.transform.parent = up.transform;
        SpikesPlatform platform = Box(Add<SpikesPlatform>("Platform"), false);
        platform.spikes = Make("Platform Spikes");
        platform.delay = 0.5f;
        PlatformRotation rotation = Add<PlatformRotation>("Rotating", 20);
        Go();

        Host.Seconds(0.9f);
        player.transform.position = Vector3.zero;
        Host.Seconds(0.3f);
        // At 1.2 s the free-running spikes are up, but the platform's are not: only 0.3 s have
        // passed since the touch.
        Assert.Equal(new Vector3(0, 1, 0), up.spikes.transform.localPosition);
        Assert.Equal(Vector3.zero, platform.spikes.transform.localPosition);
        Host.Seconds(0.4f);
        // At 1.6 s, 0.7 s after the touch, the platform spikes are up; by 2.1 s they are down
        // again.
        Assert.Equal(new Vector3(0, 1, 0), platform.spikes.transform.localPosition);
        Host.Seconds(0.5f);
        Assert.Equal(Vector3.zero, platform.spikes.transform.localPosition);
        Host.Seconds(1.2f);
        // At 3.3 s the up spikes are down and the platform has turned to 270 degrees.
        Assert.Equal(Vector3.zero, up.spikes.transform.localPosition);
        Assert.Equal(270, rotation.GetComponent<Rigidbody2D>().rotation);
    }

    [Fact]
    public void FallingSpikesDropOnThePlayerAndBreakOnTheGround()
    {
        Client steam = Steam();
        Player(0, 0);
        FallingSpikes zone = Box(Add<FallingSpikes>("Zone", 10), true, 1, 10);
        // A 1 by 10 trigger column; the spike starts at 4 inside it with gravity 0 from Body.
        zone.gravity = 3;
        FallingSpikesDestroy spike = Box(Add<FallingSpikesDestroy>("Spike", 10, 4));
        zone.myRigidbody2D = Body(spike);
        spike.impactEffect = Prefab("Dust");
        Box(Add<BoxCollider2D>("Ground", 10, -1, layer: 8), false, 5);
        Go();
        Host.Seconds(1);
        // With the player at 0, outside the zone, the spike hasn't fallen.
        Assert.Equal(4, spike.transform.position.y);

        // Player() wasn't kept, so the player is found again; moving it into the zone drops the
        // spike with gravity 3 onto the ground at -1.
        Object.FindObjectOfType<PlayerController>().transform.position = new Vector3(10, 0, 0);
        Host.Seconds(2);
        Assert.Equal(3, zone.myRigidbody2D.gravityScale);
        Assert.False(spike.gameObject.activeSelf);
        // One Dust copy is spawned when it breaks.
        Assert.Single(Marker.made);
        Assert.True(steam.Achievements.IsUnlocked("TRAP"));
    }

    [Fact]
    public void DestructibleBlockShowsItsDamageAndBreaksAtTheSixthHit()
    {
        DestructibleBlock block = Box(Add<DestructibleBlock>("Block"));
        SpriteRenderer renderer = block.gameObject.AddComponent<SpriteRenderer>();
        Sprite[] sprites = Enumerable.Range(1, 5).Select(i => new Sprite("Level " + i)).ToArray();
        block.oneLevel = sprites[0];
        block.twoLevel = sprites[1];
        block.threeLevel = sprites[2];
        block.fourLevel = sprites[3];
        block.fiveLevel = sprites[4];
        // The ball overlaps the block from the start, on layer 12.
        GameObject ball = Make("Ball", 0, 0, "Untagged", 12);
        Body(Box(ball.transform));
        Go();
        for (int hit = 0; hit < 5; hit++)
        {
            Host.Frame();
            Assert.Same(sprites[hit], renderer.sprite);
            // Off for a frame and on again, so each reactivation counts as a new hit; hits one to
            // five show sprites one to five.
            ball.SetActive(false);
            Host.Frame();
            ball.SetActive(true);
        }
        Host.Frame();
        // Unity's equality makes a destroyed object compare equal to null, so this shows the sixth
        // hit destroyed it.
        Assert.True(block == null);
    }

    [Fact]
    public void KeysPortalsTriggersAndAchievementsActOnThePlayer()
    {
        Client steam = Steam();
        Save();
        Audio();
        Player(0, 0);
        KeyPickup key = Box(Add<KeyPickup>("Key"));
        key.destroyable = new[] { Make("Door"), Make("Door"), Make("Door") };
        Portal portal = Box(Add<Portal>("Portal", 0, 5));
        Portal exit = Box(Add<Portal>("Exit", 20, 5));
        portal.nextPortal = exit.gameObject;
        portal.teleport = exit.teleport = true;
        Trigger trigger = Box(Add<Trigger>("Trigger", 40, 5));
        trigger.levelToLoad = "Level 2";
        trigger.delayTime = 1;
        trigger.finalCanvas = Make("Canvas");
        trigger.border = Make("Border");
        Go();
        trigger.finalCanvas.SetActive(false);
        trigger.border.SetActive(false);
        Transform player = Object.FindObjectOfType<PlayerController>().transform;

        Host.Frame();
        // Key and player both start at 0, so the first frame picks it up and hides all three
        // doors.
        Assert.False(key.gameObject.activeSelf || key.destroyable.Any(d => d.activeSelf));
        Assert.True(Played("Key"));

        player.position = portal.transform.position;
        Host.Frame();
        // The first touch of the portal doesn't teleport: x stays 0 rather than 20.
        Assert.Equal(0, player.position.x);
        player.position = Vector3.zero;
        Host.Seconds(1);
        // After a second away, a fresh touch moves the player to the exit, and the exit's teleport
        // flag is now off.
        player.position = portal.transform.position;
        Host.Frame();
        Assert.Equal(exit.transform.position, player.position);
        Assert.False(exit.teleport);
        Assert.True(Played("Portal") && steam.Achievements.IsUnlocked("PORTALS"));

        player.position = trigger.transform.position;
        Host.Frame();
        // The canvas and border show on the touch; the load waits delayTime, one second.
        Assert.True(trigger.finalCanvas.activeSelf && trigger.border.activeSelf);
        Assert.Empty(loads);
        Host.Seconds(1);
        Assert.Equal("Level 2", loads.Single());

        // TriggerAchievement unlocks directly, with no player involved.
        new GameObject("Achievement").AddComponent<SteamAchievement>().TriggerAchievement("WIN");
        Assert.True(steam.Achievements.IsUnlocked("WIN"));
    }
}
