/*
 * When an object tagged Player enters this trigger, the final canvas and border appear at once,
 * and the named scene loads after delayTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Trigger : MonoBehaviour {
    public string levelToLoad;
    public float delayTime;
    public GameObject finalCanvas;
    public GameObject border;

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
            Debug.Log("On Trigger");
            // The coroutine is started by its name string, so renaming Load breaks this call.
            StartCoroutine("Load");
            finalCanvas.SetActive(true);
            border.SetActive(true);
        }
    }

    IEnumerator Load() {
        yield return new WaitForSeconds(delayTime);
        SceneManager.LoadScene(levelToLoad);
    }
}
