/*
 * Each frame, while isFollowing is true, moves the camera to the player's position plus a fixed x
 * and y offset and keeps the camera's own z.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    
    public bool isFollowing;
    
    public float xOffset;

    public float yOffset;
    void Start()
    {
        // Following is switched on at start, whatever value the inspector holds.
        isFollowing = true;
    }

    void Update()
    {
        if (isFollowing){
            transform.position = new Vector3(player.transform.position.x + xOffset, player.transform.position.y + yOffset, transform.position.z);
        }
    }
}
