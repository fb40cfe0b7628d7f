using UnityEngine;

public class HitBoxData : MonoBehaviour
{
    /// <summary>
    /// The zone starts switched off, out of range and dealing zero damage, so it does nothing until
    /// these are set.
    /// </summary>
    public bool active = false;
    public bool inRange = false;

    public int damage = 0;

    public bool projectile = false;
    public GameObject projectileObj;

    public void fireProjectile() { }
}
