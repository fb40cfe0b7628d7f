using UnityEngine;

public class KillFloorScript : MonoBehaviour
{
    /// <summary>
    /// Scene reference, assigned in the Inspector.
    /// </summary>
    public GameObject player;
    Vector3 lastPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the player horizontally at its own fixed height, so a fall anywhere reaches it.
        gameObject.transform.position = new Vector3(player.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
        if (player.GetComponent<PlayerControls>().IsGrounded())
        {
            lastPos = player.transform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player entering moves it back to the last grounded position.
        if (collision.gameObject == player)
        {
            player.transform.position = new Vector3(lastPos.x, lastPos.y, lastPos.z);
        }
    }
}
