/*
 * Failure popup whose message the caller picks with Set_BuyFailedText or Set_RestoreCompleteText.
 * Each setter fetches LanguageManager itself when it is still null, so it also works before Start
 * runs.
 */
using UnityEngine;

public class UI_Popup_BuyFailed : UI_Popup_Base 
{
	public UILabel m_Text;

	LanguageManager m_LanguageManager;

	// OnDestroy
	void OnDestroy() {
		m_Text = null;
	}

	void Start()
	{
		if (m_LanguageManager == null) {
			m_LanguageManager = LanguageManager.GetInstance ();
		}
	}

	public void Set_BuyFailedText()
	{
		if (m_LanguageManager == null) {
			m_LanguageManager = LanguageManager.GetInstance ();
		}

		m_Text.text = m_LanguageManager.GetWord ("#BuyFailed_Text");
	}

	public void Set_RestoreCompleteText()
	{
		if (m_LanguageManager == null) {
			m_LanguageManager = LanguageManager.GetInstance ();
		}

		m_Text.text = m_LanguageManager.GetWord ("#RestoreComplete_Text");
	}
}
