/*
 * An always-on laser that spins about its z-axis at rotationSpeed degrees per second. Each frame
 * it casts a ray along transform.right up to distance and ends the line and spark at the first
 * hit. When that hit is the Player, LevelManager respawns the player.
 */
using UnityEngine;

public class LaserRotation : MonoBehaviour
{
	public float rotationSpeed = 20f;

	public float distance = 40f;

	public LineRenderer laserLine;

	public GameObject laserSpark;

	private LevelManager levelManager;

	// Start is called before the first frame update
	void Start()
    {
        Physics2D.queriesStartInColliders = false;
				levelManager = FindObjectOfType<LevelManager>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);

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
        	laserLine.SetPosition(1, transform.position + transform.right * distance);
    	}

    	laserLine.SetPosition(0, transform.position);
    }
}
