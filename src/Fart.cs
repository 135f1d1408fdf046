/*
 * Short-lived damaging cloud that plays a sound and destroys itself after one second. Each enemy
 * it touches takes damageToGive, makes the controller vibrate and triggers the FART Steam
 * achievement. A hit that brings an enemy to zero or less adds to the saved kill count and updates
 * the kills stat.
 */
using UnityEngine;
using Facepunch.Steamworks;

public class Fart : MonoBehaviour
{
    PlayerController player;
    [SerializeField] public int damageToGive = 1;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        Destroy(gameObject, 1f);
        if (AudioManager.Instance != null){
            AudioManager.Instance.PlaySound("Fart");
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy"){
            // Expects every Enemy-tagged collider to carry an EnemyHealthManager.
            EnemyHealthManager enemy = other.GetComponent<EnemyHealthManager>();
            enemy.GiveDamage(damageToGive);
            player.VibrationMedium();
            // Checked right after the damage, before EnemyHealthManager.Update deactivates the
            // enemy.
            if (enemy.enemyHealth <= 0)
            {
                SaveLoadManager.Instance.kills++;
                UpdateStat();
            }
            TriggerAchievement();
        }
    }
    public void UpdateStat()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Stats.Set("kills", SaveLoadManager.Instance.kills, true);
        }
    }

     public void TriggerAchievement()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
            {
                Facepunch.Steamworks.Client.Instance.Achievements.Trigger("FART", true);
                Facepunch.Steamworks.Client.Instance.Stats.StoreStats();
            }
    }
}
