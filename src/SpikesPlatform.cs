/*
 * Raises a spikes object after the player touches this platform and lowers it again later. Update
 * slides the spikes each frame toward upPosition or downPosition in local space, based on the
 * shared up flag. The collision handler starts a coroutine that sets that flag after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikesPlatform: MonoBehaviour {
    public GameObject spikes;
    public float delay;
    public bool up = false;

    public Vector2 upPosition = new Vector2(0, 1);
    public Vector2 downPosition = new Vector2(0, 0);
    public float moveSpeed = 11f;

    void Start() {
    }

    void Update() {

        // MoveTowards caps each step at moveSpeed times frame time, for example 11 * 0.02 = 0.22
        // units, so the spikes slide instead of jumping.
        if (up) {
            //up
            spikes.transform.localPosition = Vector2.MoveTowards(new Vector2(spikes.transform.localPosition.x, spikes.transform.localPosition.y), upPosition, moveSpeed * Time.deltaTime);
        } else {
            //down
            spikes.transform.localPosition = Vector2.MoveTowards(new Vector2(spikes.transform.localPosition.x, spikes.transform.localPosition.y), downPosition, moveSpeed * Time.deltaTime);
        }
        
    }
    
    private void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.name == "Player") {
            Debug.Log("YES");
            // Each new contact starts another coroutine, and overlapping runs set the flag
            // independently.
            StartCoroutine("UpSpikes");
        }
    }

    public IEnumerator UpSpikes() {
        yield return new WaitForSeconds(delay);
        up = true;
        yield return new WaitForSeconds(delay);
        up = false;
    }
}
