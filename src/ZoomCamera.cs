/*
 * Debug camera controls. Keypad plus and minus change the orthographic size by one, and I, J, K
 * and L move the camera one unit per press, each action logging a message.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        // Zooming in is refused at size 1 or below; for example, a size of 3 goes to 2, then 1,
        // then stays.
        if (Input.GetKeyDown(KeyCode.KeypadPlus) && GetComponent<Camera>().orthographicSize > 1f)
        {
            GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize - 1f;
            Debug.Log("Zoom+");
        }

        // Zooming out has no upper limit.
        if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize + 1f;
            Debug.Log("Zoom-");
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            // GetKeyDown fires once per press, so holding a key moves the camera only one unit.
            transform.position += Vector3.right * 1f;
            Debug.Log("Right");
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            transform.position += Vector3.left * 1f;
            Debug.Log("Left");
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            transform.position += Vector3.up * 1f;
            Debug.Log("Up");
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            transform.position += Vector3.down * 1f;
            Debug.Log("Down");
        }

    }
}
