/*
 * Moves the body straight toward the assigned player transform each physics step. A Player-tagged
 * collider entering its trigger makes LevelManager respawn the player.
 */
using UnityEngine;

public class FlyingStraight : MonoBehaviour
{
    private Rigidbody2D myRigidbody2D; //RIGIDBODY

    public Transform player; //PLAYER
    private LevelManager levelManager; //LEVEL MANAGER

    public float speed = 5f; //MOVE SPEED

    void Start()
    {
        myRigidbody2D = GetComponent<Rigidbody2D>(); //RIGIDBODY
        levelManager = FindObjectOfType<LevelManager>();
    }

    /// <summary>
    /// MoveTowards caps each step at speed times fixedDeltaTime and stops exactly on the target.
    /// </summary>
    void FixedUpdate()
    {
        //MOVE TOWARDS
        myRigidbody2D.position = Vector3.MoveTowards(myRigidbody2D.position, player.position, speed * Time.fixedDeltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            //RESPAWN
           levelManager.RespawnPlayer();
        }
    }
}
