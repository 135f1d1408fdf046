/*
 * On Start, writes the Steam username in upper case into playerName. When no Steam client exists,
 * it logs a warning and uses the operating system user name instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamName : MonoBehaviour
{
    public Text playerName;

    // Start is called before the first frame update
    void Start()
    {
        if (Facepunch.Steamworks.Client.Instance == null)
        {
            Debug.LogWarning("Error starting Steam!");
            playerName.text = System.Environment.UserName.ToUpper();
        }
        else
        {
            playerName.text = Facepunch.Steamworks.Client.Instance.Username.ToUpper();
        }
    }
}
