using UnityEngine;
using UnityEngine.SceneManagement;

public class moonScript : MonoBehaviour
{
    public GameObject endImage;

    /// <summary>
    /// This only shows the end image. No scene is loaded here.
    /// </summary>
    public void LoadNextScene()
    {
        endImage.SetActive(true);
    }
}
