/*
 * A donut that SaveLoadManager already marks at donutIndex hides itself as it wakes. A touch from
 * a Player-tagged object hides it and sets pickUp, but nothing is saved yet. PickUp commits only a
 * touched donut that is not yet saved: it marks the index, counts the donut, writes the file and
 * sends the new total to the DONUTS Steam stat.
 */
using UnityEngine;

/// <summary>
/// A level's donut. A touch hides and remembers it; PickUp() saves it once, at the level exit or a
/// secret.
/// </summary>
public class PickUpDonuts : MonoBehaviour
{
    public int donutIndex;
    PlayerController player;
    bool pickUp;

    void Awake()
    {
        if (SaveLoadManager.Instance.pickUpDonuts[donutIndex]){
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
            pickUp = true;
            player.VibrationLow();

            if (AudioManager.Instance != null){
                AudioManager.Instance.PlaySound("Donut");
            }
        }
    }

    public void PickUp()
    {
        if(pickUp)
        {
            // The saved flag keeps a donut from being counted twice when its level is replayed.
            if(!SaveLoadManager.Instance.pickUpDonuts[donutIndex])
            {
                SaveLoadManager.Instance.pickUpDonuts[donutIndex] = true;
                SaveLoadManager.Instance.donuts++;
                SaveLoadManager.Instance.SaveFile();
                UpdateStat();
            }
        }
    }

    public void UpdateStat()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            Facepunch.Steamworks.Client.Instance.Stats.Set("DONUTS", SaveLoadManager.Instance.donuts, true);
        }
    }
}
