/*
 * Drives the player through movement, jumping, vibration, the fart attack and the pause menu.
 * Input goes through Host presses and held axes, and each check runs after the frames that let the
 * player react.
 */
using Rewired;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void PlayerMovesJumpsOnceMoreInTheAirLandsAndABouncerGivesTheJumpBack()
    {
        Save();
        Audio();
        PlayerController player = Player();
        player.gameObject.AddComponent<Immortality>();
        // Ground 20 wide at y -1 has its top at -0.5, where the player's 1 by 1 box bottoms out,
        // so a landed body rests at y 0.
        Box(Add<BoxCollider2D>("Ground", 0, -1, layer: 8), false, 20);
        Bouncer bouncer = Box(Add<Bouncer>("Bouncer", 10, 10), false);
        Animator animator = bouncer.gameObject.AddComponent<Animator>();
        Go();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // Gravity is turned on only after activation, since Body set it to 0.
        body.gravityScale = 1;
        // P toggles the player's tag: first to Untagged, then back to Player.
        Host.Press(KeyCode.P);
        Host.Frame();
        Assert.Equal("Untagged", player.tag);
        Host.Press(KeyCode.P);
        Host.Frame();
        Assert.Equal("Player", player.tag);

        Host.Hold("Move Horizontal", -1);
        Host.Frames(3);
        Assert.True(player.transform.position.x < 0);
        // Facing left flips the x scale to -1.
        Assert.Equal(-1, player.transform.localScale.x);

        Host.Hold("Move Horizontal", 0);
        // Run twice so the second pass proves landing gave both jumps back.
        for (int landing = 0; landing < 2; landing++)
        {
            // Three seconds to fall and settle on the ground.
            Host.Seconds(3);
            Assert.Equal(0, body.position.y, 3);
            Host.Press("Jump");
            Host.Frames(4);
            // Four frames after the first jump the body rises faster than 9 with the air jump
            // unused.
            Assert.True(body.velocity.y > 9 && !player.doubleJumped);
            Host.Press("Jump");
            Host.Frame();
            Assert.True(player.doubleJumped);
            Host.Press("Jump");
            Host.Frame();
            // A third press in the air adds no lift, so upward speed stays under 10.
            Assert.True(body.velocity.y < 10);
        }

        // Moving the bouncer from 10,10 onto the player restores the air jump, plays its animation
        // state and its sound.
        bouncer.transform.position = player.transform.position;
        Host.Frame();
        Assert.False(player.doubleJumped);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Bouncer Jump"));
        Assert.True(Played("Bouncer"));
    }

    [Fact]
    public void PadRumblesAtRisingStrengthsOnlyWhileVibrationIsOn()
    {
        SaveLoadManager save = Save();
        PlayerController player = Player();
        Go();
        Joystick pad = Host.AttachJoystick("Pad");

        player.VibrationLow();
        float low = pad.GetVibration(0);
        player.VibrationMedium();
        float medium = pad.GetVibration(0);
        player.VibrationHight();
        // VibrationHight, as named, must give the strongest rumble on motor 0.
        Assert.True(0 < low && low < medium && medium < pad.GetVibration(0));

        save.gamepadVibration = false;
        player.VibrationLow();
        // With vibration off the same call no longer sets the low strength.
        Assert.NotEqual(low, pad.GetVibration(0));
    }

    [Fact]
    public void FartSpawnsAtThePlayerAndKillsAnEnemy()
    {
        Save();
        Audio();
        Facepunch.Steamworks.Client steam = Steam();
        PlayerController player = Player();
        // Built by hand, without Marker, so Marker.made counts only the blood copies.
        GameObject fart = new GameObject("Fart");
        fart.SetActive(false);
        Box(fart.AddComponent<Fart>());
        player.fart = Host.Prefab(fart);
        // At x 0.8 the enemy's 1 by 1 box overlaps a fart spawned at the player's 0.
        EnemyHealthManager enemy = Box(Add<EnemyHealthManager>("Enemy", 0.8f, 0, "Enemy"), false);
        Body(enemy);
        // One hit of health, so a single fart kills it.
        enemy.enemyHealth = 1;
        enemy.deathEffect = Prefab("Blood");
        Go();

        Host.Press("Fart");
        Host.Frames(3);
        Assert.True(Played("Fart"));
        Assert.False(enemy.gameObject.activeSelf);
        // Exactly one death effect was spawned.
        Assert.Single(Marker.made);
        Assert.Equal(1, SaveLoadManager.Instance.kills);
        Assert.Equal(1, steam.Stats.GetInt("kills"));
        Assert.True(steam.Achievements.IsUnlocked("FART"));
    }

    [Fact]
    public void PauseStopsTimeAndShowsTheMenuUntilPressedAgain()
    {
        PauseMenu pause = Add<PauseMenu>("Pause");
        pause.pauseMenu = Make("Menu");
        Go();
        // Hidden after activation so the first press must show it.
        pause.pauseMenu.SetActive(false);

        Host.Press("Pause");
        Host.Frame();
        Assert.True(PauseMenu.isPaused && pause.pauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Press("Pause");
        Host.Frame();
        Assert.False(PauseMenu.isPaused || pause.pauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}
