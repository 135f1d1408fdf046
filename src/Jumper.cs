/*
 * When the Player collides with this object, it plays the Jumper Jump animation and clears the
 * scene PlayerController's doubleJumped flag. It also triggers a low vibration and, if an
 * AudioManager exists, plays the Bouncer sound.
 */
using UnityEngine;

public class Jumper : MonoBehaviour
{
    private Animator anim;

    private PlayerController player;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        player = FindObjectOfType<PlayerController>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            anim.Play("Jumper Jump");
            player.doubleJumped = false;
            player.VibrationLow();

            if (AudioManager.Instance != null)
            {
                AudioManager.Instance.PlaySound("Bouncer");
            }
        }
    }
}
