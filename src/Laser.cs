/*
 * A laser that LaserControll switches on and off every shotDelay seconds, starting after
 * startDelay. While it is on, each frame casts a ray along transform.right, ends the line and
 * spark at the first hit, and respawns the player through LevelManager when the Player is hit.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
	public float rotationSpeed = 20f;

	public float distance = 40f;

	public LineRenderer laserLine;

	public GameObject laserSpark;

	public float startDelay;

	public float shotDelay = 1f;

	private LevelManager levelManager;

	bool shoot;

	// Start is called before the first frame update
	void Start()
	{
		// This is a global Physics2D setting. Rays that start inside a collider ignore that
		// collider, so the ray is not stopped by the laser's own collider.
		Physics2D.queriesStartInColliders = false;
		levelManager = FindObjectOfType<LevelManager>();
		InvokeRepeating("LaserControll", startDelay, shotDelay);
	}

	// Update is called once per frame
	void Update()
	{
		if(shoot)
			{
				RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, transform.right, distance);

				if(hitInfo.collider != null)
				{
						laserLine.SetPosition(1, hitInfo.point);
						laserSpark.transform.position = hitInfo.point;

						if(hitInfo.collider.CompareTag("Player"))
						{
								levelManager.RespawnPlayer();
						}
				}
				else
				{
						// On a miss the line runs the full distance, and the spark stays where it
						// was last placed.
						laserLine.SetPosition(1, transform.position + transform.right * distance);
				}

				laserLine.SetPosition(0, transform.position);
			}
	}

	void LaserControll()
	{
		if(shoot)
			{
					shoot = false;
          laserLine.enabled = false;
          laserSpark.SetActive(false);
			}
		else
		   	{
					shoot = true;
					laserLine.enabled = true;
          laserSpark.SetActive(true);
			}
	}
}
