/*
 * Shows a prompt sprite that matches the device Rewired player 0 used last: keyboard, DualShock 4
 * or any other joystick. Update reassigns the sprite only when the active controller's name
 * differs from the name seen on the previous frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Rewired;

public class ButtonType : MonoBehaviour
{
    private Player player;
    [SerializeField] public Sprite controllerButton;
    [SerializeField] public Sprite dualshockButton;
    [SerializeField] public Sprite keyboardButton;
    private SpriteRenderer startSprite;
    string oldController;

    void Awake()
    {
        player = ReInput.players.GetPlayer(0);
        startSprite = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Null until some controller has given input; until then the sprite stays as set on the
        // object.
        Controller activeController = player.controllers.GetLastActiveController();

        if (activeController != null)
        {
            switch (activeController.type)
            {
            
                case ControllerType.Keyboard:
                    // oldController starts null, so the first active controller always sets a
                    // sprite.
                    if (oldController != activeController.name)
                    {
                        startSprite. sprite = keyboardButton;
                    }
                    break;

                case ControllerType.Joystick:
                    if (oldController != activeController.name)
                    {
                        // Only the exact Rewired name "Sony DualShock 4" selects dualshockButton;
                        // every other joystick uses controllerButton.
                        if (activeController.name == "Sony DualShock 4")
                        {
                            startSprite.sprite = dualshockButton;
                        }
                        else
                        {
                            startSprite.sprite = controllerButton;
                        }
                    }
                    break;
            }

            // Other controller types set no sprite but still update the remembered name.
            oldController = activeController.name;
        }
    }
}
