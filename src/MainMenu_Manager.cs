/*
 * Title scene: Start sets the scene type, initializes AndroidButton_Manager, logs in to
 * GameCenterManager, caches the exit popup's parent and starts menu music. Play requests stage
 * select, and Show_ExitPopup opens the popup only while that parent is inactive.
 */
using UnityEngine;



public class MainMenu_Manager : MonoBehaviour {
    public UI_Popup_Base m_Popup_Exit;
    GameObject m_Popup_Exit_Parent;

	void OnDestroy() {
		m_Popup_Exit = null;
		m_Popup_Exit_Parent = null;
	}

	void Start() {
		COMMON.Common.Shared.m_CurSceneType = COMMON.eSceneType.eTitle;

		AndroidButton_Manager.GetInstance ().Init ();
		GameCenterManager.GetInstance ().LogIn ();
        m_Popup_Exit_Parent = m_Popup_Exit.transform.parent.gameObject;

        SoundManager.GetInstance().Play_MainMenu_BGM();
	}

	public void Play() {
		UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eStageSelect);
	}

    public void Show_ExitPopup()
    {
        if(!m_Popup_Exit_Parent.activeSelf) 
            m_Popup_Exit.Show_Popup();
    }
}
