/*
 * Shows an intro slideshow: Start stops the current audio and schedules PlayIntro every timeDelay
 * seconds, and each call advances cadre and shows that sprite. When cadre runs past the array, or
 * UICancel is pressed, nextLevel loads and the OST starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class Intro : MonoBehaviour
{
    public int cadre;
    public Sprite[] cadres;
    private SpriteRenderer ren;

    public string nextLevel;

    private Player playerRew;

    public float timeDelay = 5.0f;

    void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    private void Start()
    {
        ren = GetComponent<SpriteRenderer>();
        InvokeRepeating("PlayIntro", timeDelay, timeDelay);

        AudioManager.Instance.StopPlaying();
    }

    void Update()
    {
        //QUIT
        if (playerRew.GetButtonDown("UICancel"))
        {
            SceneManager.LoadScene(nextLevel);
            AudioManager.Instance.PlayOST();
        }
    }

    private void PlayIntro()
    {
        // The increment comes before indexing, so with cadre starting at 0 the first call shows
        // cadres[1].
        cadre += 1;

        if (cadre < cadres.Length)
        {
            ren.sprite = cadres[cadre];
        }
        else
        {
            SceneManager.LoadScene(nextLevel);
            AudioManager.Instance.PlayOST();
        }
        
    }
}
