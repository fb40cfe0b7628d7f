/*
 * Applies a hitbox's damage to an enemy and can spawn a projectile. The trigger callbacks record
 * the last collider that entered and whether something still overlaps. While the box is marked
 * active, FixedUpdate takes damage off that collider's EnemyScript and then disables this object's
 * BoxCollider2D, so a single hit lands.
 */
using UnityEngine;

public class HitBoxData : MonoBehaviour
{

    public bool active;
    public bool inRange;
    public int damage;
    Collider2D myCollider;

    public bool projectile;
    public GameObject projectileObj;
    // Start is called before the first frame update
    void Start()
    {
    }

    private void FixedUpdate()
    {
        if (inRange && active)
        {
            Debug.Log(damage);
            if (myCollider != null)
            {
                if (myCollider.gameObject.tag == "Enemy")
                {
                    myCollider.gameObject.GetComponent<EnemyScript>().hp -= damage;
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
        if (projectile)
        {
            fireProjectile();
            // Cleared after firing, so setting the flag once spawns one projectile.
            projectile = false;
        }
        

    }

    public void fireProjectile()
    {
        // Spawns at this hitbox's position with no rotation; projectileScript picks the direction
        // from the player's facing.
        Instantiate(projectileObj, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        inRange = true;
        myCollider = collision;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // myCollider is kept after exit, so only inRange stops further hits.
        inRange = false;
        
    }
}
