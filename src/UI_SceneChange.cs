/*
 * Plays the scene transition by resizing the object's UIPanel rectangle every 0.01 s. On Awake the
 * panel grows by 300 per tick up to 6000. Set_SceneChange reverses the direction: it shrinks the
 * panel to 2 and then loads the scene that matches the stored scene type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class UI_SceneChange : MonoBehaviour {

	private static UI_SceneChange m_Instance = null;

	public static UI_SceneChange Shared{ 
		get{ 
			return m_Instance; 
		} 
	}

	private UIPanel m_Panel;
	private UI2DSprite m_Sprite;
	private bool _isOn;
	private COMMON.eSceneType m_NextSceneType;
	/// <summary>
	/// Width and height change by this amount on every tick.
	/// </summary>
	private float m_Speed = 300;
	private float _color = 1;

	void OnDestroy(){
		StopAllCoroutines();
		m_Panel = null;
		m_Sprite = null;
		
		m_Instance = null;
	}

	// Use this for initialization
	void Awake () {
		m_Instance = this;
		m_Panel = GetComponent<UIPanel>();
		_isOn = false;

		StartCoroutine("SceneChangeLoop");
	}

	public void Set_SceneChange(COMMON.eSceneType _sceneType){
		// Stops the running loop before switching direction, so two loops never resize the panel
		// together.
		StopCoroutine("SceneChangeLoop");
		_isOn = true;
		m_NextSceneType = _sceneType;
		COMMON.Common.Shared.m_CurSceneType = _sceneType;
		SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_ChangeScene_In);
		StartCoroutine("SceneChangeLoop");
	}

	IEnumerator SceneChangeLoop(){
		while(true){
			yield return new WaitForSeconds(0.01f);

			if(!_isOn){
				if(m_Panel.width < 6000){
					m_Panel.SetRect(0,0,m_Panel.width + m_Speed, m_Panel.height + m_Speed);
					// The "out" sound plays when a step leaves the width at exactly 300, as
					// happens on the first step from width 0.
					if(m_Panel.width == 300){
						SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_ChangeScene_Out);
					}
				}else{
					m_Panel.SetRect(0,0,6000,6000);
					break;
				}
			}else{
				if(m_Panel.width > 2){
					m_Panel.SetRect(0,0,m_Panel.width - m_Speed, m_Panel.height - m_Speed);
					// The width is clamped to 2 instead of going lower. On the next tick it is no
					// longer above 2, so the scene loads.
					if((m_Panel.width - m_Speed) <= 2){
						m_Panel.SetRect(0,0,2,2);
					}
				}else{
					// A scene type without a case here loads nothing, but the loop still ends.
					switch(m_NextSceneType){
						case COMMON.eSceneType.eTitle :
							SceneManager.LoadScene("Scene_Title");
						break;
						case COMMON.eSceneType.eStageSelect :
							SceneManager.LoadScene("Scene_StageSelect");
						break;
						case COMMON.eSceneType.eMissionSelect :
							SceneManager.LoadScene("Scene_MissionSelect");
						break;
						case COMMON.eSceneType.eInGame :
							SceneManager.LoadScene("Scene_InGame");
						break;
					}
					break;
				}
			}
		}
	}
}
