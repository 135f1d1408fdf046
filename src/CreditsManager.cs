/*
 * Scrolls the credits upward at speed units per second and counts delayTime down each frame. When
 * it reaches zero, or when UICancel is pressed, the main menu loads. Only the timeout path
 * triggers the CAKE achievement.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using Facepunch.Steamworks;

public class CreditsManager : MonoBehaviour
{
    public Transform creditsScroller; //CREDITS

    public float speed = 200.0f; //SPEED
    public float delayTime = 16.0f; //DELAY

    private Player playerRew;

    void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Update()
    {
        //QUIT
        if (playerRew.GetButtonDown("UICancel"))
        {
            SceneManager.LoadScene("Main Menu");
        }

        //ROLL CREDITS
        creditsScroller.transform.Translate(Vector2.up * Time.deltaTime * speed);

        //CHANGE SCENE
        if(delayTime <= 0)
        {
            // LoadScene takes effect at the end of the frame, so TriggerAchievement below still
            // runs. delayTime is decremented after this check, so with the default 16 the switch
            // comes on the first frame past 16 seconds.
            SceneManager.LoadScene("Main Menu");
            TriggerAchievement();
        }

        delayTime -= Time.deltaTime;
    }

    public void TriggerAchievement()
    {
        //ACHIEVEMENT
        if (Client.Instance != null)
        {
            // StoreStats follows Trigger so the new achievement state is sent along with the
            // stats.
            Client.Instance.Achievements.Trigger("CAKE");
            Client.Instance.Stats.StoreStats();
        }
    }
}
