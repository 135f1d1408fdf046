using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Shows the all-time death total summed over every Steam player, refreshed every frame.
/// </summary>
public class AllPlayersDeaths : MonoBehaviour
{
    public Text allDeaths;

    // Start is called before the first frame update
    void Start()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            // Requests the global stat data that GetGlobalInt reads below.
            Facepunch.Steamworks.Client.Instance.Stats.UpdateGlobalStats(1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Facepunch.Steamworks.Client.Instance != null)
        {
            // "n0" adds thousands separators and no decimals.
            allDeaths.text = Facepunch.Steamworks.Client.Instance.Stats.GetGlobalInt("alldeaths").ToString("n0");
        }
    }
}
