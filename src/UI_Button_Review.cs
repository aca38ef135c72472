/*
 * Review button. Start sets its localized label and a per-language shadow offset. Set_Review opens
 * an external URL, saves "true" under the three Reivew_*_10 keys, and hides the review popup.
 */
using UnityEngine;

public class UI_Button_Review : UI_Button_Base 
{
	public UILabel m_Label;

	public UI_Popup_Review m_UI_Popup_Review;

	LanguageManager m_LanguageManager;

	// OnDestroy
	void OnDestroy() {
		m_Label = null;
		m_UI_Popup_Review = null;
	
		m_LanguageManager = null;
	}
	
	// Use this for initialization
	void Start () 
	{
		m_LanguageManager = LanguageManager.GetInstance ();

		m_Label.text = m_LanguageManager.GetWord ("#ReviewButton_Text");
		// Korean uses offset -1,1 and Japanese -2,2; other languages keep the label's inspector
		// value.
		if (m_LanguageManager.GetLanguage () == SystemLanguage.Korean) {
			m_Label.effectDistance = new Vector2 (-1, 1);
		} else if(m_LanguageManager.GetLanguage () == SystemLanguage.Japanese) {
			m_Label.effectDistance = new Vector2 (-2, 2);
		}
	}
	
	public void Set_Review()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.sellarel.dominomarble");

		DataManager.Shard.Save_Data ("Reivew_1_10", "true");
		DataManager.Shard.Save_Data ("Reivew_2_10", "true");
		DataManager.Shard.Save_Data ("Reivew_3_10", "true");

		m_UI_Popup_Review.Hide_Popup ();
	}
}
