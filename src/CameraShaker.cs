using UnityEngine;

/// <summary>
/// Once shouldShake is set, shakes this transform around where it stood for duration seconds, puts
/// it back there and clears the flag.
/// </summary>
public class CameraShaker : MonoBehaviour
{
    public bool shouldShake;

    public float duration = 0.3f; //TIME
    public float power = 0.2f; //DISTANCE

    private bool shaking;
    private float shakeTime;
    private Vector3 startPosition;

    void Update()
    {
        if (!shouldShake)
        {
            return;
        }

        if (!shaking)
        {
            startPosition = transform.localPosition;
            shakeTime = duration;
            shaking = true;
        }

        if (shakeTime > 0)
        {
            transform.localPosition = startPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * power;
            shakeTime -= Time.deltaTime;
        }
        else
        {
            //BACK IN PLACE
            transform.localPosition = startPosition;
            shaking = false;
            shouldShake = false;
        }
    }
}
