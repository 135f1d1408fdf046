/*
 * Holds the spike bodies that the boss drops two at a time, and runs the delayed switch to the
 * "Fin" scene after the boss dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossSpikes : MonoBehaviour
{
    [SerializeField] public List<Rigidbody2D> spikesRB = new List<Rigidbody2D>();
    private int myNumber;

    public void FallSpike()
    {
        if(spikesRB.Count != 0){
            myNumber = Random.Range(0, spikesRB.Count);
            // A gravityScale of 5 makes the chosen spike fall; removing it from the list keeps it
            // from being picked again.
            spikesRB[myNumber].gravityScale = 5f;
            spikesRB.RemoveAt(myNumber);

            myNumber = Random.Range(0, spikesRB.Count);
            spikesRB[myNumber].gravityScale = 5f;
            spikesRB.RemoveAt(myNumber);
        }
    }

    public void RunWait(){
        StartCoroutine("LoadFinalCredits");
    }

    public IEnumerator LoadFinalCredits()
    {
        // Waits three seconds before loading the ending scene.
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Fin");
    }

    
}
