/*
 * Restore-purchases button. At start it shows its localized label and hides its parent on Android.
 * Set_Restore shows the loading popup with restore text and asks IAPManager to restore.
 * Hide_BuyLoding closes that popup, and Show_BuyFailed reuses the failure popup to show
 * restore-complete text.
 */
using UnityEngine;

public class UI_Button_Restore : UI_Button_Base 
{
	public UILabel m_Label;

	LanguageManager m_LanguageManager;

	public UI_Popup_BuyLoding m_UI_Popup_BuyLoding;
	public UI_Popup_BuyFailed m_UI_Popup_BuyFailed;

	// OnDestroy
	void OnDestroy() {
		m_Label = null;
		m_LanguageManager = null;
		m_UI_Popup_BuyLoding = null;
		m_UI_Popup_BuyFailed = null;
	}
	
	// Use this for initialization
	void Start () 
	{
		m_LanguageManager = LanguageManager.GetInstance ();

		m_Label.text = m_LanguageManager.GetWord ("#Restore");
		// Korean uses shadow offset -1,1 and Japanese -2,2; other languages keep the label's
		// inspector value.
		if (m_LanguageManager.GetLanguage () == SystemLanguage.Korean) {
			m_Label.effectDistance = new Vector2 (-1, 1);
		} else if(m_LanguageManager.GetLanguage () == SystemLanguage.Japanese) {
			m_Label.effectDistance = new Vector2 (-2, 2);
		}
		
		// Hidden on Android, where purchases are restored by the store itself.
		if (Application.platform == RuntimePlatform.Android)
			transform.parent.gameObject.SetActive (false);
	}

	public void Hide_BuyLoding()
	{
		m_UI_Popup_BuyLoding.Hide_Popup ();
	}

	public void Show_BuyFailed()
	{
		m_UI_Popup_BuyFailed.Set_RestoreCompleteText ();
		m_UI_Popup_BuyFailed.Show_Popup ();
	}

	public void Set_Restore()
	{
		m_UI_Popup_BuyLoding.Set_RestoreLodingText ();
		m_UI_Popup_BuyLoding.Show_Popup ();

		IAPManager.GetInstance ().RestorePurchases ();
	}
}
