/*
 * Sets up level select. Start unpauses time, then for each index sets levelUnlocked from whether
 * levelNumbers[i] is at most the saved openLevel, and hides that lock. LevelLoad starts the OST
 * before loading, SavePosition stores the cursor index, and UICancel returns to menuQuit with the
 * menu track.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class LevelSelect : MonoBehaviour
{
    public string[] levelTags; //NAME
    public GameObject[] locks; //OBJECT
    public bool[] levelUnlocked; //KEYS
    public int[] levelNumbers; //NUMBER OF LEVELS

    public string menuQuit;

    private Player playerRew;//REWAIRED

    void Awake()
    {
        //REWAIRED
        playerRew = ReInput.players.GetPlayer(0);
    }
    
    void Start()
    {
        //UNPAUSE
        Time.timeScale = 1;
        PauseMenu.isPaused = false;

        //OPEN LEVELS
        for (int i = 0; i < levelNumbers.Length; i++)
        {
            //UNLOCK LEVELS
            if (levelNumbers[i] <= SaveLoadManager.Instance.openLevel)
            {
                // Example: with openLevel 3, entries numbered 1 to 3 unlock. levelUnlocked and
                // locks share index i, so each must be at least as long as levelNumbers.
                levelUnlocked[i] = true;
            }
            else
            {
                levelUnlocked[i] = false;
            }

            //ON/OFF LOCKS
            if (levelUnlocked[i])
            {
                // Locks of still-closed levels keep whatever active state the scene gave them.
                locks[i].SetActive(false);
            }
        }
    }

    void Update()
    {
        //QUIT TO MAIN MENU
        if (playerRew.GetButtonDown("UICancel"))
        {
            SceneManager.LoadScene(menuQuit);
            AudioManager.Instance.PlayMenuTrack();
        }
    }

    //LOAD LEVEL
    public void LevelLoad(string level)
    {
        AudioManager.Instance.PlayOST();
        SceneManager.LoadScene(level);
    }

    public void SavePosition(int positon)
    {
        SaveLoadManager.Instance.levelSelectPosition = positon;
    }
}
