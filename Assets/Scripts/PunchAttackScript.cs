/*
 * Holds a punch's hitboxes and a BoxState phase value. The On and Off methods enable or disable
 * the BoxCollider2D of HitBoxes[0] or [1], and the On methods set BoxState to the stage reached.
 * EndAttack returns BoxState to 0 and disables every hitbox. PlayerControls reads BoxState so that
 * idle and move animations do not override the punch.
 */
using System.Collections.Generic;
using UnityEngine;

public class PunchAttackScript : MonoBehaviour
{
    public List<GameObject> HitBoxes = new List<GameObject>();
    public int BoxState;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void TestPrint()
    {
        Debug.Log("test");
        BoxState = 1;
    }

    public void HitBoxOneOn()
    {
        // Needs at least one entry in HitBoxes, and two for the Two methods.
        HitBoxes[0].GetComponent<BoxCollider2D>().enabled = true;
        BoxState = 1;
    }
    public void HitBoxOneOff()
    {
        HitBoxes[0].GetComponent<BoxCollider2D>().enabled = false;
    }
    public void HitBoxTwoOn()
    {
        HitBoxes[1].GetComponent<BoxCollider2D>().enabled = true;
        BoxState = 2;
        Debug.Log("two on");
    }

    public void HitBoxTwoOff()
    {
        HitBoxes[1].GetComponent<BoxCollider2D>().enabled = false;
    }

    public void EndAttack()
    {
        BoxState = 0;
        foreach (GameObject Hitbox in HitBoxes)
        {
            Hitbox.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
