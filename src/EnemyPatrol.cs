/*
 * Walks an enemy back and forth using two probe circles. It turns around when the wall probe
 * overlaps whatIsWall or when the edge probe stops finding it, so it turns at walls and at ledges.
 * It rides moving platforms by becoming their child.
 */
using UnityEngine;

public class EnemyPatrol : MonoBehaviour
{
    public float moveSpeed;
    public bool moveRight;

    public Transform wallCheck;

    public float wallCheckRadius;
    public LayerMask whatIsWall;
    private bool hittingWall;
    private bool notAtEdge;

    public Transform edgeCheck;

    Rigidbody2D enemyRigidbidy;
    
	void Start ()
    {
        enemyRigidbidy = GetComponent<Rigidbody2D>();
	}

    void FixedUpdate()
    {
        hittingWall = Physics2D.OverlapCircle(wallCheck.position, wallCheckRadius, whatIsWall);
        // The edge probe uses the same radius and mask as the wall probe; finding ground there
        // means the enemy is not at an edge.
        notAtEdge = Physics2D.OverlapCircle(edgeCheck.position, wallCheckRadius, whatIsWall);

        // The flip happens before velocity is set, so the new direction applies in the same step.
        if (hittingWall || !notAtEdge)
        {
            moveRight = !moveRight;
        }

        if (moveRight)
        {
            // A negative x scale faces the sprite right.
            transform.localScale = new Vector3(-1f, 1f, 1f);
            enemyRigidbidy.velocity = new Vector2(moveSpeed, enemyRigidbidy.velocity.y);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            enemyRigidbidy.velocity = new Vector2(-moveSpeed, enemyRigidbidy.velocity.y);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "MovingPlatform"){
            // Parenting to the platform makes the enemy move with it.
            transform.parent = other.transform;
           
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        // The activeInHierarchy check avoids changing the parent while the object is inactive.
        if(other.transform.tag == "MovingPlatform" && gameObject.activeInHierarchy)
            {
                transform.parent = null;
            }
    }
}
