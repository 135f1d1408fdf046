/*
 * Tests for the audio manager and the intro and end-screen behaviours. Each test builds objects
 * with the GameTest helpers, advances the game through Host frames or seconds, and checks the
 * AudioSource state, which sounds were played and which scenes were asked to load. Timings in the
 * asserts are chosen just past the thresholds the behaviours are expected to use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AudioTests : GameTest
{
    [Fact]
    public void MenuTrackThenAPlaylistThatWrapsAndSoundsByName()
    {
        AudioManager audio = Audio();
        AudioSource music = audio.GetComponent<AudioSource>();
        // One frame must be enough for the menu track to be assigned, set to loop and started.
        Host.Frame();
        Assert.True(music.clip == audio.mainMenuMusic && music.loop && music.isPlaying);

        audio.PlayOST();
        // Only changes of track are recorded, so a track that lasts many frames counts once.
        // Frames whose clip is not in ost (index -1) are skipped.
        List<int> played = new List<int>();
        for (int i = 0; i < 250; i++)
        {
            Host.Frame();
            int track = System.Array.IndexOf(audio.ost, music.clip);
            if (track >= 0 && (played.Count == 0 || played[played.Count - 1] != track))
            {
                played.Add(track);
            }
        }
        // With three tracks the order must wrap: 0, 1, 2, 0, and so on. A sequence such as [1, 2,
        // 0, 1] passes, because (2 + 1) % 3 is 0. At least four changes within 250 frames are
        // required, so the playlist must actually advance and wrap.
        Assert.True(played.Count >= 4);
        for (int i = 1; i < played.Count; i++)
        {
            Assert.Equal((played[i - 1] + 1) % 3, played[i]);
        }

        audio.PlaySound("Key");
        // An unknown sound name must not throw; only "Key" is checked afterwards.
        audio.PlaySound("No such sound");
        Assert.True(Played("Key"));
        audio.MutePlaying();
        Assert.True(music.mute);
        audio.StopOSTFin();
        // StopOSTFin may fade out rather than stop at once, so the check waits two seconds before
        // expecting silence.
        Host.Seconds(2);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void MuteFollowsTheObjectAndButtonsSoundButTheFirstSelection()
    {
        AudioSource music = Audio().GetComponent<AudioSource>();
        GameObject mute = Make("Mute");
        mute.AddComponent<MuteSoundEnable>();
        IgnoreFirstSound menu = Add<IgnoreFirstSound>("Menu");
        ButtonSound button = Add<ButtonSound>("Button");
        Go();
        // The active Mute object mutes the music once Go has run.
        Assert.True(music.mute);
        // No frame passes before the next assert, so deactivating the object must itself unmute
        // the music.
        mute.SetActive(false);
        Assert.False(music.mute);

        // The first selection is silent and the second plays "UI"; submitting a ButtonSound plays
        // "UI1".
        menu.OnSelect(new BaseEventData());
        Assert.False(Played("UI"));
        menu.OnSelect(new BaseEventData());
        Assert.True(Played("UI"));
        button.OnSubmit(new BaseEventData());
        Assert.True(Played("UI1"));
    }

    [Fact]
    public void IntroAdvancesEveryFiveSecondsThenStartsTheLevel()
    {
        AudioSource music = Audio().GetComponent<AudioSource>();
        Intro intro = Add<Intro>("Intro");
        intro.gameObject.AddComponent<SpriteRenderer>();
        intro.cadres = new[] { new Sprite("0"), new Sprite("1"), new Sprite("2"), new Sprite("3") };
        intro.nextLevel = "Level 1";
        Go();
        // At 5.1 s the intro has moved from frame "0" to frame "1", and the music stays off during
        // the intro.
        Host.Seconds(5.1f);
        Assert.Equal("1", intro.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(music.isPlaying);
        // By 20.1 s in total the intro has asked to load its nextLevel. About 0.3 s later a track
        // from ost is playing.
        Host.Seconds(15);
        Assert.Equal("Level 1", loads[0]);
        Host.Seconds(0.3f);
        Assert.Contains(music.clip, AudioManager.Instance.ost);
    }

    [Fact]
    public void FinShowsTheAllDonutsFrameAndTheDeathsAndCancelLeaves()
    {
        Audio();
        SaveLoadManager save = Save();
        // The test expects 25 donuts to select the allDonut frame, which is shown at 15.1 s.
        save.donuts = 25;
        save.deaths = 9;
        Fin fin = Add<Fin>("Fin");
        SpriteRenderer frame = fin.gameObject.AddComponent<SpriteRenderer>();
        fin.cadres = new[] { new Sprite("0"), new Sprite("1"), new Sprite("2"), new Sprite("3"), new Sprite("4") };
        fin.allDonut = new Sprite("All donuts");
        fin.deathsCounter = Add<Text>();
        fin.nextLevel = "Main Menu";
        Go();
        Host.Seconds(15.1f);
        Assert.Equal("All donuts", frame.sprite.name);
        // Five seconds later the deaths text reads "DEATHS: 9", taken from the save. Pressing
        // UICancel and running one frame loads nextLevel.
        Host.Seconds(5);
        Assert.Equal("DEATHS: 9", fin.deathsCounter.text);
        Host.Press("UICancel");
        Host.Frame();
        Assert.Equal("Main Menu", loads[0]);
    }
}
