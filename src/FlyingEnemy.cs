/*
 * Flies straight at the player's Transform at a fixed speed, turns to face it, and respawns the
 * player on trigger contact.
 */
using UnityEngine;

public class FlyingEnemy : MonoBehaviour
{
    [SerializeField] public Transform player;
    [SerializeField] public float speed = 5f;
    private Rigidbody2D myRigidbody2D;
    LevelManager levelManager;

    void Start()
    {
        myRigidbody2D = GetComponent<Rigidbody2D>();
        levelManager = FindObjectOfType<LevelManager>();
    }

    void FixedUpdate()
    {
        // When the x positions are equal, the facing stays as it was.
        if (player.position.x > transform.position.x){
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        else if (player.position.x < transform.position.x){
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        // MoveTowards never overshoots the target; with speed 5 and a 0.02 s fixed step, the enemy
        // moves at most 0.1 units per physics step.
        myRigidbody2D.position = Vector3.MoveTowards(myRigidbody2D.position, player.position, speed * Time.fixedDeltaTime);
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.gameObject.tag == "Player"){
            levelManager.RespawnPlayer();
        }
    }
}
