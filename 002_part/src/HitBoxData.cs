using UnityEngine;

public class HitBoxData : MonoBehaviour
{
    public bool active;
    public bool inRange;
    public int damage;
    public bool projectile;
    public GameObject projectileObj;

    /// <summary>
    /// Spawns only when projectile is true. The copy keeps the prefab's own position and rotation,
    /// and has no parent.
    /// </summary>
    public void fireProjectile()
    {
        if(projectile)
        {
            Instantiate(projectileObj);
        }
    }
}
