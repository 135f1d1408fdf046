/*
 * Tests for player deaths. Each test builds a level with a save, audio, a LevelManager and a
 * camera shaker, adds a hazard and lets the player meet it. The checks then cover the side effects
 * of a death: the player is deactivated, a particle is spawned, the pad vibrates, a sound plays,
 * the camera shakes, Steam and save counters rise, and the level reloads after respawnDelay.
 */
using System.Linq;
using Facepunch.Steamworks;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DeathTests : GameTest
{
    /// <summary>
    /// Builds the shared scene and sets how long LevelManager waits before respawning. It returns
    /// the player.
    /// </summary>
    PlayerController Level(float respawnDelay)
    {
        Save();
        Audio();
        LevelManager manager = Add<LevelManager>("Level Manager");
        manager.deathParticle = Prefab("Particle");
        manager.respawnDelay = respawnDelay;
        Add<CameraShaker>("Camera");
        return Player();
    }

    [Fact]
    public void SpikesKillThePlayerOnceAndTheLevelReloadsAfterTheDelay()
    {
        Client steam = Steam();
        Joystick pad = Host.AttachJoystick("Pad");
        // Loading "Level 1" before the level is built makes the reload show up as the second entry
        // in loads.
        SceneManager.LoadScene("Level 1");
        Host.Frame();
        PlayerController player = Level(1);
        Spikes[] spikes = { Box(Add<Spikes>("Spikes", 2)), Box(Add<Spikes>("Spikes", 2)) };
        foreach (Spikes s in spikes)
        {
            s.gameObject.AddComponent<SpriteRenderer>();
            s.bloodSpikes = new Sprite("Blood");
        }
        Go();

        // The player is held to the right until it is deactivated, with a 100-frame cap so a
        // missed hit fails instead of looping forever.
        Host.Hold("Move Horizontal", 1);
        for (int i = 0; i < 100 && player.gameObject.activeSelf; i++)
        {
            Host.Frame();
        }
        Assert.False(player.gameObject.activeSelf);
        // Exactly one object is spawned, the death particle, and it sits at the player's last
        // position.
        Assert.Equal(player.transform.position, Marker.made.Single().transform.position);
        Assert.Equal("Blood", spikes[1].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1f, pad.GetVibration(0));
        Assert.True(Played("HurtPlayer"));
        Assert.True(Object.FindObjectOfType<CameraShaker>().shouldShake);
        Assert.Equal(1, steam.Stats.GetInt("alldeaths"));
        // The death count is read back from the file after LoadFile, so it must have been written
        // to disk, not only to memory.
        SaveLoadManager.Instance.LoadFile();
        Assert.Equal(1, SaveLoadManager.Instance.deaths);

        // With respawnDelay 1 there is still only one load at 0.9 s after death, and the second
        // load has come by 1.1 s.
        Host.Seconds(0.9f);
        Assert.Single(loads);
        Host.Seconds(0.2f);
        Assert.Equal(new[] { "Level 1", "Level 1" }, loads);
    }

    [Theory]
    [InlineData("Saw", 0.8f)]
    [InlineData("FinalSpikes", 0.8f)]
    [InlineData("KillPlayer", 0.8f)]
    [InlineData("FlyingEnemy", 3)]
    [InlineData("FlyingStraight", 3)]
    [InlineData("Cannonball", 3)]
    [InlineData("BulletController", 3)]
    [InlineData("Laser", -3)]
    [InlineData("LaserRotation", 3)]
    public void EachKillerRespawnsThePlayer(string killer, float x)
    {
        PlayerController player = Level(5);
        GameObject go = Make(killer, x, 0, "Trap");
        switch (killer)
        {
            case "Saw": Body(Box(go.AddComponent<Saw>())); break;
            case "FinalSpikes": Box(go.AddComponent<FinalSpikes>(), false); break;
            case "KillPlayer": Box(go.AddComponent<KillPlayer>()); break;
            case "FlyingEnemy": Body(Box(go.AddComponent<FlyingEnemy>())).gameObject.GetComponent<FlyingEnemy>().player = player.transform; break;
            case "FlyingStraight": Body(Box(go.AddComponent<FlyingStraight>())).gameObject.GetComponent<FlyingStraight>().player = player.transform; break;
            case "Cannonball": Body(Box(go.AddComponent<Cannonball>())).velocity = Vector2.left * 5; break;
            case "BulletController": Body(Box(go.AddComponent<BulletController>())).velocity = Vector2.left * 5; break;
            case "Laser":
                Laser laser = go.AddComponent<Laser>();
                laser.laserLine = go.AddComponent<LineRenderer>();
                laser.laserSpark = Make("Spark");
                break;
            case "LaserRotation":
                LaserRotation rotating = go.AddComponent<LaserRotation>();
                rotating.laserLine = go.AddComponent<LineRenderer>();
                rotating.laserSpark = Make("Spark");
                go.transform.rotation = Quaternion.Euler(0, 0, 170);
                break;
        }
        go.AddComponent<SpriteRenderer>();
        Go();

        // respawnDelay is 5, so after 2 s the player is expected to be dead and not yet respawned.
        // A deaths count of exactly 1 shows the killer registered a single death.
        Host.Seconds(2);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(1, SaveLoadManager.Instance.deaths);
    }
}
