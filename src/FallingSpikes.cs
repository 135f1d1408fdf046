/*
 * When the Player enters the trigger, it sets myRigidbody2D's gravity scale to gravity so the
 * spikes start to fall.
 */
using UnityEngine;

public class FallingSpikes : MonoBehaviour
{
    public int gravity;
    public Rigidbody2D myRigidbody2D;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            myRigidbody2D.gravityScale = gravity;
        }
    }
}
