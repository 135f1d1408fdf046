/*
 * Writes the saved death count into this object's Text once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DieStatNew : MonoBehaviour
{
    Text countText;

    void Start()
    {
        countText = GetComponent<Text>();
        countText.text = SaveLoadManager.Instance.deaths.ToString();
    }
}
