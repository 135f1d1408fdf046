using UnityEngine;

public class ScaleWidthCamera : MonoBehaviour
{
    public int targetWidth = 1940;
    public float pixelsToUnits = 50f;

    // Start is called before the first frame update
    void Start()
    {
        if (Screen.width != 2560) //If our PC resolution is 2560 * 1440 it`s impossible to change camera height (ScaleWidthCamera doesn`t work)
        {
            // Keeps targetWidth pixels across. At 1920x1080: 1940/1920*1080 rounds to 1091, and
            // 1091/50/2 gives a size of 10.91.
            int targetHeight = Mathf.RoundToInt(targetWidth / (float)Screen.width * Screen.height);
            GetComponent<Camera>().orthographicSize = targetHeight / pixelsToUnits / 2;
        }
    }
}
