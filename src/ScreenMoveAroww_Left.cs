/*
 * Turns left camera movement on while a trigger collider overlaps this object.
 */
using UnityEngine;

public class ScreenMoveAroww_Left : MonoBehaviour
{

	void OnTriggerEnter (Collider _target)
	{
		TouchController.Shared.Set_Touch_MoveCamera_Left_On();
	}

	void OnTriggerExit (Collider _target)
	{
		TouchController.Shared.Set_MoveCamera_Left_Off();
	}
}
