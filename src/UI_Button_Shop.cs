/*
 * Opens the shop popup and switches it to the hint section.
 */
using UnityEngine;

public class UI_Button_Shop : UI_Button_Base 
{
	public UI_Popup_Shop m_UI_Popup_Shop;

	// OnDestroy
	void OnDestroy() {
		m_UI_Popup_Shop = null;
	}
	
	public void Show_Popup()
	{
		m_UI_Popup_Shop.Show_Popup ();
		m_UI_Popup_Shop.Show_HintShop ();
	}
}
