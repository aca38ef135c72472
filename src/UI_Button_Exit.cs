/*
 * Yes-button for exiting. Start sets its label from the language table entry #Yes_Text and picks a
 * shadow offset per language, and Set_Exit quits the application.
 */
using UnityEngine;

public class UI_Button_Exit : UI_Button_Base {

	public UILabel			m_Label					= null;
		
	private LanguageManager	m_LanguageManager		= null;


	/// <summary>
	/// release resource
	/// </summary>
	void OnDestroy()
	{
		m_Label					= null;
		m_LanguageManager		= null;
	}

	/// <summary>
	/// start method
	/// </summary>
	void Start()
	{
		m_LanguageManager	= LanguageManager.GetInstance();
		m_Label.text		= m_LanguageManager.GetWord("#Yes_Text");
		
		// Only Korean and English change the effect distance; other languages keep the label's
		// authored value.
		if(m_LanguageManager.GetLanguage() == SystemLanguage.Korean)
		{
			m_Label.effectDistance	= new Vector2(-1, 1);
		}
		else if(m_LanguageManager.GetLanguage() == SystemLanguage.English)
		{
			m_Label.effectDistance	= new Vector2(-2, 2);
		}
	}

	/// <summary>
	/// Set_Exit method
	/// </summary>
	public void Set_Exit()
	{
		//application quit
		Application.Quit();
	}
}
