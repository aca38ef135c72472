using UnityEngine;

/// <summary>
/// Opens the option popup unless a purchase-complete popup is present.
/// </summary>
public class UI_Button_Option : UI_Button_Base 
{
	public UI_Popup_Base m_UI_Popup_Base;

	// OnDestroy
	void OnDestroy() {
		m_UI_Popup_Base = null;
	}
	public void Show_Option_Popup()
	{
		// 인앱 구매 완료 팝업이 떠 있으면 열지 않는다
		if(GameObject.Find("Popup_BuyInapp") != null)
		{
			return;
		}

		m_UI_Popup_Base.Show_Popup ();
	}
}
