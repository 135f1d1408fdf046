using UnityEngine;

public class Saw : MonoBehaviour
{
    public float rotationSpeed = 300f;

    public Sprite bloodBlade;

    private LevelManager levelManager;

    private Rigidbody2D sawRigidbody;

    void Awake()
    {
        // Needs a Rigidbody2D, since the spin goes through MoveRotation.
        sawRigidbody = GetComponent<Rigidbody2D>();
        levelManager = FindObjectOfType<LevelManager>();
    }

    void Update()
    {
            // Adds rotationSpeed times the frame time, so the saw turns rotationSpeed degrees a
            // second at any frame rate.
            sawRigidbody.MoveRotation(sawRigidbody.rotation + rotationSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            levelManager.RespawnPlayer();
            // The blood sprite stays on this saw for the rest of the scene.
            GetComponent<SpriteRenderer>().sprite = bloodBlade;
        }
    }
}
