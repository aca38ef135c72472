/*
 * Loads the localized review text into the popup label when it starts, and sets the label's effect
 * offset for Korean or English; any other language keeps the offset already set on the label.
 */
using UnityEngine;

public class UI_Popup_Review : UI_Popup_Base
{
	public UILabel m_Label;
	private LanguageManager m_LanguageManager;

	void OnDestroy(){
		m_Label = null;
		m_LanguageManager = null;
	}

	// Use this for initialization
	void Start () {
		m_LanguageManager = LanguageManager.GetInstance();
		m_Label.text = m_LanguageManager.GetWord("#Review_Text");
		if(m_LanguageManager.GetLanguage() == SystemLanguage.Korean){
			m_Label.effectDistance = new Vector2(-1f,1);
		}else if(m_LanguageManager.GetLanguage() == SystemLanguage.English){
			m_Label.effectDistance = new Vector2(-2f,2);
		}
	}
}
