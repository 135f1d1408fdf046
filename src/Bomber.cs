/*
 * Each physics step this turns to face target, casts a ray along its facing up to distance, and
 * fires a bullet at bulletSpeed once that ray has stayed on a Player-tagged collider for
 * startTimeBtwShots seconds, counted down in timeBtwShots.
 */
using UnityEngine;

public class Bomber : MonoBehaviour
{
    public Transform target;
    public float timeBtwShots;
    public float startTimeBtwShots;
    public Transform firePoint;

    public GameObject bullet;
    public float distance = 10f;
    public float bulletSpeed = 18f;

    // Start is called before the first frame update
    void Start()
    {
        timeBtwShots = startTimeBtwShots;
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            // Setting transform.right points the local x-axis at the target, and both the raycast
            // and the bullet velocity below reuse that direction.
            transform.right = target.position - transform.position;
        }
        else
        {
            Debug.LogWarning("NO TARGET");
        }

        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, transform.right, distance);

        if (hitInfo.collider != null)
        {
            Debug.DrawLine(transform.position, hitInfo.point, Color.red);
            if (hitInfo.collider.CompareTag("Player"))
            {
                if (timeBtwShots <= 0)
                {
                    GameObject bulletClone = Instantiate(bullet, firePoint.position, Quaternion.identity);
                    bulletClone.GetComponent<Rigidbody2D>().velocity = transform.right * bulletSpeed;
                    timeBtwShots = startTimeBtwShots;
                }
                else
                {
                    timeBtwShots -= Time.deltaTime;
                }
            }
            else
            {
                // Hitting anything other than the player restarts the full countdown, so the
                // player must stay in sight. A ray that hits nothing leaves the countdown
                // unchanged.
                timeBtwShots = startTimeBtwShots;
            }
        }
    }
}
