/*
 * Shows the ten best scores of the Steam leaderboard FinishGameDeaths, sorted ascending, in
 * parallel avatar, name and score widgets, and returns to Main Menu on UICancel. Start gets the
 * leaderboard only when a Steam client exists. Update then requests one global fetch and shows
 * loading dots while the query runs. When the query finishes it fills the rows from the results,
 * and if there are no results it fetches again on the next frame.
 */
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

public class DeathsLeaderboard : MonoBehaviour
{
    public SteamAvatar[] avatar;
    public Text[] player;
    public Text[] score;

    private float loadingTime;

    Facepunch.Steamworks.Leaderboard leaderBoard;
    private bool loaded;

    private Player playerRew;

    private void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    // Start is called before the first frame update
    void Start()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            leaderBoard = Facepunch.Steamworks.Client.Instance.GetLeaderboard("FinishGameDeaths", Facepunch.Steamworks.Client.LeaderboardSortMethod.Ascending, Facepunch.Steamworks.Client.LeaderboardDisplayType.Numeric);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (leaderBoard != null)
        {
            if (!loaded)
            {
                // loaded makes the fetch happen once rather than every frame. It is cleared again
                // below when a finished query returns no results.
                leaderBoard.FetchScores(Facepunch.Steamworks.Leaderboard.RequestType.Global, 0, 10);
                loaded = true;
            }

            if (leaderBoard.IsQuerying)
            {
                for (int i = 0; i < player.Length; i++)
                {
                    // loadingTime is never reset here, so the rows show one dot, then two, then
                    // three after 0.4 s, and stay at three.
                    if (loadingTime <= 0.2f)
                    {
                        player[i].text = ".";
                    }
                    else if (loadingTime >= 0.4f)
                    {
                        player[i].text = "...";
                    }
                    else
                    {
                        player[i].text = "..";
                    }
                }

                loadingTime += Time.deltaTime;
            }
            else if (leaderBoard.Results != null)
            {
                // Row i takes result i, so the avatar, player and score arrays need at least as
                // many entries as there are results. The fetch asks for at most ten.
                for (int i = 0; i < leaderBoard.Results.Length; i++)
                {
                    player[i].text = leaderBoard.Results[i].Name;
                    avatar[i].Fetch(leaderBoard.Results[i].SteamId);
                    score[i].text = leaderBoard.Results[i].Score.ToString();
                }

                // Rows past the results lose their loading dots.
                for (int i = leaderBoard.Results.Length; i < player.Length; i++)
                {
                    player[i].text = "";
                }
            }
            else
            {
                loaded = false;
            }
        }

        if (playerRew.GetButtonDown("UICancel"))
        {
            SceneManager.LoadScene("Main Menu");
        }
    }
}
