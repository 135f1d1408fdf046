/*
 * Pushes the saved collectable and donut counts to the Steam stats as soon as the scene wakes,
 * then loads the main menu when player 0 presses UICancel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using Facepunch.Steamworks;

public class CollectScene : MonoBehaviour
{
    private Player playerRew;

    /// <summary>
    /// Rewired player 0 is cached here, before Update starts polling it.
    /// </summary>
    void Awake()
    {
        //REWIRED
        playerRew = ReInput.players.GetPlayer(0);

        //STATISTIC
        UpdateStat();
    }

    private void Update()
    {
        //QUIT
        if (playerRew.GetButtonDown("UICancel"))
        {
            SceneManager.LoadScene("Main Menu");
        }
    }

    public void UpdateStat()
    {
        //STATISTIC
        if (Client.Instance != null)
        {
            // Runs only when a Steam client exists, so offline play skips both stats.
            Client.Instance.Stats.Set("COLLECTABLES", SaveLoadManager.Instance.colllectables, true);
            Client.Instance.Stats.Set("DONUTS", SaveLoadManager.Instance.donuts, true);
        }
    }
}
