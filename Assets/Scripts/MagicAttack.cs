using UnityEngine;

/// <summary>
/// No logic here. PlayerControls finds the attack object by its name.
/// </summary>
public class MagicAttack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
