/*
 * Respawns the player through LevelManager when a collider whose GameObject is named "Player"
 * enters this trigger; it matches by name, not tag.
 */
using UnityEngine;

public class KillPlayer : MonoBehaviour
{
    public LevelManager levelManager; //LEVEL MANAGER

    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            //PLAYER GETS KILLED
            levelManager.RespawnPlayer();
        }
    }
}
