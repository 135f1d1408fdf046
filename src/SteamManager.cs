using UnityEngine;
using Facepunch.Steamworks;

/// <summary>
/// Starts the Steam client in the first scene and keeps it running across scenes: Update every
/// frame, Dispose when destroyed.
/// </summary>
public class SteamManager : MonoBehaviour
{
    private static SteamManager instance = null;

    public uint appId;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(this.gameObject);

        if (Client.Instance == null)
        {
            new Client(appId);

            if (!Client.Instance.IsValid)
            {
                Debug.LogWarning("Error starting Steam!");
                Client.Instance.Dispose();
            }
        }
    }

    void Update()
    {
        if (Client.Instance != null)
        {
            Client.Instance.Update();
        }
    }

    void OnDestroy()
    {
        if (instance == this && Client.Instance != null)
        {
            Client.Instance.Dispose();
        }
    }
}
