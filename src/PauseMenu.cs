using UnityEngine;
using Rewired;

/// <summary>
/// "Pause" stops the level's time and shows the menu; pressed again it resumes.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public static bool isPaused;

    public GameObject pauseMenu; //MENU

    private Player playerRew; //REWIRED

    void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Update()
    {
        if (playerRew.GetButtonDown("Pause"))
        {
            isPaused = !isPaused;
            Time.timeScale = isPaused ? 0 : 1;
            pauseMenu.SetActive(isPaused);
        }
    }
}
