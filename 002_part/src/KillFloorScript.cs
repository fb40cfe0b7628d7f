using UnityEngine;

public class KillFloorScript : MonoBehaviour
{
    /// <summary>
    /// Scene reference, assigned in the Inspector.
    /// </summary>
    public GameObject player;
}
