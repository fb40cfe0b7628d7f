using UnityEngine;

public class starScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Only the object named Player collects it. It sets StarGet, which the goal requires, then
    /// removes the star.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name=="Player")
        {
            collision.gameObject.GetComponent<PlayerControls>().StarGet=true;
            Destroy(gameObject);
        }
    }
}
