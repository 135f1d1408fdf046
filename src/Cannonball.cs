/*
 * This is a trigger projectile. A Player hit makes the LevelManager respawn the player and leaves
 * the ball in place. An Enemy hit deals damageToGive through its EnemyHealthManager. An Enemy hit
 * or any other hit also spawns impactEffect and destroys the ball.
 */
using UnityEngine;

public class Cannonball : MonoBehaviour
{
    public GameObject impactEffect;

    public int damageToGive;

    private LevelManager levelManager;

    void Awake()
    {
        levelManager = FindObjectOfType<LevelManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            levelManager.RespawnPlayer();
        }
        else if (other.tag == "Enemy")
        {
            other.GetComponent<EnemyHealthManager>().GiveDamage(damageToGive);
            Instantiate(impactEffect, transform.position, transform.rotation); 
            Destroy(gameObject);    //Destroy this object
        }
        else
        {
            Instantiate(impactEffect, transform.position, transform.rotation);
            Destroy(gameObject);    //Destroy this object
        }
    }
}
