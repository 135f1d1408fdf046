/*
 * Keeps one Image showing the prompt for the device player 0 used last. A keyboard gets the
 * keyboard sprite, a joystick named "Sony DualShock 4" gets the DualShock sprite, and any other
 * joystick gets the generic controller sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class UIButtonType : MonoBehaviour
{
    private Image startImage;
    public Sprite uIControllerButton;
    public Sprite uIDualshockButton;
    public Sprite uIKeyboardButton;

    private Player player;

    private void Awake()
    {
        //REWAIRED
        player = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        startImage = GetComponent<Image>();
    }

    void Update()
    {
        //GET LAST ACTIVE CONTROLER
        Controller activeGamepad = player.controllers.GetLastActiveController();
        // The sprite is reassigned every frame rather than only on a device change. With no last
        // active controller, the current sprite stays.
        if (activeGamepad != null)
        {
            //KEYBOARD
            if (activeGamepad.type == ControllerType.Keyboard)
            {
                startImage.sprite = uIKeyboardButton;
            }

            //CONTROLLER
            if (activeGamepad.type == ControllerType.Joystick)
            {
                if (activeGamepad.name == "Sony DualShock 4")//DUALSHOCK
                {
                    startImage.sprite = uIDualshockButton;
                }
                else//CONTROLLER
                {
                    startImage.sprite = uIControllerButton;
                }
            }
        }
    }
}
