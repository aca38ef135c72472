/*
 * Runs an in-app shop popup with two tabs, one for hints and one for magnets. Item counts live in
 * DataManager as strings under "HintCount" and "MagneticCount", and the text "infinite" stands for
 * an unlimited item. Each purchase button shows the loading popup and asks IAPManager to buy.
 * Items are granted only in the matching _Complete method: it updates the saved count, refreshes
 * the in-game button through SendMessage, shows the success popup and records the transaction with
 * Unity Analytics.
 */
using UnityEngine;
using UnityEngine.Analytics;

using COMMON;


public class UI_Popup_Shop : UI_Popup_Base
{

	public UI2DSprite m_Hint;
	public UI2DSprite m_Magnetic;

	public GameObject m_Shop_Hint;
	public GameObject m_Shop_Magnetic;

	public UILabel m_HintCurCount;
	public UILabel m_MagneticCurCount;

	/// <summary>
	/// This may be left unassigned, so the infinite-purchase methods null-check it before hiding
	/// it.
	/// </summary>
	public GameObject m_ButtonNoAds;

	public UI_Popup_BuyInapp m_UI_Popup_BuyInapp;
	public UI_Popup_BuyLoding m_UI_Popup_BuyLoding;
	public UI_Popup_BuyFailed m_UI_Popup_BuyFailed;

	/// <summary>
	/// This is assigned in Awake, and every method that loads or saves counts depends on Awake
	/// having run first.
	/// </summary>
	private DataManager m_DataManager;

	void OnDestroy(){
		m_Hint = null;
		m_Magnetic = null;
		
		m_Shop_Hint = null;
		m_Shop_Magnetic = null;
		
		m_HintCurCount = null;
		m_MagneticCurCount = null;
		
		m_ButtonNoAds = null;
		
		m_UI_Popup_BuyInapp = null;
		m_UI_Popup_BuyLoding = null;
		m_UI_Popup_BuyFailed = null;
		m_DataManager = null;
		
	}


	// Use this for initialization
	void Awake () {
		m_DataManager = DataManager.Shard;
		// If the hint tab is already active, Show_HintShop applies its tab highlight. Set_ReCount
		// then runs either way, so in that case the counts are read twice.
		if(m_Shop_Hint.activeSelf == true){
			Show_HintShop();
		}
		Set_ReCount();
	}

	/// <summary>
	/// Fills the two count labels. A missing value shows "0". The value "infinite" hides the
	/// label's parent object and leaves the text unchanged. Any other stored string is shown
	/// exactly as saved, without parsing.
	/// </summary>
	private void Set_ReCount(){
		string _hint_count = m_DataManager.Load_Data("HintCount");
		if(_hint_count != null){
			if(_hint_count.Equals("infinite")){
				m_HintCurCount.transform.parent.gameObject.SetActive(false);
			}else{
				m_HintCurCount.text = _hint_count;
			}
		}else{
			m_HintCurCount.text = "0";
		}

		string _magnetic_count = m_DataManager.Load_Data("MagneticCount");
		if(_magnetic_count != null){
			if(_magnetic_count.Equals("infinite")){
				m_MagneticCurCount.transform.parent.gameObject.SetActive(false);
			}else{
				m_MagneticCurCount.text = _magnetic_count;
			}
		}else{
			m_MagneticCurCount.text = "0";
		}
	}

	public void Show_HintShop(){
		Set_ReCount();
		// The selected tab's icon gets alpha 1 and the other tab's icon gets 0.3, with their RGB
		// unchanged. Show_MagneticShop reverses this.
		m_Hint.color = new Color(m_Hint.color.r, m_Hint.color.g, m_Hint.color.b, 1.0f);
		m_Magnetic.color = new Color(m_Magnetic.color.r, m_Magnetic.color.g, m_Magnetic.color.b, 0.3f);
		m_Shop_Hint.SetActive(true);
		m_Shop_Magnetic.SetActive(false);
	}

	public void Show_MagneticShop(){
		Set_ReCount();
		m_Hint.color = new Color(m_Hint.color.r, m_Hint.color.g, m_Hint.color.b, 0.3f);
		m_Magnetic.color = new Color(m_Magnetic.color.r, m_Magnetic.color.g, m_Magnetic.color.b, 1.0f);
		m_Shop_Hint.SetActive(false);
		m_Shop_Magnetic.SetActive(true);
	}

	public void Hide_BuyLoding(){
		m_UI_Popup_BuyLoding.Hide_Popup();
	}

	public void Show_BuyFailed(){
		m_UI_Popup_BuyFailed.Set_BuyFailedText();
		m_UI_Popup_BuyFailed.Show_Popup();
	}



	//힌트 구매
	public void Shop_Buy_Hint_1(){
		// Buying changes no count here. The loading popup stays up until the purchase flow calls
		// Hide_BuyLoding, Show_BuyFailed or a _Complete method.
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();

		IAPManager.GetInstance().Buy_Hint_1();
	}

	/// <summary>
	/// Adds one hint to the saved count, treating a missing value as 0. For example, a stored "4"
	/// becomes "5", which is saved and also shown in the label.
	/// </summary>
	public void Shop_Buy_Hint_1_Complete(){
		string _hint_count = m_DataManager.Load_Data("HintCount");
		int _count = 0;
		if(_hint_count != null){
			_count = int.Parse(_hint_count);
		}
		_count++;
		m_DataManager.Save_Data("HintCount", _count.ToString());

		m_HintCurCount.text = _count.ToString();

		// GameObject.Find returns only active objects, so the hint button is refreshed only while
		// it is active in the scene.
		GameObject _hintBox = GameObject.Find("Button_Hint");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}

		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Hint_1);
		// Records the product id, price and currency code with Unity Analytics.
		Analytics.Transaction("Hint_1", 0.99m, "USD");
	}

	public void Shop_Buy_Hint_2(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();
		
		IAPManager.GetInstance().Buy_Hint_2();
	}

	public void Shop_Buy_Hint_2_Complete(){
		string _hint_count = m_DataManager.Load_Data("HintCount");
		int _count = 0;
		if(_hint_count != null){
			_count = int.Parse(_hint_count);
		}

		// This package adds 3 hints; Shop_Buy_Hint_3_Complete follows the same steps and adds 5.
		_count += 3;
		m_DataManager.Save_Data("HintCount", _count.ToString());

		m_HintCurCount.text = _count.ToString();

		GameObject _hintBox = GameObject.Find("Button_Hint");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}

		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Hint_2);
		Analytics.Transaction("Hint_2", 1.99m, "USD");
	}

	public void Shop_Buy_Hint_3(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();
		
		IAPManager.GetInstance().Buy_Hint_3();
	}
	
	public void Shop_Buy_Hint_3_Complete(){
		string _hint_count = m_DataManager.Load_Data("HintCount");
		int _count = 0;
		if(_hint_count != null){
			_count = int.Parse(_hint_count);
		}

		_count += 5;
		m_DataManager.Save_Data("HintCount", _count.ToString());

		m_HintCurCount.text = _count.ToString();

		GameObject _hintBox = GameObject.Find("Button_Hint");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}

		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Hint_3);
		Analytics.Transaction("Hint_3", 2.99m, "USD");
	}

	public void Shop_Buy_Hint_infinity(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();
		
		IAPManager.GetInstance().Buy_Hint_Infinite();
	}

	public void Shop_Buy_Hint_infinity_Complete(){
		// Stores the "infinite" value in place of a number, which makes Set_ReCount and
		// UI_Shop_Hint treat hints as unlimited from then on.
		m_DataManager.Save_Data("HintCount", "infinite");

		m_HintCurCount.transform.parent.gameObject.SetActive(false);

		// SendMessage calls any Buy_Infinite method on the components of the hint panel object, so
		// that panel can swap its buttons for the infinite icon.
		m_Shop_Hint.SendMessage("Buy_Infinite");

		// An infinite purchase also turns off ads: the flag is saved here, and
		// Common.Shared.m_isNoAds is set at the end for the running session.
		m_DataManager.Save_Data("NoAds", "true");
		if(m_ButtonNoAds != null){
			m_ButtonNoAds.SetActive(false);
		}

		GameObject _hintBox = GameObject.Find("Button_Hint");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}

		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Hint_Infinite);
		Analytics.Transaction("Hint_Infinite", 9.99m, "USD");

		// The item box button is hidden only when magnets are also infinite, so owning both
		// unlimited items removes it.
		GameObject _itemBox = GameObject.Find("Button_ItemBox");
		if(_itemBox != null){
			string _magnetic_count = m_DataManager.Load_Data("MagneticCount");
			if(_magnetic_count != null){
				if(_magnetic_count.Equals("infinite")){
					_itemBox.SetActive(false);
				}
			}
		}
		Common.Shared.m_isNoAds = true;
	}

	//자석 구매
	public void Shop_Buy_Magnetic_1(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();
		
		IAPManager.GetInstance().Buy_Magnetic_1();
	}
	
	public void Shop_Buy_Magnetic_1_Complete(){
		string _hint_count = m_DataManager.Load_Data("MagneticCount");
		int _count = 0;
		if(_hint_count != null){
			_count = int.Parse(_hint_count);
		}
		_count++;
		// The magnet packages add 1, 4 and 7 to MagneticCount in turn, and they refresh
		// "Button_Magnet" in place of the hint button.
		m_DataManager.Save_Data("MagneticCount", _count.ToString());
		
		m_MagneticCurCount.text = _count.ToString();
		
		GameObject _hintBox = GameObject.Find("Button_Magnet");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}
		
		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Magnetic_1);
		Analytics.Transaction("Magnetic_1", 0.99m, "USD");
	}
	
	public void Shop_Buy_Magnetic_2(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();
		
		IAPManager.GetInstance().Buy_Magnetic_2();
	}
	
	public void Shop_Buy_Magnetic_2_Complete(){
		string _hint_count = m_DataManager.Load_Data("MagneticCount");
		int _count = 0;
		if(_hint_count != null){
			_count = int.Parse(_hint_count);
		}
		
		_count += 4;
		m_DataManager.Save_Data("MagneticCount", _count.ToString());
		
		m_MagneticCurCount.text = _count.ToString();
		
		GameObject _hintBox = GameObject.Find("Button_Magnet");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}
		
		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Magnetic_2);
		Analytics.Transaction("Magnetic_2", 1.99m, "USD");
	}
	
	public void Shop_Buy_Magnetic_3(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();
		
		IAPManager.GetInstance().Buy_Magnetic_3();
	}
	
	public void Shop_Buy_Magnetic_3_Complete(){
		string _hint_count = m_DataManager.Load_Data("MagneticCount");
		int _count = 0;
		if(_hint_count != null){
			_count = int.Parse(_hint_count);
		}
		
		_count += 7;
		m_DataManager.Save_Data("MagneticCount", _count.ToString());
		
		m_MagneticCurCount.text = _count.ToString();
		
		GameObject _hintBox = GameObject.Find("Button_Magnet");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}
		
		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Magnetic_3);
		Analytics.Transaction("Magnetic_3", 2.99m, "USD");
	}
	
	public void Shop_Buy_Magnetic_infinity(){
		m_UI_Popup_BuyLoding.Set_BuyLodingText();
		m_UI_Popup_BuyLoding.Show_Popup();
		
		IAPManager.GetInstance().Buy_Magnetic_Infinite();
	}

	public void Shop_Buy_Magnetic_infinity_Complete(){
		// Mirrors the infinite hint purchase with the magnet keys and panel. The ad flags are set
		// in the same way, and the recorded price differs.
		m_DataManager.Save_Data("MagneticCount", "infinite");
		
		m_MagneticCurCount.transform.parent.gameObject.SetActive(false);
		
		m_Shop_Magnetic.SendMessage("Buy_Infinite");
		
		m_DataManager.Save_Data("NoAds", "true");
		if(m_ButtonNoAds != null){
			m_ButtonNoAds.SetActive(false);
		}
		
		GameObject _hintBox = GameObject.Find("Button_Magnet");
		if(_hintBox != null){
			_hintBox.SendMessage("Set_Count");
		}
		
		m_UI_Popup_BuyInapp.Show_Popup();
		m_UI_Popup_BuyInapp.Set_BuyInapp(eInappState.eInapp_Magnetic_Infinite);
		Analytics.Transaction("Magnetic_Infinite", 5.99m, "USD");
		
		// This is the reverse check: the item box is hidden only if hints were already infinite.
		GameObject _itemBox = GameObject.Find("Button_ItemBox");
		if(_itemBox != null){
			string _hint_count = m_DataManager.Load_Data("HintCount");
			if(_hint_count != null){
				if(_hint_count.Equals("infinite")){
					_itemBox.SetActive(false);
				}
			}
		}
		Common.Shared.m_isNoAds = true;
	}
}
