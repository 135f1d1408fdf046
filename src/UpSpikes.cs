/*
 * Moves a spikes object up and down on a timer. Start schedules SpikeControll to flip the up flag,
 * first after startDelay seconds and then every delay seconds. Update slides the spikes toward the
 * matching position.
 */
using UnityEngine;

public class UpSpikes: MonoBehaviour {
    public GameObject spikes;
    public bool up = false;

    public float startDelay = 1f;
    public float delay = 2f;

    public Vector2 upPosition = new Vector2(0, 1);
    public Vector2 downPosition = new Vector2(0, 0);
    public float moveSpeed = 11f;


    void Start() {
        InvokeRepeating("SpikeControll", startDelay, delay);
    }

    void Update() {

        if (up) {
            //up
            spikes.transform.localPosition = Vector2.MoveTowards(new Vector2(spikes.transform.localPosition.x, spikes.transform.localPosition.y), upPosition, moveSpeed * Time.deltaTime);
        } else {
            //down
            spikes.transform.localPosition = Vector2.MoveTowards(new Vector2(spikes.transform.localPosition.x, spikes.transform.localPosition.y), downPosition, moveSpeed * Time.deltaTime);
        }
        
    }

    /// <summary>
    /// With the defaults, the flag turns on at 1 s, off at 3 s and on again at 5 s.
    /// </summary>
    private void SpikeControll() {
        if(up == true) {
            up = false;
        } else {
            up = true;
        }
    }
}
