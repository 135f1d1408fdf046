/*
 * Handles player death. RespawnPlayer starts RespawnPlayerCo once per scene load, guarded by the
 * static death flag that Start clears. The coroutine leaves a death particle, hides the player,
 * vibrates, plays the hurt sound and shakes the camera. It then increments, saves and reports the
 * death count, and after respawnDelay reloads the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Facepunch.Steamworks;

public class LevelManager : MonoBehaviour
{
    private PlayerController player; //CHARACTER
    private CameraShaker cameraShaker; //CAMERA

    public GameObject deathParticle; //DEATH PARTICLE

    public float respawnDelay; //DELAY

    public static bool death;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        cameraShaker = FindObjectOfType<CameraShaker>();
        death = false;
    }

    public void RespawnPlayer()
    {
        //DOUBLE CHECK
        if(!death)
        {
            // death is static, so the guard covers every caller until Start clears it after the
            // reload. Repeated hits during respawnDelay add no extra deaths.
            StartCoroutine("RespawnPlayerCo");
            death = true;
        }
    }

    //RESPAWN PLAYER
    public IEnumerator RespawnPlayerCo()
    {
        //CREATE WHEN PLAYER IS DEAD
        Instantiate(deathParticle, player.transform.position, player.transform.rotation);
        player.gameObject.SetActive(false);

        //EFFECTS
        player.VibrationHight();

        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlaySound("HurtPlayer");
        }
        cameraShaker.shouldShake = enabled;

        //DEATHS COUNTER
        SaveLoadManager.Instance.deaths += 1;
        SaveLoadManager.Instance.SaveFile();

        //UPDATE STATISTIC
        UpdateStat();

        //PAUSE
        yield return new WaitForSeconds(respawnDelay);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//RELOAD SCENE
    }

    public void UpdateStat()
    {
        //STATISTIC
        if (Client.Instance != null)
        {
            Client.Instance.Stats.Set("alldeaths", SaveLoadManager.Instance.deaths, true);
        }
    }
}
