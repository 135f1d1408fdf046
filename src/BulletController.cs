/*
 * Spinning blade projectile that turns its Rigidbody2D every frame. On any trigger contact it
 * either respawns the player, damages an enemy or shatters.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float rotationSpeed;
    public GameObject impactEffect;
    public int damageToGive;
    private Rigidbody2D sawRigidbody;
    LevelManager levelManager;
    public Sprite bloodBlade;

    private void Awake()
    {
        sawRigidbody = GetComponent<Rigidbody2D>();
        levelManager = FindObjectOfType<LevelManager>();
    }

    void Update()
    {
        sawRigidbody.MoveRotation(sawRigidbody.rotation + rotationSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Hitting the player, or the object named HeadStomper, respawns the player and swaps in
        // the bloodBlade sprite; the blade stays alive in this branch.
        if  (other.tag == "Player" || other.name == "HeadStomper"){ 

            levelManager.RespawnPlayer();
            GetComponent<SpriteRenderer>().sprite = bloodBlade;
        }
        
        else if  (other.tag == "Enemy"){
            // Enemies take damageToGive through EnemyHealthManager; in this branch and the one
            // below, impactEffect is spawned and the blade is destroyed.
            other.GetComponent<EnemyHealthManager>().GiveDamage(damageToGive);
            Instantiate(impactEffect, transform.position, transform.rotation);
            Destroy(gameObject);
        }
        else{
            Instantiate(impactEffect, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
