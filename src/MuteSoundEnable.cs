/*
 * Calls AudioManager.MutePlaying both when this object is enabled and when it is disabled.
 */
using UnityEngine;

public class MuteSoundEnable : MonoBehaviour
{
    private void OnEnable()
    {
        AudioManager.Instance.MutePlaying();
    }
    private void OnDisable()
    {
        AudioManager.Instance.MutePlaying();
    }
}
