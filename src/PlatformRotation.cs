/*
 * Starting one second after Start, this turns the Rigidbody2D a further 90 degrees every second
 * through MoveRotation and logs ROTATE each time.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class PlatformRotation : MonoBehaviour
{
    private Rigidbody2D myRigidbody;

    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        InvokeRepeating("RotatePlatform", 1f, 1f);
    }

    void RotatePlatform()
    {
        Debug.Log("ROTATE");
        myRigidbody.MoveRotation(myRigidbody.rotation + 90);
    }
}
