/*
 * Tests for enemies. They build a patrolling enemy, a flying chaser, a bomber, timed cannons and a
 * boss. Time is run in seconds or frames, and the checks cover facing (the sign of localScale),
 * velocities, counts of spawned shots and what the boss's death unlocks.
 */
using System.Linq;
using Facepunch.Steamworks;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Gravity is turned off on the shot prefab so a launched shot keeps the velocity the shooter
    /// gave it.
    /// </summary>
    GameObject Bullet(string name)
    {
        GameObject bullet = Prefab(name);
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        return bullet;
    }

    /// <summary>
    /// Counts spawned copies by the "(Clone)" suffix, which Instantiate adds to a copy's name.
    /// Objects made directly with the plain name, like the boss test's balls, are not counted.
    /// </summary>
    static int Shots(string name)
    {
        return Marker.made.Count(m => m.name == name + "(Clone)");
    }

    [Fact]
    public void EnemiesPatrolToTheEdgeChaseAndShootWhatTheySee()
    {
        PlayerController player = Player(6);
        // The ground is on layer 8. whatIsWall is 1 << 8 = 256, so the patrol's checks see only
        // that layer.
        Box(Add<BoxCollider2D>("Ground", 0, -1, layer: 8), false, 6);
        EnemyPatrol patrol = Add<EnemyPatrol>("Patrol");
        Body(patrol);
        patrol.moveSpeed = 2;
        patrol.moveRight = true;
        patrol.wallCheckRadius = 0.1f;
        patrol.whatIsWall = 1 << 8;
        patrol.wallCheck = Make("Wall Check", -0.6f, 0).transform;
        patrol.edgeCheck = Make("Edge Check", -0.6f, -0.6f).transform;
        // Both checks are placed at world positions first and then parented; the parent setter
        // keeps those world positions.
        patrol.wallCheck.parent = patrol.edgeCheck.parent = patrol.transform;

        FlyingEnemy bat = Add<FlyingEnemy>("Bat", 8, 5);
        Body(bat);
        bat.player = player.transform;

        Bomber bomber = Add<Bomber>("Bomber", 0, 3);
        bomber.target = player.transform;
        bomber.firePoint = bomber.transform;
        bomber.bullet = Bullet("Bomb");
        bomber.startTimeBtwShots = 0.1f;
        // The wall at (3, 2) is expected to block the bomber's view from (0, 3) to the player, so
        // no bomb is fired until it is deactivated.
        GameObject wall = Make("Wall", 3, 2);
        Box(wall.transform, false);

        ProjectileShooting cannon = Add<ProjectileShooting>("Cannon", 0, 10);
        cannon.firePoint = cannon.transform;
        cannon.bullet = Bullet("Ball");
        cannon.startDelay = 0.5f;
        Go();

        // With startDelay 0.5, the cannon has fired exactly one ball by 0.6 s, moving at 14 on x
        // (checked to 3 decimal places).
        Host.Seconds(0.6f);
        Assert.Equal(1, Shots("Ball"));
        Assert.Equal(14, Marker.made.First(m => m.name == "Ball(Clone)").GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(0, Shots("Bomb"));
        // A localScale x of -1 on the patrol and the bat is the flipped facing the test expects at
        // this point.
        Assert.Equal(new Vector3(-1, 1, 1), patrol.transform.localScale);
        Assert.Equal(-1, bat.transform.localScale.x);

        wall.SetActive(false);
        Host.Seconds(0.5f);
        Assert.True(Shots("Bomb") > 0);
        // After another second the patrol faces +1 and moves left. The cannon has fired its second
        // ball by 2.1 s.
        Host.Seconds(1);
        Assert.Equal(new Vector3(1, 1, 1), patrol.transform.localScale);
        Assert.True(patrol.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(2, Shots("Ball"));
    }

    [Fact]
    public void TheBossTurnsAtWallsDropsSpikesAndItsDeathOpensTheLastLevel()
    {
        Client steam = Steam();
        SaveLoadManager save = Save();
        // openLevel starts at 40 so the later check of 51 shows the boss's death changed it.
        save.openLevel = 40;
        Player(-20);
        CameraShaker shaker = Add<CameraShaker>("Camera");
        BossSpikes spikes = Add<BossSpikes>("Spikes");
        for (int i = 0; i < 4; i++)
        {
            spikes.spikesRB.Add(Body(Make("Spike", 10 + i, 10).transform));
        }
        ProjectileShooting shooter = Add<ProjectileShooting>("Cannon");
        shooter.firePoint = shooter.transform;
        shooter.bullet = Bullet("Ball");
        Boss boss = Box(Add<Boss>("Boss"), false);
        Body(boss);
        boss.gameObject.AddComponent<SpriteRenderer>();
        Animator animator = boss.gameObject.AddComponent<Animator>();
        boss.bossSpikes = spikes;
        boss.deathParticle = Prefab("Blood");
        boss.moveTime = 0;
        boss.health = 2;
        // A wall on layer 11 at x = -3. Within 0.5 s the boss is expected to reach it, turn to
        // moveRight, shake the camera, play "Confuse", speed up to 6 and drop two of its four
        // spikes from spikesRB.
        Box(Add<SpriteRenderer>("Wall", -3, 0, layer: 11));
        Go();

        Host.Seconds(0.5f);
        Assert.True(boss.moveRight && shaker.shouldShake);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Confuse"));
        Assert.Equal(6, boss.moveSpeed);
        Assert.Equal(2, spikes.spikesRB.Count);

        // Two balls on layer 12 are placed at the boss's current x, one every two frames, matching
        // its health of 2. The boss must then be gone.
        for (int i = 0; i < 2; i++)
        {
            Box(Body(Make("Ball", boss.transform.position.x, 0, layer: 12).transform), false);
            Go();
            Host.Frames(2);
        }
        Assert.True(boss == null);
        // The boss's death sets openLevel to 51, unlocks the "HERO" achievement and, within 3 s,
        // loads "Fin" as the only scene load.
        Assert.Equal(51, save.openLevel);
        Assert.True(steam.Achievements.IsUnlocked("HERO"));
        Host.Seconds(3);
        Assert.Equal("Fin", loads.Single());
        // The cannon here has no startDelay set and is still expected to have fired no ball by the
        // end.
        Assert.Equal(0, Shots("Ball"));
    }
}
