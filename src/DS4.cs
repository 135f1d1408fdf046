/*
 * Sets the light bar of every DualShock 4 assigned to Rewired player 0 to dS4LightColor, once at
 * scene start.
 */
using UnityEngine;
using Rewired;

public class DS4 : MonoBehaviour
{
    public Color32 dS4LightColor;

    private Player playerRew;

    void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        //GET DUALSHOCK
        foreach (Joystick j in playerRew.controllers.Joysticks)
        {
            // GetExtension returns null for joysticks without the DualShock 4 extension, and the
            // check below skips those.
            var ds4 = j.GetExtension<Rewired.ControllerExtensions.DualShock4Extension>();

            if (ds4 == null)
            {
                continue;
            }

            ds4.SetLightColor(dS4LightColor);//COLOR
        }
    }
}
