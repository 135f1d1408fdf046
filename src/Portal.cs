/*
 * Moves the Player to nextPortal's position on entering this trigger, but only when teleport is
 * set and this portal's timer has reached one second. It first clears the destination's teleport
 * flag and timer, so arriving there does not send the player straight back. The destination's flag
 * is set again when anything leaves its trigger. Each teleport also triggers the PORTALS
 * achievement and plays the Portal sound.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    public GameObject nextPortal;

    public bool teleport;

    public float timer;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(teleport)
		{
            if(timer >= 1f)
			{
                if (other.gameObject.tag == "Player")
                {
                    nextPortal.GetComponent<Portal>().teleport = false;
                    nextPortal.GetComponent<Portal>().timer = 0;
                    other.transform.position = new Vector2(nextPortal.transform.position.x, nextPortal.transform.position.y);
                    TriggerAchievement("PORTALS");
                    
                    if(AudioManager.Instance != null)
                    {
                        AudioManager.Instance.PlaySound("Portal");
                    }
                }
            }
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        teleport = true;
    }

    //STEAM ACHIEVEMENT
    public void TriggerAchievement(string achievementId)
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger(achievementId);
            Facepunch.Steamworks.Client.Instance.Stats.StoreStats();
        }
    }
}
