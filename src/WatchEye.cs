/*
 * Turns this object each physics step so its local x axis points at target.
 */
using UnityEngine;

public class WatchEye : MonoBehaviour
{
    public Transform target;

    void FixedUpdate() {
        if(target != null) {
            transform.right = target.position - transform.position;
        } else {
            Debug.LogWarning("NO TARGET");
        }
    }
}
