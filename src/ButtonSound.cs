/*
 * Plays the "UI" clip when this selectable gains selection and the "UI1" clip when it is
 * submitted, through the shared AudioManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonSound : EventTrigger
{
    public override void OnSelect(BaseEventData data)
    {
        //SELECTED SOUND
        AudioManager.Instance.PlaySound("UI");
    }

    public override void OnSubmit(BaseEventData data)
    {
        //SUBMIT SOUND
        AudioManager.Instance.PlaySound("UI1");
    }
}
