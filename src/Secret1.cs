/*
 * A hidden exit that becomes visible and usable only after it touches a layer-8 (ground) collider.
 * After that, a Player entering it triggers the DELEVEL achievement, picks up the linked donut
 * through donutsScript and loads the Secret 1 scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Secret1 : MonoBehaviour
{
    private bool canExit;

    public PickUpDonuts donutsScript;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8) //Ground
        {
            GetComponent<SpriteRenderer>().enabled = true;
            // canExit is never cleared, so once ground has been touched the exit stays open.
            canExit = true;
        }

        if (other.gameObject.tag == "Player" && canExit)
        {
            TriggerAchievement();
            SaveDonut();
            SceneManager.LoadScene("Secret 1");
        }
    }

    public void TriggerAchievement()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("DELEVEL");
            Facepunch.Steamworks.Client.Instance.Stats.StoreStats();
        }
    }

    //Save donut, Collect & Save manager
    public void SaveDonut()
    {
        donutsScript.PickUp();
    }
}
