using UnityEngine;
using UnityEngine.SceneManagement;

public class moonScript : MonoBehaviour
{
    /// <summary>
    /// Public fields on a MonoBehaviour are serialized, so this image is assigned in the Inspector.
    /// </summary>
    public GameObject endImage;

    public void LoadNextScene() { }
}
