/*
 * Exercises in-game UI and camera components under a simulated host. Each test adds components,
 * calls Go to start them, then steps the host by frames, seconds or simulated presses and asserts
 * on the state that results. The cases cover input prompts that follow the last device used, the
 * DualShock light, picking the system language on first start, the player name source, camera
 * follow and scaling, zoom, shake, a timed fade and an eye that tracks the player.
 */
using System;
using System.Globalization;
using Facepunch.Steamworks;
using Rewired;
using Rewired.ControllerExtensions;
using SunCubeStudio.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : GameTest
{
    [Fact]
    public void PromptsFollowTheLastUsedDeviceAndTheDualShockLights()
    {
        Joystick dualShock = Host.AttachJoystick("Sony DualShock 4");
        Joystick pad = Host.AttachJoystick("Gamepad");
        // Sprite order lines up with the devices array below: index 0 is the generic pad, 1 the
        // DualShock and 2 the keyboard.
        Sprite[] sprites = { new Sprite("Pad"), new Sprite("DualShock"), new Sprite("Keys") };
        ButtonType button = Add<ButtonType>("Button");
        SpriteRenderer renderer = button.gameObject.AddComponent<SpriteRenderer>();
        button.controllerButton = sprites[0];
        button.dualshockButton = sprites[1];
        button.keyboardButton = sprites[2];
        UIButtonType prompt = Add<UIButtonType>("Prompt");
        Image image = prompt.gameObject.AddComponent<Image>();
        prompt.uIControllerButton = sprites[0];
        prompt.uIDualshockButton = sprites[1];
        prompt.uIKeyboardButton = sprites[2];
        UIArrayButtons array = Add<UIArrayButtons>("Prompts");
        array.uISprite = new[] { Add<Image>("Image") };
        array.uIControllerButton = new[] { sprites[0] };
        array.uIDualshockButton = new[] { sprites[1] };
        array.uIKeyboardButton = new[] { sprites[2] };
        // A Color32 channel of 255 is 1 as a float, so this red is asserted as Color(1, 0, 0, 1)
        // on the DualShock extension.
        Add<DS4>("Light").dS4LightColor = new Color32(255, 0, 0, 255);
        Go();

        Host.Frame();
        // No sprite is set until some device presses a button.
        Assert.Null(renderer.sprite);
        Assert.Equal(new Color(1, 0, 0, 1), dualShock.GetExtension<DualShock4Extension>().lightColor);
        // A null device stands for a press with no joystick, so the keyboard sprite is expected.
        Controller[] devices = { pad, dualShock, null };
        for (int i = 0; i < 3; i++)
        {
            Host.Press("Jump", devices[i]);
            Host.Frame();
            Assert.Same(sprites[i], renderer.sprite);
            Assert.Same(sprites[i], image.sprite);
            Assert.Same(sprites[i], array.uISprite[0].sprite);
        }
    }

    [Fact]
    public void FirstStartTakesTheSystemLanguageOnlyOnceAndTheNameComesFromSteam()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            Save();
            SteamName offline = Add<SteamName>("Name");
            offline.playerName = Add<Text>();
            CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
            Add<SystemLanguage>("Language");
            Go();
            // Starting under uk-UA selects "Ukrainian".
            Assert.Equal("Ukrainian", LocalizationService.Instance.Localization);
            Host.Frame();

            Steam("Ann");
            // A second start under de-DE must leave the earlier choice unchanged.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            Add<SystemLanguage>("Language");
            SteamName online = Add<SteamName>("Name");
            online.playerName = Add<Text>();
            Go();
            Host.Frame();
            Assert.Equal("Ukrainian", LocalizationService.Instance.Localization);
            // The component added before Steam was set up shows the upper-cased OS user name,
            // while the later one shows the Steam name upper-cased.
            Assert.Equal(Environment.UserName.ToUpper(), offline.playerName.text);
            Assert.Equal("ANN", online.playerName.text);
        }
        finally
        {
            // Restores the culture so other tests are not affected.
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void CamerasFollowScaleZoomShakeAndFade()
    {
        GameObject player = Make("Player", 3, 4);
        CameraController follow = Add<CameraController>("Camera", 0, 0);
        follow.player = player;
        follow.xOffset = 1;
        ScaleWidthCamera scale = Add<ScaleWidthCamera>("Scaled");
        scale.gameObject.AddComponent<Camera>();
        ZoomCamera zoom = Add<ZoomCamera>("Zoom");
        Camera lens = zoom.gameObject.AddComponent<Camera>();
        CameraShaker shaker = Add<CameraShaker>("Shaker", 2, 2);
        AlphaByTime fade = Add<AlphaByTime>("Fade");
        fade.gameObject.AddComponent<Image>();
        WatchEye eye = Add<WatchEye>("Eye");
        eye.target = player.transform;
        Go();

        Host.Frame();
        // A player at (3, 4) plus xOffset 1 puts the camera at (4, 4, 0).
        Assert.Equal(new Vector3(4, 4, 0), follow.transform.position);
        Assert.Equal(10.91f, scale.GetComponent<Camera>().orthographicSize, 3);
        // The direction (3, 4) has length 5, so the unit vector toward the player is (0.6, 0.8).
        Assert.Equal(new Vector3(0.6f, 0.8f, 0), eye.transform.right);

        Host.Press(KeyCode.KeypadPlus);
        Host.Frame();
        Host.Press(KeyCode.L);
        Host.Frame();
        Assert.Equal(4, lens.orthographicSize);
        Assert.Equal(1, zoom.transform.position.x);

        shaker.shouldShake = true;
        Host.Frame();
        Assert.NotEqual(new Vector3(2, 2, 0), shaker.transform.position);
        // Half a second later the shake has ended, the start position is restored and the flag is
        // cleared.
        Host.Seconds(0.5f);
        Assert.Equal(new Vector3(2, 2, 0), shaker.transform.position);
        Assert.False(shaker.shouldShake);

        Host.Seconds(5);
        // Unity's overloaded == reports a destroyed object as null, which a plain null check would
        // not detect.
        Assert.True(fade == null);
    }
}
