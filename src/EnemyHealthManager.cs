/*
 * Tracks an enemy's hit points, which GiveDamage lowers. Once health is zero or less, Update
 * spawns deathEffect, plays the death sound and deactivates the object.
 */
using UnityEngine;

public class EnemyHealthManager : MonoBehaviour
{

    [SerializeField] public int enemyHealth;

    [SerializeField] public GameObject deathEffect;
	
	void Update () 
    {
		if(enemyHealth<= 0)
        {
            Instantiate(deathEffect, transform.position, transform.rotation);
            if (AudioManager.Instance != null){
                AudioManager.Instance.PlaySound("RedEnemyDeath");
            }
            // A deactivated object stops getting Update calls, so the effect and sound happen
            // once.
            gameObject.SetActive(false);
        }
	}

    public void GiveDamage(int damageToGive)
    {
        enemyHealth -=damageToGive;
    }
}
