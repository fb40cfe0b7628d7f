using System.Collections.Generic;
using UnityEngine;

public class PunchAttackScript : MonoBehaviour
{
    public List<GameObject> HitBoxes;
    public int BoxState;

    /// <summary>
    /// These are called as animation events, so renaming one means updating the clips that call it.
    /// </summary>
    public void TestPrint()
    {
        Debug.Log("Animation Event: PRINT");
    }

    /// <summary>
    /// HitBoxes needs at least two entries: index 0 here, and index 1 below.
    /// </summary>
    public void HitBoxOneOn()
    {
        HitBoxes[0].SetActive(true);
    }

    public void HitBoxOneOff()
    {
        HitBoxes[0].SetActive(false);
    }

    public void HitBoxTwoOn()
    {
        HitBoxes[1].SetActive(true);
    }

    public void HitBoxTwoOff()
    {
        HitBoxes[1].SetActive(false);
    }

    /// <summary>
    /// Deactivates this attack object itself, not just its hitboxes.
    /// </summary>
    public void EndAttack()
    {
        gameObject.SetActive(false);
    }

}
