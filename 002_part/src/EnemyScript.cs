using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    /// <summary>
    /// Set per enemy in the Inspector.
    /// </summary>
    public int hp;
    public int damage;
    public bool isFacingRight;    
}
