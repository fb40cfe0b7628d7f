using System.Collections.Generic;
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    public int hp;
    public int mp;
    public bool isFacingRight;

    public List<GameObject> Attacks;

    public bool StarGet;

    private bool Grounded;


    /// <summary>
    /// Read-only, so other scripts can query Grounded but not set it.
    /// </summary>
    public bool IsGrounded()
    {
        return Grounded;
    }
}
