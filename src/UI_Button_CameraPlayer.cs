/*
 * Button whose click clears the shared camera-move flag and hides its parent.
 */
using UnityEngine;

public class UI_Button_CameraPlayer : UI_Button_Base {

	private void OnClick()
	{
		COMMON.Common.Shared.m_isPlay_CameraMove = false;
		transform.parent.gameObject.SetActive(false);
	}
}
