/*
 * On player contact, hides the key and sets findKey on the scene's LevelLoader, which slides its
 * grate open and lets its exit trigger accept the player. It also vibrates lightly and plays the
 * Key sound when an AudioManager exists.
 */
using UnityEngine;

public class KeyOpen : MonoBehaviour
{
    private PlayerController player; //CHARACTER
    private LevelLoader levelloader; //LOADER

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        levelloader = FindObjectOfType<LevelLoader>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            //PICK UP
            this.gameObject.SetActive(false);
            levelloader.findKey = true;
            player.VibrationLow();

            if (AudioManager.Instance != null)
            {
                AudioManager.Instance.PlaySound("Key");
            }
        }
    }
}
