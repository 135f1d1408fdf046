/*
 * Triggers the named Steam achievement and stores stats, and does nothing when no Steam client
 * instance exists.
 */
using UnityEngine;

public class SteamAchievement : MonoBehaviour
{
    public void TriggerAchievement(string achievementId)
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger(achievementId);
            Facepunch.Steamworks.Client.Instance.Stats.StoreStats();
        }
    }
}
