using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControls : MonoBehaviour
{
    public int hp;
    public int mp;

    /// <summary>
    /// Player begins facing right; enemies share this default.
    /// </summary>
    public bool isFacingRight = true;
    public bool IsGrounded() { return false; }
    
    public List<GameObject> Attacks;

    /// <summary>
    /// Star starts uncollected each time the component loads.
    /// </summary>
    public bool StarGet = false;
}
