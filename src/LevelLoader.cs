/*
 * Runs a level's exit. While play runs it shows an elapsed-time clock, and once findKey is set it
 * slides the grate toward local (0, 2). When the player reaches the exit with the key, SaveData
 * stores the level-select position, raises openLevel, saves pending donut or collectable pickups
 * and writes the file, and the timer stops. In timed mode with a Steam client, the time in
 * milliseconds goes to the leaderboard and play freezes behind its canvas; otherwise levelToLoad
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facepunch.Steamworks;

public class LevelLoader : MonoBehaviour
{
    [Header("SAVED DATA")]
    public string levelToLoad; //LEVEL TO LOAD
    public int unlockLevel; //LEVEL TO UNCLOK
    public int levelSelectPosition;

    private bool playerInZone; //CHARACTER RANGE

    [Header("OTHER")]
    public bool findKey; //KEY 
    public float moveSpeed = 5f; //KEY SPEED

    [Header("TIMER")]
    public Text timerText;
    private float timer;
    private bool timerEnded;

    public Transform grate;

    [Header("COLLECTABLES")]
    public bool donut;
    public PickUpDonuts donutsScript;
    public bool collectable;
    public Collectable collectableScript;

    [Header("LEADEBOARD")]
    public string leaderboardName;
    private Leaderboard leaderBoard;
    public GameObject leaderboardCanvas;

    void Start()
    {
        if (Client.Instance != null)
        {
            // The TimeMilliSeconds display matches the score submitted below, which is the timer
            // times 1000.
            leaderBoard = Client.Instance.GetLeaderboard(leaderboardName, Client.LeaderboardSortMethod.Ascending, Client.LeaderboardDisplayType.TimeMilliSeconds);
        }
    }

    void Update()
    {
        //GRATE PARAMETR
        if (findKey)
        {
            // This runs before the timerEnded return, so the grate keeps moving after the exit
            // until it reaches (0, 2). Assigning the Vector2 also sets the local z to 0.
            grate.transform.localPosition = Vector2.MoveTowards(new Vector2(grate.transform.localPosition.x, grate.transform.localPosition.y), new Vector2(0f, 2f), moveSpeed * Time.deltaTime);
        }

        //TIMER PARAMETR
        if (timerEnded)
        {
            return;
        }

        //TIMER
        timer += Time.deltaTime;

        // Example: a timer of 75.5 gives minutes 1 and seconds 15.5, shown as "1:15.50". Seconds
        // are not zero-padded, so 65 shows "1:5.00".
        int minutes = ((int)timer / 60);
        float seconds = (timer % 60);

        string minString = minutes.ToString();
        string secString = seconds.ToString("f2");

        timerText.text = minString + ":" + secString;
    }

    public void SaveData()
    {
        //SAVE LEVEL POSITION
        SaveLoadManager.Instance.levelSelectPosition = levelSelectPosition;

        //SAVE PROGRESS
        if (SaveLoadManager.Instance.openLevel < unlockLevel)
        {
            // openLevel is only ever raised here, so replaying an earlier level never lowers
            // progress.
            SaveLoadManager.Instance.openLevel = unlockLevel;
        }

        //SAVE COLLECTABLES
        if(donut)
        {
            donutsScript.PickUp();
        }

        if(collectable)
        {
            collectableScript.PickUp();
        }

        //SAVE IN FILE
        SaveLoadManager.Instance.SaveFile();

        //UPDATE STATISTIC
        UpdateStat();
    }

    public void UpdateStat()
    {
        //STATISTIC
        if (Client.Instance != null)
        {
            Client.Instance.Stats.Set("LEVEL", SaveLoadManager.Instance.openLevel - 1, true);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Without the key the exit trigger does nothing.
        if (other.gameObject.tag == "Player" && findKey)
        {
            //SAVE DATA
            SaveData();

            //DISABLE TIMER
            timerEnded = true;
            timerText.text = string.Empty;

            if (AudioManager.Instance != null)
            {
                AudioManager.Instance.PlaySound("Level Complete");
            }

            //LEADERBOARD
            if (leaderBoard != null && SaveLoadManager.Instance.playWithTime)
            {
                //GET TIME
                float score = timer * 1000;
                // The cast truncates: 83.4567 seconds becomes 83456.
                int scoreInt = (int)score;

                //SUBMIT TO LEADERBOARD
                leaderBoard.AddScore(true, scoreInt);
                print("UPLOAD TIME: " + scoreInt);

                //OPEN LEADERBOARD
                leaderboardCanvas.SetActive(true);

                //STOP
                Time.timeScale = 0;
                // timeScale 0 freezes the level behind the leaderboard; the leaderboard's Restart and
                // Open and LevelSelect.Start set it back to 1.
                FindObjectOfType<PlayerController>().enabled = false;
            }
            else
            {
                SceneManager.LoadScene(levelToLoad);
            }
        }
    }
}
