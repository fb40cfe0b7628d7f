using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public int hp;
    public int damage;
    /// <summary>
    /// Starts facing right, matching the player's default.
    /// </summary>
    public bool isFacingRight = true;
}
