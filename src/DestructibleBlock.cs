using UnityEngine;

/// <summary>
/// Takes six ball hits by default. Sprites run from oneLevel at health 5 down to fiveLevel at
/// health 1.
/// </summary>
public class DestructibleBlock : MonoBehaviour
{
    public Sprite oneLevel;
    public Sprite twoLevel;
    public Sprite threeLevel;
    public Sprite fourLevel;
    public Sprite fiveLevel;
    public int health = 6;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 12) //Ball
        {
            health--;

            if (health <= 0)
            {
                // Destroy takes effect at the end of the frame, so the checks below still run. At
                // zero, none of them match.
                Destroy(gameObject);
            }

            if (health == 5)
            {
                GetComponent<SpriteRenderer>().sprite = oneLevel;        //Change current sprite to oneLevel sprite
            }

            if (health == 4)
            {
                GetComponent<SpriteRenderer>().sprite = twoLevel;        //Change current sprite to twoLevel sprite
            }

            if (health == 3)
            {
                GetComponent<SpriteRenderer>().sprite = threeLevel;        //Change current sprite to threeLevel sprite
            }

            if (health == 2)
            {
                GetComponent<SpriteRenderer>().sprite = fourLevel;        //Change current sprite to fourLevel sprite
            }

            if (health == 1)
            {
                GetComponent<SpriteRenderer>().sprite = fiveLevel;        //Change current sprite to fiveLevel sprite
            }
        }
    }
}
