/*
 * At start, dims this Image to translucent black when the saved pickUpCollectable flag at
 * collectableIndex is false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.UI;

public class FindCollect : MonoBehaviour
{
    public int collectableIndex;

    void Start()
    {
        //ON/OFF COLLECTABLE
        if (!SaveLoadManager.Instance.pickUpCollectable[collectableIndex])
        {
            GetComponent<Image>().color = new Color32(0, 0, 0, 100);
        }
    }
}
