/*
 * Ends the level at the moon. When the object named Player enters with StarGet set, the end image
 * is shown, and a later Fire1 press loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class moonScript : MonoBehaviour
{
    public GameObject endImage;
    private bool end;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (end && Input.GetButtonDown("Fire1"))
        {
            LoadNextScene();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            if (collision.gameObject.GetComponent<PlayerControls>().StarGet)
            {
                // Gives the end image a white, opaque colour and arms the end flag.
                endImage.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(255, 255, 255, 255);
                end = true;
            }
        }
    }
    public void LoadNextScene()
    {
        // Uses the next build index, so scene order in the build settings sets the level sequence.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
