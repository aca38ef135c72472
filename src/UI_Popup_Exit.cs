/*
 * Popup that at Start writes the localized "#Exit_Text" and sets shadow offset -3,3 for Korean or
 * -2,2 for Japanese.
 */
using UnityEngine;

public class UI_Popup_Exit : UI_Popup_Base 
{
	public UILabel m_Label;

	LanguageManager m_LanguageManager;

	// OnDestroy
	void OnDestroy() {
		m_Label = null;
		m_LanguageManager = null;
	}

	// Use this for initialization
	void Start () 
	{
		m_LanguageManager = LanguageManager.GetInstance ();

		m_Label.text = m_LanguageManager.GetWord ("#Exit_Text");
		if (m_LanguageManager.GetLanguage () == SystemLanguage.Korean) {
			m_Label.effectDistance = new Vector2 (-3, 3);
		} else if(m_LanguageManager.GetLanguage () == SystemLanguage.Japanese) {
			m_Label.effectDistance = new Vector2 (-2, 2);
		}
	}
}
