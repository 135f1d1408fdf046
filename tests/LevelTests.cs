/*
 * Plays through level pieces with a player, a save manager and often Steam: donuts and
 * collectables, the key and exit, the timer text, level select unlocking and music, the statistics
 * screen and the two secret exits. Most checks read the save manager's fields, and one rereads the
 * file with LoadFile so it tests what was written. Touches are made by moving the player onto an
 * object between frames; moving it off first makes the next touch a fresh entry.
 */
using System.Linq;
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    LevelLoader Exit(float x)
    {
        // A trigger exit at x that unlocks level 2, sets the level select position to 3 and posts
        // to the Level 1 board; the caller activates it with Go.
        LevelLoader exit = Box(Add<LevelLoader>("Exit", x));
        exit.timerText = Add<Text>("Timer");
        exit.grate = Make("Grate", x).transform;
        exit.grate.parent = exit.transform;
        exit.levelToLoad = "Level 2";
        exit.unlockLevel = 2;
        exit.levelSelectPosition = 3;
        exit.leaderboardName = "Level 1";
        exit.leaderboardCanvas = Make("Leaderboard");
        return exit;
    }

    [Fact]
    public void KeyRaisesTheGrateAndTheExitSavesUploadsTheTimeAndShowsTheLeaderboard()
    {
        Save();
        Audio();
        Add<SteamManager>("Steam").appId = 1;
        PlayerController player = Player();
        PickUpDonuts donut = Box(Add<PickUpDonuts>("Donut", 1.5f));
        donut.donutIndex = 4;
        Collectable collectable = Box(Add<Collectable>("Collectable", 3));
        collectable.collectableIndex = 2;
        Box(Add<KeyOpen>("Key", 4.5f));
        LevelLoader exit = Exit(7);
        // With both flags and scripts set, the save checked later holds the donut and the
        // collectable.
        exit.donut = exit.collectable = true;
        exit.donutsScript = donut;
        exit.collectableScript = collectable;
        Go();
        // Hidden after activation so showing it marks the end of the run.
        exit.leaderboardCanvas.SetActive(false);

        Host.Hold("Move Horizontal", 1);
        // Walking right passes the donut at 1.5, the collectable at 3 and the key at 4.5 before
        // the exit at 7; the 200-frame cap stops a run that never ends.
        for (int i = 0; i < 200 && !exit.leaderboardCanvas.activeSelf; i++)
        {
            Host.Frame();
        }
        Assert.True(exit.leaderboardCanvas.activeSelf);
        // The key raised the grate 2 units above the exit.
        Assert.Equal(new Vector3(0, 2, 0), exit.grate.localPosition);
        Assert.Equal("", exit.timerText.text);
        Assert.True(Played("Key") && Played("Level Complete"));
        // Finishing freezes time and disables the player.
        Assert.Equal(0, Time.timeScale);
        Assert.False(player.enabled);

        SaveLoadManager save = SaveLoadManager.Instance;
        // Reread from disk so the asserts check the saved file: openLevel from unlockLevel 2,
        // position 3, and one of each pickup.
        save.LoadFile();
        Assert.Equal(new[] { 2, 3, 1, 1 }, new[] { save.openLevel, save.levelSelectPosition, save.donuts, save.colllectables });
        Assert.True(save.pickUpDonuts[4] && save.pickUpCollectable[2]);
        Leaderboard board = Client.Instance.GetLeaderboard("Level 1");
        board.FetchScores(Leaderboard.RequestType.Global, 1, 10);
        // Update lets the fetch return before Results is read; the posted time, in milliseconds,
        // falls between 1 and 2 seconds.
        Client.Instance.Update();
        Assert.InRange(board.Results.Single().Score, 1000, 2000);
    }

    [Fact]
    public void TimerShowsUnpaddedSecondsAndTheExitNeedsTheKeyAndLoadsTheNextLevelWithoutTimes()
    {
        Save().playWithTime = false;
        Steam();
        PlayerController player = Player();
        LevelLoader exit = Exit(0);
        Go();
        // 65.5 s shows as 1:5.50: one minute, then seconds without a leading zero.
        Host.Seconds(65.5f);
        Assert.Equal("1:5.50", exit.timerText.text);
        // The player overlaps the exit from the start, but without the key nothing loads.
        Assert.Empty(loads);
        exit.findKey = true;
        // Stepping away and back makes a new entry now that findKey is set.
        player.transform.position = Vector3.right * 10;
        Host.Frame();
        player.transform.position = Vector3.zero;
        Host.Frame();
        // With playWithTime off the exit loads the next level directly.
        Assert.Equal("Level 2", loads.Single());
    }

    [Fact]
    public void LevelSelectUnlocksUpToProgressAndLoadsLevelsWithTheSoundtrack()
    {
        SaveLoadManager save = Save();
        save.openLevel = 2;
        AudioSource music = Audio().GetComponent<AudioSource>();
        // Frozen and paused beforehand to show the level select undoes both.
        Time.timeScale = 0;
        PauseMenu.isPaused = true;
        LevelSelect select = Add<LevelSelect>("Level Select");
        select.levelNumbers = new[] { 1, 2, 3 };
        select.levelUnlocked = new bool[3];
        select.locks = new[] { Make("Lock"), Make("Lock"), Make("Lock") };
        select.menuQuit = "Main Menu";
        Go();
        // Kept across the load so it still handles the cancel afterwards.
        Object.DontDestroyOnLoad(select);

        Host.Frame();
        // openLevel 2 unlocks levels 1 and 2, and only level 3 keeps its lock shown.
        Assert.Equal(new[] { true, true, false }, select.levelUnlocked);
        Assert.Equal(new[] { false, false, true }, select.locks.Select(l => l.activeSelf));
        Assert.Equal(1, Time.timeScale);
        Assert.False(PauseMenu.isPaused);

        select.SavePosition(4);
        Assert.Equal(4, save.levelSelectPosition);
        select.LevelLoad("Level 2");
        // The load waits a short delay, so 0.3 s pass before checking.
        Host.Seconds(0.3f);
        Assert.Equal("Level 2", loads.Single());
        // After a level loads, the music is one of the soundtrack clips.
        Assert.Contains(music.clip, AudioManager.Instance.ost);

        Host.Press("UICancel");
        Host.Frame();
        // Cancel goes to menuQuit and switches back to the menu music.
        Assert.Equal("Main Menu", loads.Last());
        Assert.Equal(AudioManager.Instance.mainMenuMusic, music.clip);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void ADonutIsSavedOnlyAfterATouchAndOnlyOnceAndStaysHiddenAfter()
    {
        SaveLoadManager save = Save();
        Client steam = Steam();
        PlayerController player = Player(10);
        PickUpDonuts donut = Box(Add<PickUpDonuts>("Donut"));
        donut.donutIndex = 7;
        Go();
        Host.Frame();
        // A call before any touch saves nothing.
        donut.PickUp();
        Assert.Equal(0, save.donuts);

        player.transform.position = Vector3.zero;
        Host.Frame();
        Assert.False(donut.gameObject.activeSelf);
        // Repeated calls after the touch still count only one donut.
        donut.PickUp();
        donut.PickUp();
        Assert.Equal(1, save.donuts);
        Assert.True(save.pickUpDonuts[7]);
        Assert.Equal(1, steam.Stats.GetInt("DONUTS"));

        PickUpDonuts again = Add<PickUpDonuts>("Donut");
        again.donutIndex = 7;
        Go();
        // A new donut with an already saved index hides on activation, before any frame runs.
        Assert.False(again.gameObject.activeSelf);
    }

    [Fact]
    public void CollectablesAndDonutsShowInTheStatisticsAndSteam()
    {
        SaveLoadManager save = Save();
        save.donuts = 3;
        save.deaths = 12;
        save.openLevel = 5;
        Client steam = Steam();
        Player();
        Collectable collectable = Box(Add<Collectable>("Collectable"));
        collectable.collectableIndex = 5;
        Go();
        // The player at 0 touches the collectable at 0 within these frames.
        Host.Frames(2);
        Assert.False(collectable.gameObject.activeSelf);
        collectable.PickUp();
        Assert.Equal(1, steam.Stats.GetInt("COLLECTABLES"));

        FindCollect found = Add<FindCollect>("Found");
        found.collectableIndex = 5;
        FindCollect missing = Add<FindCollect>("Missing");
        missing.collectableIndex = 6;
        found.gameObject.AddComponent<Image>();
        missing.gameObject.AddComponent<Image>();
        Statistics statistics = Add<Statistics>("Statistics");
        statistics.donuts = Add<Text>();
        statistics.collectables = Add<Text>();
        statistics.progress = Add<Text>();
        Text deaths = Add<Text>();
        deaths.gameObject.AddComponent<DieStatNew>();
        Add<CollectScene>();
        Go();
        Host.Frame();
        // A saved index shows at full alpha and an unsaved one at 100/255, about 0.392, checked to
        // three decimals.
        Assert.Equal(1, found.GetComponent<Image>().color.a);
        Assert.Equal(100 / 255f, missing.GetComponent<Image>().color.a, 3);
        Assert.Equal("Completed: 8%", statistics.progress.text);
        Assert.Equal("Donuts: 3/25", statistics.donuts.text);
        // Totals of 25 donuts and 18 collectables fit the highest indices SaveTests writes, 24 and
        // 17.
        Assert.Equal("Collectables: 1/18", statistics.collectables.text);
        Assert.Equal("12", deaths.text);
        // The DONUTS stat now matches the saved count of 3.
        Assert.Equal(3, steam.Stats.GetInt("DONUTS"));
    }

    [Fact]
    public void SecretsOpenTheirScenesWithTheDonut()
    {
        Client steam = Steam();
        Save();
        PlayerController player = Player();
        PickUpDonuts donut = Box(Add<PickUpDonuts>("Donut"));
        Secret1 secret = Body(Box(Add<Secret1>("Secret", 5))).GetComponent<Secret1>();
        secret.gameObject.AddComponent<SpriteRenderer>().enabled = false;
        secret.donutsScript = donut;
        // Ground sits at x 10 at first, away from the secret at 5.
        SpriteRenderer ground = Box(Add<SpriteRenderer>("Ground", 10, 0, layer: 8));
        Go();
        Host.Frame();
        // Reaching the secret with no ground on it loads nothing.
        player.transform.position = secret.transform.position;
        Host.Frame();
        Assert.Empty(loads);

        // With ground moved onto the secret, the player steps off and back so the next touch is a
        // fresh entry; the hidden sprite shows in between.
        ground.transform.position = secret.transform.position;
        player.transform.position = Vector3.zero;
        Host.Frame();
        Assert.True(secret.GetComponent<SpriteRenderer>().enabled);
        player.transform.position = secret.transform.position;
        Host.Frame();
        Assert.Equal("Secret 1", loads.Single());
        Assert.True(steam.Achievements.IsUnlocked("DELEVEL"));
        Assert.Equal(1, SaveLoadManager.Instance.donuts);

        // A second player and a Secret2 both at 0 touch on the first frame; its donut script has
        // no collider.
        player = Player();
        Secret2 second = Box(Add<Secret2>("Secret"));
        second.donutsScript = Add<PickUpDonuts>("Donut");
        Go();
        Host.Frame();
        Assert.Equal("Secret 2", loads.Last());
        Assert.True(steam.Achievements.IsUnlocked("GOODLVL"));
    }
}
