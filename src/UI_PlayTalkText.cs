/*
 * In Awake, sets the label to the localized "#Title_StageUnlock" word, with shadow offset -1.5,1.5
 * for Korean or -2,2 for Japanese.
 */
using UnityEngine;

public class UI_PlayTalkText : MonoBehaviour 
{
	public UILabel m_Text;

	COMMON.Common m_Common;
	LanguageManager m_LanguageManager;

	// OnDestroy
	void OnDestroy() {
		m_Text = null;

		m_Common = null;
		m_LanguageManager = null;
	}

	void Awake () 
	{
		m_Common = COMMON.Common.Shared;
		m_LanguageManager = LanguageManager.GetInstance ();

		m_Text.text = m_LanguageManager.GetWord ("#Title_StageUnlock");
		if (m_LanguageManager.GetLanguage () == SystemLanguage.Korean) {
			m_Text.effectDistance = new Vector2 (-1.5f, 1.5f);
		} else if(m_LanguageManager.GetLanguage () == SystemLanguage.Japanese) {
			m_Text.effectDistance = new Vector2 (-2, 2);
		}
	}
}
