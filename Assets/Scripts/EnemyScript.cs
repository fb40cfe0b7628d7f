/*
 * Patrols an enemy back and forth. Update counts frames, and on every 60th frame it reverses the
 * move direction and mirrors the sprite. FixedUpdate drives the Rigidbody2D sideways, and touching
 * the object named Player takes damage off that player's hp.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public int hp;
    public int damage;
    GameObject player;
    float horizontal = 1f;
    public bool isFacingRight = true;
    private float speed = 8f;
    /// <summary>
    /// Frames since the last turn; it is reset to 0 when it reaches 60.
    /// </summary>
    int counter;

    [SerializeField] private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        counter++;
        if (hp <= 0)
        {
            Destroy(gameObject);
        }
        // At the 60 frames per second that PlayerControls requests, this turns the enemy about
        // once a second. The sign change has to come before Flip, which compares it with
        // isFacingRight.
        if (counter==60)
        {
            counter = 0;
            horizontal *= -1f;
            Flip();
            
        }
    }
    private void Flip()
    {
        if (isFacingRight && horizontal < 0f || !isFacingRight && horizontal > 0f)
        {
            isFacingRight = !isFacingRight;
            Vector3 localScale = transform.localScale;
            localScale.x *= -1f;
            transform.localScale = localScale;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name=="Player")
        {
            // Damage goes to the player found by name in Start, not to the object read from the
            // collision.
            player.GetComponent<PlayerControls>().hp -= damage;
        }
    }
    private void FixedUpdate()
    {
        // Only x is overwritten, so gravity still acts on y; the horizontal speed is always plus
        // or minus 8.
        rb.velocity = new Vector2((horizontal * speed), rb.velocity.y);
    }

}
