/*
 * Turns right camera movement on while something touches this object, answering 3D collisions and
 * 3D trigger overlaps with the same calls.
 */
using UnityEngine;

public class ScreenMoveArrow_Right : MonoBehaviour
{

	void OnCollisionEnter (Collision _target)
	{
		TouchController.Shared.Set_Touch_MoveCamera_Right_On();
	}

	void OnCollisionExit (Collision _target)
	{
		TouchController.Shared.Set_MoveCamera_Right_Off();
	}

	void OnTriggerEnter (Collider _target)
	{
		TouchController.Shared.Set_Touch_MoveCamera_Right_On();
	}

	void OnTriggerExit (Collider _target)
	{
		TouchController.Shared.Set_MoveCamera_Right_Off();
	}
}
