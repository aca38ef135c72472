/*
 * Language choice toggle: at start it is on only if m_Language is the current language. Touching
 * it while off switches LanguageManager to that language and changes to the title scene.
 */
using UnityEngine;

public class UI_Button_Toggle_Language : UI_Button_Toggle_Base 
{
	public SystemLanguage m_Language;

	LanguageManager m_LanguageManager;

	// OnDestory
	void OnDestory() {
		m_LanguageManager = null;
	}

	// Use this for initialization
	new void Start () 
	{
		m_LanguageManager = LanguageManager.GetInstance ();

		if (m_LanguageManager.GetLanguage () == m_Language) {
			Set_On ();
		} else {
			Set_Off();
		}
	}

	public void Set_Touch()
	{
		if (!m_isOn) {
			base.Set_Touch();

			m_LanguageManager.SetLanguage(m_Language);

			UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eTitle);
		}
	}
}
