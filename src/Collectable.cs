/*
 * A pickup tied to one slot of SaveLoadManager.pickUpCollectable, which hides itself if that slot
 * is already set. On player contact it hides, vibrates and plays a sound, but it records the
 * pickup only when PickUp is called later. PickUp then marks the slot, raises the counter, saves
 * and sends the count to a Steam stat.
 */
using UnityEngine;
using Facepunch.Steamworks;

public class Collectable : MonoBehaviour
{
    public int collectableIndex;
    PlayerController player;
    bool pickUp;

    void Awake()
    {
        // Running this in Awake hides already-collected items before the first frame;
        // collectableIndex must lie within the saved array.
        if (SaveLoadManager.Instance.pickUpCollectable[collectableIndex]){
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.gameObject.tag == "Player"){
            gameObject.SetActive(false);
            // Only sets a flag; nothing is saved here.
            pickUp = true;
            player.VibrationLow();

            
            if (AudioManager.Instance != null){
                AudioManager.Instance.PlaySound("Ponchito");
            }
        }
    }

    public void PickUp()
    {
        if(pickUp)
        {
            // The slot check stops the same item from raising the counter twice.
            if(!SaveLoadManager.Instance.pickUpCollectable[collectableIndex])
            {
                SaveLoadManager.Instance.pickUpCollectable[collectableIndex] = true;
                SaveLoadManager.Instance.colllectables++;
                SaveLoadManager.Instance.SaveFile();
                UpdateStat();
                Debug.Log("SAVED DONUT");
            }
        }
    }

    public void UpdateStat()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Stats.Set("COLLECTABLES", SaveLoadManager.Instance.colllectables, true);
        }
    }
}
