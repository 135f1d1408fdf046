/*
 * When the Player enters the trigger, LevelManager respawns the player and the spikes switch to
 * the bloodSpikes sprite.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
    [SerializeField]
    public Sprite bloodSpikes;

    private LevelManager levelManager;

    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            levelManager.RespawnPlayer();
            GetComponent<SpriteRenderer>().sprite = bloodSpikes;
        }
    }
}
