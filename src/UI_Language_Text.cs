/*
 * Localized label: at start it looks up m_LanguageTag in LanguageManager and writes the word to
 * the UILabel on the same object.
 */
using UnityEngine;

public class UI_Language_Text : MonoBehaviour 
{
	public string m_LanguageTag;

	UILabel m_Text;
	
	LanguageManager m_LanguageManager;
	
	// OnDestroy
	void OnDestroy() {
		m_LanguageTag = null;
		m_Text = null;
		
		m_LanguageManager = null;
	}
	
	// Use this for initialization
	void Start () 
	{
		m_LanguageManager = LanguageManager.GetInstance ();

		m_Text = GetComponent<UILabel> ();

		m_Text.text = m_LanguageManager.GetWord (m_LanguageTag);
	}
}
