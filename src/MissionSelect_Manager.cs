/*
 * Mission-select scene: Start tints the camera background and background line with the same
 * per-stage colors as the in-game scene, leaving stages outside 1 to 5 with their inspector
 * colors, and sets the AndroidButton_Manager scene state. Back requests the stage-select scene.
 */
using UnityEngine;
using COMMON;

public class MissionSelect_Manager : MonoBehaviour {

	public Camera m_MainCamera;
	public UI2DSprite m_BG_Line;

	void OnDestroy() {
		m_MainCamera = null;
		m_BG_Line = null;
	}
	
	void Start () {
		switch ( Common.Shared.m_StageIndex ) {
		case 1:
			m_MainCamera.backgroundColor = new Color(1.00f, 0.7372549f, 0.7058824f, 0f);
			m_BG_Line.color = new Color(1.00f, 0.6862745f, 0.6862745f, 1.00f);
			break;
		case 2:
			m_MainCamera.backgroundColor = new Color(0.4117647f, 0.8980392f, 1.00f, 0f);
			m_BG_Line.color = new Color(0.5647059f, 0.9254902f, 1.00f, 1.00f);
			break;
		case 3:
			m_MainCamera.backgroundColor = new Color(0.25490198f, 0.8666667f, 0.6156863f, 0f);
			m_BG_Line.color = new Color(0.14901961f, 0.7882353f, 0.5254902f, 1.00f);
			break;
		case 4:
			m_MainCamera.backgroundColor = new Color(1.00f, 0.7529412f, 0.2784314f, 0f);
			m_BG_Line.color = new Color(1.00f, 0.6901961f, 0.2509804f, 1.00f);
			break;
		case 5:
			m_MainCamera.backgroundColor = new Color(0.94509804f, 0.6117647f, 1.00f, 0f);
			m_BG_Line.color = new Color(0.93333334f, 0.5137255f, 1.00f, 1.00f);
			break;
		}

		AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eMissionSelect);
	}

	public void Back() {
		UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eStageSelect);
	}

}
