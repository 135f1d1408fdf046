/*
 * The first OnSelect after each OnEnable plays nothing. Later selections play "UI", and every
 * submit plays "UI1".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IgnoreFirstSound : EventTrigger
{
    private bool ignoreFirstSound = true;

    void OnEnable()
    {
        ignoreFirstSound = true;
    }
    
    public override void OnSelect(BaseEventData data)
    {
        if(!ignoreFirstSound)
        {
            AudioManager.Instance.PlaySound("UI");
        }
        ignoreFirstSound = false;
    }

    public override void OnSubmit(BaseEventData data)
    {
        AudioManager.Instance.PlaySound("UI1");
    }
}
