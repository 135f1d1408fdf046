/*
 * Swaps a set of button prompts to match the device player 0 used last. A keyboard gets keyboard
 * sprites, a joystick named "Sony DualShock 4" gets DualShock sprites, and any other joystick gets
 * generic controller sprites. Sprites are rewritten only when the last active controller's name
 * differs from the one stored on the previous frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class UIArrayButtons : MonoBehaviour
{
    private Player player;
    public Image[] uISprite;
    public Sprite[] uIControllerButton;
    public Sprite[] uIDualshockButton;
    public Sprite[] uIKeyboardButton;

    private void Awake()
    {
        //REWAIRED
        player = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        for(int i = 0; i < uISprite.Length; i++)
        {
            uISprite[i].GetComponent<Image>();
        }
    }

    /// <summary>
    /// oldController starts null, so the first frame with an active controller always applies the
    /// sprites.
    /// </summary>
    string oldController;
    void Update()
    {
        //GET LAST ACTIVE CONTROLER
        Controller activeGamepad = player.controllers.GetLastActiveController();
        if (activeGamepad != null)
        {
            //KEYBOARD
            if (activeGamepad.type == ControllerType.Keyboard)
            {
                if (oldController != activeGamepad.name)
                {
                    // Each sprite array is indexed by the same i as uISprite, so it needs at least
                    // as many entries.
                    for (int i = 0; i < uISprite.Length; i++)
                    {
                        uISprite[i].sprite = uIKeyboardButton[i];
                    }
                }
            }

            //CONTROLLER
            if (activeGamepad.type == ControllerType.Joystick)
            {
                if (oldController != activeGamepad.name)
                {
                    if (activeGamepad.name == "Sony DualShock 4")//DUALSHOCK
                    {
                        for (int i = 0; i < uISprite.Length; i++)
                        {
                            uISprite[i].sprite = uIDualshockButton[i];
                        }
                    }
                    else//CONTROLLER
                    {
                        for (int i = 0; i < uISprite.Length; i++)
                        {
                            uISprite[i].sprite = uIControllerButton[i];
                        }
                    }
                }
            }

            oldController = activeGamepad.name;
        }
    }
}
