using UnityEngine;

public class projectileScript : MonoBehaviour
{
    /// <summary>
    /// Both set per projectile prefab in the Inspector.
    /// </summary>
    public float speed;
    public int damage;
}
