using UnityEngine;

using COMMON;

/// <summary>
/// No-ads shop popup. Shop_Buy_NoAds only shows the loading popup and asks IAPManager to buy;
/// IAPManager then sends Hide_BuyLoding, and Show_BuyFailed or Shop_Buy_NoAds_Complete.
/// </summary>
public class UI_Popup_NoAdsShop : UI_Popup_Base
{
	public GameObject m_ButtonNoAds;

	public UI_Popup_BuyLoding m_UI_Popup_BuyLoding;
	public UI_Popup_BuyFailed m_UI_Popup_BuyFailed;

	void OnDestroy(){
		m_ButtonNoAds = null;

		m_UI_Popup_BuyLoding = null;
		m_UI_Popup_BuyFailed = null;
	}

	public void Hide_BuyLoding(){
		m_UI_Popup_BuyLoding.Hide_Popup();
	}

	public void Show_BuyFailed(){
		m_UI_Popup_BuyFailed.Set_BuyFailedText();
		m_UI_Popup_BuyFailed.Show_Popup();
	}

	//광고 제거 구매
	public void Shop_Buy_NoAds(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();

		IAPManager.GetInstance().Buy_NoAds();
	}

	/// <summary>
	/// No-ads is saved and set in memory through Common.Shared, and the no-ads button is hidden.
	/// </summary>
	public void Shop_Buy_NoAds_Complete(){
		DataManager.Shard.Save_Data("NoAds", "true");
		Common.Shared.m_isNoAds = true;

		if(m_ButtonNoAds != null){
			m_ButtonNoAds.SetActive(false);
		}
	}
}
