/*
 * Plays the ending as a slideshow: every timeDelay seconds PlayIntro advances cadre and shows that
 * sprite. On frame 3 it swaps in allDonut when 25 or more donuts are saved, and on frame 4 it
 * writes the saved death count. After the last sprite, or on UICancel, it loads nextLevel and
 * restarts the OST.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.UI;

public class Fin : MonoBehaviour
{
    public int cadre;
    public Sprite[] cadres;
    public Sprite allDonut;
    private SpriteRenderer ren;

    public string nextLevel;
    public Text deathsCounter;

    private Player playerRew;

    public float timeDelay = 5.0f;

    void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    private void Start()
    {
        ren = GetComponent<SpriteRenderer>();
        // The first call comes after one full timeDelay, and calls repeat until the scene unloads.
        InvokeRepeating("PlayIntro", timeDelay, timeDelay);

        AudioManager.Instance.StopOSTFin();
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
        // cadre is incremented before indexing. With cadre starting at 0 and five sprites, calls
        // show indices 1 to 4, the fifth call loads nextLevel, and index 0 is never set here.
        cadre += 1;

        if (cadre < cadres.Length)
        {
            ren.sprite = cadres[cadre];

            if(cadre == 3)
            {
                //CHANGE CREDITS IF YOU COLLECTED ALL DONUTS
                if(SaveLoadManager.Instance.donuts >= 25)
                {
                    ren.sprite = allDonut;
                }
            }
            if (cadre == 4)
            {
                //WRITE HOW MANY PLAYER DEATHS
                deathsCounter.text = "DEATHS: " + SaveLoadManager.Instance.deaths.ToString();
            }
        }
        else
        {
            SceneManager.LoadScene(nextLevel);
            AudioManager.Instance.PlayOST();
        }
        
    }
}
