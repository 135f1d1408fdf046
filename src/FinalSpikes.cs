/*
 * Spikes that respawn the player and switch to a bloodied sprite on contact; objects tagged Undead
 * only spawn impactEffect at the spikes.
 */
using UnityEngine;

public class FinalSpikes : MonoBehaviour
{
    public Sprite bloodSpikes;
    LevelManager levelManager;
    public GameObject impactEffect;
    
    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();
    }

    private void OnCollisionEnter2D(Collision2D other) 
    {
        // Reacts to solid collisions here, not to triggers.
        if (other.gameObject.tag == "Player"){
            levelManager.RespawnPlayer();
            GetComponent<SpriteRenderer>().sprite = bloodSpikes;
        }
        else if (other.gameObject.tag == "Undead"){
            Instantiate(impactEffect, transform.position, transform.rotation);
        }
    }
}
