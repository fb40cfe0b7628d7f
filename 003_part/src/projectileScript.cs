using UnityEngine;

public class projectileScript : MonoBehaviour
{
    /// <summary>
    /// Speed and damage are serialized per instance, so each projectile prefab can differ.
    /// </summary>
    public float speed;
    public int damage;
}
