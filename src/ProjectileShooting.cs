using UnityEngine;

/// <summary>
/// Fires along local x on a fixed schedule, with no aim or sight check. bullet must have a
/// Rigidbody2D.
/// </summary>
public class ProjectileShooting : MonoBehaviour
{
    public Transform firePoint;
    public GameObject bullet;
    public float bulletSpeed = 14f;
    public float startDelay = 1f;     //Delay untill 1st shoot
    public float shootDelay = 1f;    //Delay between shots

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("LaunchProjectile", startDelay, shootDelay);    //LaunchProjectile, startDelay - 1st shoot, repeating shootDelay - each shoot
    }

    void LaunchProjectile()
    {
      GameObject bulletClone = Instantiate(bullet, firePoint.position, Quaternion.identity);
      // Velocity is set once. After that, the bullet's own physics moves it.
      bulletClone.GetComponent<Rigidbody2D>().velocity = transform.right * bulletSpeed;
    }
}
