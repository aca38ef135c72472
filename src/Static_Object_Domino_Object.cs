/*
 * Plays the collision effect whenever any collider enters this domino's trigger.
 */
using UnityEngine;

public class Static_Object_Domino_Object : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D _target)
    {
        SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_InGame_Collision);
    }
}
