/*
 * Drives the player character. Update reads input, regenerates hp and mp, updates the two UI fill
 * bars, chooses animations, fires the punch and magic attacks, and reloads the scene when hp
 * reaches 0. FixedUpdate applies the horizontal input as velocity. IsGrounded and isFacingRight
 * are public because the kill floor and projectiles read them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PlayerControls : MonoBehaviour
{
    private float horizontal;
    private float speed = 8f;
    private float jumpingPower = 16f;
    public int hp = 100;
    public int mp = 100;
    public bool isFacingRight = true;
    public List<GameObject> Attacks = new List<GameObject>();
    int frameCounter = 0;
    public bool StarGet=false;
    

    
    GameObject frameText;
    GameObject magicJuice;
    GameObject healthJuice;

    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundLayer;

    void Start()
    {
        // Regeneration below counts frames, so its speed in seconds follows this rate.
        Application.targetFrameRate = 60;
        frameText = GameObject.Find("FrameText");
        magicJuice = GameObject.Find("magicJuice");
        healthJuice = GameObject.Find("healthJuice");

    }

    private void Update()
    {
        //END GAME
        if (hp<=0)
        {
            // Restarts the level by reloading the active scene.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name, LoadSceneMode.Single);
        }
        frameCounter += 1;
        // At 60 frames per second, mp regains 15 per second (every 4th frame) and hp regains 4 per
        // second (every 15th frame); both stop at 100.
        if ((frameCounter%4==0) && (mp<100))
        {
            mp += 1;
        }
        if ((frameCounter % 15 == 0) && (hp < 100))
        {
            hp += 1;
        }
        // hp and mp use a 0–100 scale, so dividing by 100f gives the Image fill fraction; for
        // example, hp 75 fills 0.75.
        healthJuice.GetComponent<UnityEngine.UI.Image>().fillAmount = hp / 100f;
        magicJuice.GetComponent<UnityEngine.UI.Image>().fillAmount = mp / 100f;
        

        // The raw axis gives -1, 0 or 1 with no smoothing; FixedUpdate multiplies it by speed.
        horizontal = Input.GetAxisRaw("Horizontal");

        if (Input.GetButtonDown("Jump") && !IsGrounded())
        {
            Debug.Log("not grounded");
        }

        if (Input.GetButtonDown("Jump") && IsGrounded())
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpingPower);
            gameObject.GetComponent<Animator>().Play("jump");
        }

        // Ground animations play only when on the ground, with no jump press this frame, and while
        // the child PunchAttackScript has BoxState 0, so they do not cut into a jump or a punch in
        // progress.
        if (Input.GetButtonDown("Jump")==false && IsGrounded() && horizontal==0 && gameObject.GetComponentInChildren<PunchAttackScript>().BoxState==0)
        {
            gameObject.GetComponent<Animator>().Play("walking");
        }
        if (Input.GetButtonDown("Jump") == false && IsGrounded() && Mathf.Abs(horizontal) > 0 && gameObject.GetComponentInChildren<PunchAttackScript>().BoxState == 0)
        {
            gameObject.GetComponent<Animator>().Play("move");
        }

        if (Input.GetButtonDown("Fire1"))
        {
            // Attacks are looked up by GameObject name on each press; a missing entry only logs.
            GameObject atk = Attacks.Find(atk => atk.name == "PunchAttack");
            if (atk!=null)
            {
                atk.GetComponent<Animation>().Play();
                gameObject.GetComponent<Animator>().Play("punch");
            }
            else
            {
                Debug.Log("attack not found!");
            }
            
        }
        // Magic needs at least 50 mp and costs 50, so mp cannot drop below 0 here; mp is spent
        // only when the attack is found.
        if (Input.GetButtonDown("Fire2") && mp>=50)
        {
            GameObject atk = Attacks.Find(atk => atk.name == "MagicAttack");
            if (atk != null)
            {
                atk.GetComponent<Animation>().Play();
                gameObject.GetComponent<Animator>().Play("punch");
                mp -= 50;
            }
            else
            {
                Debug.Log("attack not found!");
            }

        }

        // Releasing Jump while rising halves the upward speed, which gives shorter hops for short
        // presses.
        if (Input.GetButtonUp("Jump") && rb.velocity.y > 0f)
        {
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
        }

        Flip();
        
    }

    private void FixedUpdate()
    {
        // Horizontal velocity comes from input on each physics step, while vertical velocity is
        // left to gravity and jumps.
        rb.velocity = new Vector2((horizontal * speed), rb.velocity.y);
    }

    public bool IsGrounded()
    {
        // Grounded when any collider on groundLayer lies within 0.2 units of groundCheck; the
        // returned Collider2D converts to true when non-null.
        return Physics2D.OverlapCircle(groundCheck.position, 0.2f, groundLayer);
    }

    private void Flip()
    {
        // Mirrors the player only when input points against the current facing, so zero input
        // keeps the facing.
        if (isFacingRight && horizontal < 0f || !isFacingRight && horizontal > 0f)
        {
            isFacingRight = !isFacingRight;
            Vector3 localScale = transform.localScale;
            localScale.x *= -1f;
            transform.localScale = localScale;
        }
    }
}
