/*
 * Moves a spawned projectile in a straight line in the player's facing direction. It damages the
 * first Enemy-tagged trigger it touches and destroys itself on that hit or after 60 frames.
 */
using UnityEngine;

public class projectileScript : MonoBehaviour
{
    public float speed;
    public int damage;
    bool facingRight;
    int counter=0;
    // Start is called before the first frame update
    void Start()
    {
        facingRight = GameObject.Find("Player").GetComponent<PlayerControls>().isFacingRight;
        if (!facingRight)
        {
            // Direction is fixed at spawn. speed is in units per frame, because Update adds it to
            // x directly.
            speed *= -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        counter++;
        if (counter>=60)
        {
            // At 60 frames per second, this limits the projectile's life to about one second.
            Destroy(gameObject);
        }
        
        gameObject.transform.position = new Vector3(gameObject.transform.position.x + speed, gameObject.transform.position.y, gameObject.transform.position.z);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag=="Enemy")
        {
            collision.gameObject.GetComponent<EnemyScript>().hp -= damage;
            Destroy(gameObject);
        }
    }
}
