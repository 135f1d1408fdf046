/*
 * On player contact, hides the key and deactivates the first three destroyable objects, then plays
 * the Key sound and a light vibration.
 */
using UnityEngine;

public class KeyPickup : MonoBehaviour
{
    private PlayerController player; //CHARACTER

    public GameObject[] destroyable;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            //PICK UP
            this.gameObject.SetActive(false);
            // destroyable needs at least three entries, since indices 0 to 2 are used
            // unconditionally.
            destroyable[0].SetActive(false);
            destroyable[1].SetActive(false);
            destroyable[2].SetActive(false);
            AudioManager.Instance.PlaySound("Key");
            player.VibrationLow();
        }
    }
}
