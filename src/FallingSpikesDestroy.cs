/*
 * When the spikes touch a layer-8 (ground) collider, this spawns impactEffect, triggers the TRAP
 * Steam achievement and deactivates the object. TriggerAchievement does nothing without a Steam
 * client; otherwise it triggers the given achievement and stores stats.
 */
using UnityEngine;

public class FallingSpikesDestroy : MonoBehaviour
{
    public GameObject impactEffect;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 8) //Ground
        {
            Instantiate(impactEffect, transform.position, transform.rotation);
            TriggerAchievement("TRAP");
            gameObject.SetActive(false);    //Destroy this object (If we turn off Objact, we won`t see it)
        }
    }

    public void TriggerAchievement(string achievementId)
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger(achievementId);
            Facepunch.Steamworks.Client.Instance.Stats.StoreStats();
        }
    }
}
