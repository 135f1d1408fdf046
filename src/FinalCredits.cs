/*
 * Runs the closing credits. delayTime counts up from its inspector value, scrolling starts once it
 * reaches 5, and at duration the deaths go to the FinishGameDeaths leaderboard, the main menu
 * loads and CAKE fires. UICancel first shows buttonsCanvas; only a later press quits, and that
 * path also uploads deaths.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using Facepunch.Steamworks;

public class FinalCredits : MonoBehaviour
{
    public Transform creditsScroller; //CREDITS

    public float speed = 200.0f; //SPEED
    public float duration = 40.0f; //DURATION
    public float delayTime; //DELAY

    public GameObject buttonsCanvas;
    public bool canQuit;

    private Leaderboard leaderBoard;

    private Player playerRew;

    void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        // Resetting timeScale to 1 keeps Time.deltaTime advancing, so the scroll and timer move
        // even if the scene was entered paused.
        Time.timeScale = 1;
        if (Client.Instance != null)
        {
            // Ascending sort ranks fewer deaths first.
            leaderBoard = Client.Instance.GetLeaderboard("FinishGameDeaths", Client.LeaderboardSortMethod.Ascending,
                                                                           Client.LeaderboardDisplayType.Numeric);
        }
    }

    void Update()
    {
        //QUIT
        if (playerRew.GetButtonDown("UICancel"))
        {
            buttonsCanvas.SetActive(true);

            // canQuit is set only after this check, so the first press just reveals buttonsCanvas
            // and the second press leaves.
            if(canQuit)
            {
                SceneManager.LoadScene("Main Menu");
                UploadDeaths();
                
            }
            canQuit = true;
        }

        if (delayTime >= 5f)
        {
            //ROLL CREDITS
            creditsScroller.transform.Translate(Vector2.up * Time.deltaTime * speed);
        }
        
        //CHANGE SCENE
        if (delayTime >= duration)
        {
            UploadDeaths();
            SceneManager.LoadScene("Main Menu");
            TriggerAchievement();
        }

        delayTime += Time.deltaTime;
    }

    public void TriggerAchievement()
    {
        //ACHIEVEMENT
        if (Client.Instance != null)
        {
            Client.Instance.Achievements.Trigger("CAKE");
            Client.Instance.Stats.StoreStats();
        }
    }

    public void UploadDeaths()
    {
        if (leaderBoard != null)
        {
            leaderBoard.AddScore(true, SaveLoadManager.Instance.deaths);
        }
    }
}
