/*
 * Sets the label to the localized "#Language" word at start. Korean uses shadow offset -1,1 with
 * height 15, Japanese -2,2 with height 11, and other languages keep inspector values.
 */
using UnityEngine;

public class UI_Language : MonoBehaviour 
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
		
		m_Label.text = m_LanguageManager.GetWord ("#Language");
		if (m_LanguageManager.GetLanguage () == SystemLanguage.Korean) {
			m_Label.effectDistance = new Vector2 (-1, 1);
			m_Label.height = 15;
		} else if(m_LanguageManager.GetLanguage () == SystemLanguage.Japanese) {
			m_Label.effectDistance = new Vector2 (-2, 2);
			m_Label.height = 11;
		}
	}
}
