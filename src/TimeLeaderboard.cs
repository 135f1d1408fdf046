/*
 * Shows up to ten friends' times from the Steam leaderboard named leaderboardName, sorted
 * ascending and stored in milliseconds. It also handles the results-screen buttons: UICancel opens
 * Level Select, Restart reloads the current scene, Open loads nextLevel and LeaderboardFilter
 * fetches friends' scores again. The first fetch is guarded by loaded. Loading dots show while a
 * query runs, and a finished query with no results is fetched again on the next frame.
 */
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

public class TimeLeaderboard : MonoBehaviour
{
    public SteamAvatar[] avatar0;
    public Text[] player0;
    public Text[] score0;

    private float loadingTime;

    public string leaderboardName;

    Facepunch.Steamworks.Leaderboard leaderBoard;
    private bool loaded;

    public string nextLevel;

    private Player playerRew;

    /// <summary>
    /// Scratch buffers for one row each, sized to the fetch limit of ten.
    /// </summary>
    private float[] formatedTime = new float[10];
    private string[] minutes = new string[10];
    private string[] seconds = new string[10];

    private void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    // Start is called before the first frame update
    void Start()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            leaderBoard = Facepunch.Steamworks.Client.Instance.GetLeaderboard(leaderboardName, Facepunch.Steamworks.Client.LeaderboardSortMethod.Ascending, Facepunch.Steamworks.Client.LeaderboardDisplayType.TimeMilliSeconds);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (leaderBoard != null)
        {
            if (!loaded)
            {
                leaderBoard.FetchScores(Facepunch.Steamworks.Leaderboard.RequestType.Friends, 0, 10);
                loaded = true;
            }

            if (leaderBoard.IsQuerying)
            {
                for (int i = 0; i < player0.Length; i++)
                {
                    // loadingTime keeps growing while a query runs, so the rows show one dot, then
                    // two, then three after 0.4 s.
                    if (loadingTime <= 0.2f)
                    {
                        player0[i].text = ".";
                    }
                    else if (loadingTime >= 0.4f)
                    {
                        player0[i].text = "...";
                    }
                    else
                    {
                        player0[i].text = "..";
                    }
                }

                loadingTime += Time.deltaTime;
            }
            else if (leaderBoard.Results != null)
            {
                // With more than ten results, only the first ten rows are written, which matches
                // the ten-entry buffers.
                if (leaderBoard.Results.Length > 10)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        player0[i].text = leaderBoard.Results[i].Name;
                        avatar0[i].Fetch(leaderBoard.Results[i].SteamId);
                        formatedTime[i] = leaderBoard.Results[i].Score;
                        // Score is in milliseconds. For example, 83450 gives 83450/1000/60 = 1
                        // minute with integer division, and 83.45 % 60 = 23.45 seconds, shown as
                        // 1:23.45. Under ten seconds the seconds keep one leading digit, as in
                        // 1:05 showing as 1:5.00.
                        minutes[i] = ((int)formatedTime[i] / 1000 / 60).ToString();
                        seconds[i] = ((formatedTime[i] / 1000f) % 60).ToString("f2");
                        score0[i].text = minutes[i] + ":" + seconds[i];
                    }
                }
                else
                {
                    // From here on, player0, avatar0 and score0 need at least as many entries as
                    // there are results.
                    for (int i = 0; i < leaderBoard.Results.Length; i++)
                    {
                        player0[i].text = leaderBoard.Results[i].Name;
                        avatar0[i].Fetch(leaderBoard.Results[i].SteamId);
                        formatedTime[i] = leaderBoard.Results[i].Score;
                        minutes[i] = ((int)formatedTime[i] / 1000 / 60).ToString();
                        seconds[i] = ((formatedTime[i] / 1000f) % 60).ToString("f2");
                        score0[i].text = minutes[i] + ":" + seconds[i];
                    }

                    // Rows past the results lose their loading dots.
                    for (int i = leaderBoard.Results.Length; i < player0.Length; i++)
                    {
                        player0[i].text = "";
                    }
                }
            }
            else
            {
                loaded = false;
            }
        }

        if (playerRew.GetButtonDown("UICancel"))
        {
            SceneManager.LoadScene("Level Select");
        }

        if (playerRew.GetButtonDown("Restart"))
        {
            // Moves levelSelectPosition back by one before reloading, never below zero.
            if(SaveLoadManager.Instance.levelSelectPosition != 0)
            {
                SaveLoadManager.Instance.levelSelectPosition--;
            }
            // Time.timeScale is global and carries over to the next scene, so it is set back to
            // normal speed before loading.
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (playerRew.GetButtonDown("Open"))
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(nextLevel);
        }

        if (playerRew.GetButtonDown("LeaderboardFilter"))
        {
            if (Facepunch.Steamworks.Client.Instance != null)
            {
                // loadingTime restarts so the dots animate from one again. loaded is not cleared,
                // so this request is a fetch on top of the one made at start.
                loadingTime = 0;
                leaderBoard.FetchScores(Facepunch.Steamworks.Leaderboard.RequestType.Friends, 0, 10);
            }
        }
    }
}
