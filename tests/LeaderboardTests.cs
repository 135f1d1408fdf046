/*
 * Checks the leaderboard screens against scores posted through the Steam client: the level time
 * board, the deaths board with the all-players total, and both credits scrollers. Scores are
 * posted by signing in as each user in turn, and the tests switch back to the default user before
 * building or refreshing a board. Boards are kept across scene loads so they still react to
 * presses after a load.
 */
using System.Linq;
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests : GameTest
{
    static ulong Score(string board, string user, int score)
    {
        // Signing in as user first makes the score that user's; the board sorts ascending, so
        // lower times rank first.
        Steam(user).GetLeaderboard(board, Client.LeaderboardSortMethod.Ascending).AddScore(true, score);
        // Returned so a test can match an avatar row against this user's id.
        return Client.Instance.SteamId;
    }

    T[] Rows<T>() where T : Component
    {
        // Ten rows, each on its own object, the most entries a board fills.
        return Enumerable.Range(0, 10).Select(i => Add<T>("Row")).ToArray();
    }

    TimeLeaderboard Times()
    {
        Steam();
        Add<SteamManager>("Steam");
        TimeLeaderboard board = Add<TimeLeaderboard>("Leaderboard");
        board.leaderboardName = "Level 1";
        board.nextLevel = "Level 2";
        board.avatar0 = Rows<SteamAvatar>();
        board.player0 = Rows<Text>();
        board.score0 = Rows<Text>();
        Go();
        // Keeps the board through the Restart, cancel and Open loads later in the test, so it
        // still reacts to presses after them.
        Object.DontDestroyOnLoad(board);
        return board;
    }

    [Fact]
    public void FriendsTimesShowFastestFirstTenAtMostWithDotsWhileLoadingAndTheButtonsLeave()
    {
        Score("Level 1", "Ann", 83450);
        ulong bob = Score("Level 1", "Bob", 65000);
        SaveLoadManager save = Save();
        save.levelSelectPosition = 2;
        SceneManager.LoadScene("Level 1");
        Host.Frame();
        TimeLeaderboard board = Times();

        // One frame after activation the fetch isn't back, and unfilled rows show a dot.
        Host.Frame();
        Assert.Equal(".", board.player0[2].text);
        Host.Frame();
        // Times read as milliseconds: 65000 is 65 s, shown as 1:5.00, and 83450 as 1:23.45, with
        // unpadded seconds; only two scores exist, so the third row is empty.
        Assert.Equal(new[] { "Bob", "Ann", "" }, board.player0.Take(3).Select(t => t.text));
        Assert.Equal(new[] { "1:5.00", "1:23.45" }, board.score0.Take(2).Select(t => t.text));
        Assert.Equal(bob, board.avatar0[0].SteamId);

        for (int i = 0; i < 9; i++)
        {
            Score("Level 1", "Friend " + i, 200000 + i);
        }
        Score("Level 1", "Cid", 5000);
        // Back to the default user before the press, since Score left the last poster signed in.
        Steam();
        Host.Press("LeaderboardFilter");
        Host.Frames(2);
        // Twelve times now exist: Cid at 5000, Bob, Ann and nine friends from 200000 (3:20.00).
        // Only ten rows fill, so row 9 holds Friend 6 and Friends 7 and 8 are dropped.
        Assert.Equal(new[] { "Cid", "Bob", "Ann", "Friend 0" }, board.player0.Take(4).Select(t => t.text));
        Assert.Equal("3:20.00", board.score0[3].text);
        Assert.Equal("Friend 6", board.player0[9].text);

        // Time is frozen before each press to show the button restores it.
        Time.timeScale = 0;
        Host.Press("Restart");
        Host.Frame();
        // Restart reloaded Level 1, set the level select position from 2 to 1 and restored the
        // time scale.
        Assert.Equal(1, save.levelSelectPosition);
        Assert.Equal(1, Time.timeScale);
        Host.Press("UICancel");
        Host.Frame();
        Time.timeScale = 0;
        Host.Press("Open");
        Host.Frame();
        // The starting load, Restart's reload, the cancel to the level select and Open's load of
        // nextLevel, in that order.
        Assert.Equal(new[] { "Level 1", "Level 1", "Level Select", "Level 2" }, loads);
        PlayerController player = Player();
        Go();
        Host.Hold("Move Horizontal", 1);
        Host.Frames(2);
        // The player moves after Open, so time runs again although it was frozen before the press.
        Assert.True(player.transform.position.x > 0);
    }

    [Fact]
    public void FinalCreditsUploadDeathsOnTheSecondCancelAndTheBoardsShowThem()
    {
        Score("FinishGameDeaths", "Ann", 12);
        // Set before switching back to the default user; the all-deaths text later shows both
        // values added, 1000 + 7.
        Client.Instance.Stats.Set("alldeaths", 1000);
        Steam().Stats.Set("alldeaths", 7);
        Save().deaths = 7;
        FinalCredits credits = Add<FinalCredits>("Credits");
        credits.creditsScroller = Make("Scroller").transform;
        credits.buttonsCanvas = Make("Buttons");
        Go();
        credits.buttonsCanvas.SetActive(false);
        // The first cancel only brings up the buttons; the second leaves for the main menu.
        Host.Press("UICancel");
        Host.Frame();
        Assert.True(credits.buttonsCanvas.activeSelf);
        Assert.Empty(loads);
        Host.Press("UICancel");
        Host.Frame();
        Assert.Equal("Main Menu", loads.Single());

        Add<SteamManager>("Steam");
        DeathsLeaderboard board = Add<DeathsLeaderboard>("Deaths");
        board.avatar = Rows<SteamAvatar>();
        board.player = Rows<Text>();
        board.score = Rows<Text>();
        AllPlayersDeaths all = Add<AllPlayersDeaths>("All");
        all.allDeaths = Add<Text>();
        Go();
        // Frames for both boards to fetch and fill.
        Host.Frames(3);
        Assert.Equal(new[] { "Player", "Ann", "" }, board.player.Take(3).Select(t => t.text));
        Assert.Equal(new[] { "7", "12" }, board.score.Take(2).Select(t => t.text));
        // n0 formats 1007 with the current culture's group separator and no decimals, e.g. 1,007.
        Assert.Equal(1007.ToString("n0"), all.allDeaths.text);
    }

    [Fact]
    public void CreditsScrollThenReturnToTheMenuWithTheCakeAchievement()
    {
        Client steam = Steam();
        Save();
        CreditsManager credits = Add<CreditsManager>("Credits");
        credits.creditsScroller = Make("Scroller").transform;
        credits.delayTime = 1;
        Go();
        // Half of the one-second delay: the scroller has reached y 100, compared to zero decimal
        // places.
        Host.Seconds(0.5f);
        Assert.Equal(100, credits.creditsScroller.position.y, 0);
        Host.Seconds(0.6f);
        // Past the delay, the menu has loaded and the CAKE achievement is set.
        Assert.Equal("Main Menu", loads.Single());
        Assert.True(steam.Achievements.IsUnlocked("CAKE"));

        FinalCredits final = Add<FinalCredits>("Final");
        final.creditsScroller = Make("Final Scroller").transform;
        final.duration = 6;
        Go();
        // With a six-second duration the scroller still sits at 0 at 4.9 s and has moved by 5.1 s;
        // the second load follows by 6.1 s.
        Host.Seconds(4.9f);
        Assert.Equal(0, final.creditsScroller.position.y);
        Host.Seconds(0.2f);
        Assert.True(final.creditsScroller.position.y > 0);
        Host.Seconds(1);
        Assert.Equal(2, loads.Count);
    }
}
