using System.Collections.Generic;
using UnityEngine;

public class PunchAttackScript : MonoBehaviour
{
    /// <summary>
    /// Serialized list filled in the Inspector; order gives which box is "one" and "two".
    /// </summary>
    public List<GameObject> HitBoxes;
    public int BoxState;

    public void TestPrint() { }

    public void HitBoxOneOn() { }

    public void HitBoxOneOff() { }

    public void HitBoxTwoOn() { }

    public void HitBoxTwoOff() { }

    public void EndAttack() { }
}
