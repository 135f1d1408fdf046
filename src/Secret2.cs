/*
 * When the Player enters this trigger, it triggers the GOODLVL achievement if Steam is running,
 * picks up the linked donut through donutsScript and loads the Secret 2 scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Secret2 : MonoBehaviour
{
    public PickUpDonuts donutsScript;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            TriggerAchievement();
            SaveDonut();
            SceneManager.LoadScene("Secret 2");
        }
    }

    public void TriggerAchievement()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("GOODLVL");
            Facepunch.Steamworks.Client.Instance.Stats.StoreStats();
        }
    }

    //Save donut, Collect & Save manager
    public void SaveDonut()
    {
        donutsScript.PickUp();
    }
}
