using UnityEngine;

public class KillFloorScript : MonoBehaviour
{
    /// <summary>
    /// Player reference is serialized and assigned in the Inspector.
    /// </summary>
    public GameObject player;
}
