/*
 * Free item box that grants a hint or a magnet. It holds at most two boxes per cycle and refills
 * 12 hours after the last one is used. It saves ItemBox_Count and ItemBox_Time (the refill
 * deadline in DateTime ticks, or "0" when no wait is running) through DataManager. Start decides
 * visibility and resumes any running countdown. Get_Item checks that a box is ready and then
 * either grants at once (no-ads players) or shows a Unity ad. Get_VideoAd_Complete draws the item,
 * updates the count and starts the 12-hour TimeLoop countdown when the count reaches zero.
 */
using UnityEngine;
using System.Collections;

public class UI_Button_ItemBox : UI_Button_Base {

	public UILabel						m_TimeLabel					= null;
	public UILabel						m_TimeLabelShadow			= null;
	public GameObject					m_CountObject				= null;
	public UILabel						m_CountLabel				= null;
	public UILabel						m_CountLabelShadow			= null;
	
	public UI_Popup_BuyInapp			m_UI_Popup_BuyInapp			= null;
	
	/// <summary>
	/// Refill deadline in whole seconds, recomputed by TimeLoop each tick.
	/// </summary>
	long 								m_Time						= 0;
	/// <summary>
	/// Box count loaded in Get_Item and decremented in Get_VideoAd_Complete, which assumes Get_Item
	/// ran first.
	/// </summary>
	int									m_cur_Count					= 0;
		
	private DataManager					m_DataManager				= null;
	private COMMON.Common				m_Common					= null;

	/// <summary>
	/// Once set, these flags force every draw toward the other item.
	/// </summary>
	private bool						_isHint_Infinite			= false;
	private bool						_isMagnetic_Infinite		= false;


	/// <summary>
	/// release resource
	/// </summary>
	void OnDestroy()
	{
		m_TimeLabel				= null;
		m_TimeLabelShadow		= null;
		m_CountObject			= null;
		m_CountLabel			= null;
		m_CountLabelShadow		= null;
		m_UI_Popup_BuyInapp		= null;
		m_DataManager			= null;
		m_Common				= null;
		
	}

	/// <summary>
	/// start method
	/// </summary>
	void Start()
	{
		m_DataManager			= DataManager.Shard;
		m_Common				= COMMON.Common.Shared;
	
		//Get Stage1_Mission5 Success Data
		string _Stage1_5			 					= m_DataManager.Load_Data("Stage1_5");
		string _B_HwaString								= m_DataManager.Load_Data("HintCount");
		string _C_HwaString								= m_DataManager.Load_Data("MagneticCount");
		
		//Set ItemBox Draw Flag
		if(_B_HwaString != null && _B_HwaString.Equals("infinite")) _isHint_Infinite = true;
		// The box stays hidden until Stage1_5 has been saved, or when both hints and magnets are
		// infinite, since it would have nothing to give.
		if(_C_HwaString != null && _C_HwaString.Equals("infinite")) _isMagnetic_Infinite = true;
		
		//hide ItemBox logic
		if(_Stage1_5 == null || (_isHint_Infinite && _isMagnetic_Infinite))
		{
			//Hide ItemBox
			gameObject.SetActive(false);
		}
		else
		{
			//Get ItemBox data
			string _C_ItemBox_Count							= m_DataManager.Load_Data("ItemBox_Count");
			string _C_ItemBox_Time							= m_DataManager.Load_Data("ItemBox_Time");
			
			//ItemBox_Count exception
			if(_C_ItemBox_Count == null)
			{
				//Save initial data
				m_DataManager.Save_Data("ItemBox_Count", "2");
				// On first use the box starts with two items and no pending timer.
				m_DataManager.Save_Data("ItemBox_Time", "0");
				
				//Show ItemBox Count
				m_CountObject.SetActive(true);
				m_CountLabel.text								= "2";
				m_CountLabelShadow.text							= m_CountLabel.text;
			}
			else if(_C_ItemBox_Count.Equals("0"))
			{
				if(_C_ItemBox_Time == null)
				{
					// When the count is "0" and no deadline is set, a new deadline 12 hours from
					// now is stored in ticks (100 ns units) and the countdown starts.
					_C_ItemBox_Time								= System.DateTime.Now.AddHours(12).Ticks.ToString();
					m_DataManager.Save_Data("ItemBox_Time", _C_ItemBox_Time);
					StartCoroutine("TimeLoop");
				}
				else if(_C_ItemBox_Time.Equals("0"))
				{
					_C_ItemBox_Time								= System.DateTime.Now.AddHours(12).Ticks.ToString();
					m_DataManager.Save_Data("ItemBox_Time", _C_ItemBox_Time);
					StartCoroutine("TimeLoop");
				}
				else
				{
					// An existing deadline is resumed, so the countdown continues across scene
					// loads and restarts.
					StartCoroutine("TimeLoop");
				}
			}
			else
			{
				//Show ItemBox Count
				m_CountObject.SetActive(true);
				// The count badge is shown only for a nonzero count; at "0" only the timer label
				// is updated.
				m_CountLabel.text								= _C_ItemBox_Count;
				m_CountLabelShadow.text							= m_CountLabel.text;
			}
		}		
	}

	/// <summary>
	/// Get_Item method
	/// </summary>
	public void Get_Item()
	{
		//tutorial, gameready blocking logic
		if(GameObject.Find("Tutorial_Panel_GameObject") != null || m_Common.m_isPlay) return;

		//Get ItemBox Data
		string _ItemBox_Time							= m_DataManager.Load_Data("ItemBox_Time");
		string _ItemBox_Count							= m_DataManager.Load_Data("ItemBox_Count");
		string _B_HwaString								= m_DataManager.Load_Data("HintCount");
		string _C_HwaString								= m_DataManager.Load_Data("MagneticCount");
		
		//Set ItemBox Draw Flag
		if(_B_HwaString != null && _B_HwaString.Equals("infinite")) _isHint_Infinite = true;
		// The infinite flags are re-read so that items made infinite after Start are left out of
		// the draw.
		if(_C_HwaString != null && _C_HwaString.Equals("infinite")) _isMagnetic_Infinite = true;
		
		//Get ItemBox_Count
		if(_ItemBox_Count != null)
		{
			// A box is given only when the count is above 0 and the time is "0"; a running
			// countdown blocks it.
			m_cur_Count										= int.Parse(_ItemBox_Count);

			//Blocking logic : cur count, remain time
			if(m_cur_Count > 0 && _ItemBox_Time != null && _ItemBox_Time.Equals("0"))
			{
				//ItemBox Produce Logic
				if(m_Common.m_isNoAds)
				{
					Get_VideoAd_Complete();
				}
				else
				{
					// Only the ad is shown here; no item is granted in this branch.
					AdsManager.GetInstance().Show_UnityAd();
				}
			}
		}
	}

	/// <summary>
	/// Get_VideoAd_Complete method
	/// </summary>
	public void Get_VideoAd_Complete()
	{
		//Show inapp popup
		m_UI_Popup_BuyInapp.Show_Popup();

		//get random num
		Random.InitState((int)System.DateTime.Now.Ticks);
		// The generator is reseeded from the clock each time, and Range(0, 1000) yields 0–999.
		int _RandomNum									= Random.Range(0, 1000);
		
		//select item logic
		if(_isHint_Infinite)
		{
			// An infinite item is never drawn: if hints are infinite it always gives a magnet, and
			// if magnets are infinite it always gives a hint.
			Get_Magnetic();
		}
		else if(_isMagnetic_Infinite)
		{
			Get_Hint();
		}
		else if(_RandomNum < 199)
		{
			// Values 0–198 give a hint, 199 of 1000 (19.9%); the other 80.1% give a magnet.
			Get_Hint();
		}
		else
		{
			Get_Magnetic();
		}
		
		m_cur_Count--;
		m_DataManager.Save_Data("ItemBox_Count", m_cur_Count.ToString());
		
		// Using the last box hides the badge, stores a deadline 12 hours ahead and starts the
		// countdown.
		if(m_cur_Count == 0)
		{
			//Hide ItemBox Count
			m_CountObject.SetActive(false);
			m_CountLabel.text								= "0";
			m_CountLabelShadow.text							= m_CountLabel.text;
			
			//Set and Start ItemBox Timer
			m_DataManager.Save_Data("ItemBox_Time", System.DateTime.Now.AddHours(12).Ticks.ToString());
			StartCoroutine("TimeLoop");
		}
		else
		{
			//Show ItemBox Count
			m_CountObject.SetActive(true);
			m_CountLabel.text								= m_cur_Count.ToString();
			m_CountLabelShadow.text							= m_CountLabel.text;
		}
	}
	
	/// <summary>
	/// Get_Hint method
	/// </summary>
	private void Get_Hint()
	{
		//Show Popup UI
		m_UI_Popup_BuyInapp.Set_GetItem(COMMON.eInappState.eInapp_Hint_1);
		
		//Get hint count data
		string _B_HwaString							= m_DataManager.Load_Data("HintCount");
		
		//Get data nil exception processing
		int _Count											= 0;
		// A missing value counts as 0, so the first grant saves "1".
		if(_B_HwaString != null) _Count						= int.Parse(_B_HwaString);
		
		_Count++;
		m_DataManager.Save_Data("HintCount", _Count.ToString());
		
		//Set Label
		GameObject _Upgrade_UI						= GameObject.Find("Button_Hint");
		if(_Upgrade_UI)
		{
			// The hint button's label is refreshed through its Set_Count; this is skipped if no
			// object named Button_Hint exists.
			_Upgrade_UI.SendMessage("Set_Count");
		}
	}

	/// <summary>
	/// Get_Magnetic method
	/// </summary>
	private void Get_Magnetic()
	{
		//Show Popup UI
		m_UI_Popup_BuyInapp.Set_GetItem(COMMON.eInappState.eInapp_Magnetic_1);
		
		//Get magnetic count data
		string _C_HwaString						= m_DataManager.Load_Data("MagneticCount");
		
		//Get data nil exception processing
		int _Count										= 0;
		if(_C_HwaString != null) _Count						= int.Parse(_C_HwaString);
		
		_Count++;
		m_DataManager.Save_Data("MagneticCount", _Count.ToString());
		
		//Set Label
		GameObject _Upgrade_UI						= GameObject.Find("Button_Magnet");
		if(_Upgrade_UI)
		{
			// Same refresh for the magnet button, found by the name Button_Magnet.
			_Upgrade_UI.SendMessage("Set_Count");
		}
	}
		
	/// <summary>
	/// ItemBox time loop logic
	/// </summary>
	IEnumerator TimeLoop () 
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			
			string _ItemBox_TimeString				= m_DataManager.Load_Data("ItemBox_Time");
			long _ItemBox_Time							= 0;
			
			if(_ItemBox_TimeString != null)
			{
				// Ticks times 1e-7 gives seconds, so both times are whole seconds and their
				// difference is the remaining time.
				m_Time								= (long)(long.Parse(_ItemBox_TimeString) * 0.0000001);
				long _Now_Time							= (long)(System.DateTime.Now.Ticks * 0.0000001);
				_ItemBox_Time						= m_Time - _Now_Time;
				
				//time out processing
				if(_ItemBox_Time <= 0)
				{
					//Clear Label
					m_TimeLabel.text					= "";
					// On expiry the label is cleared, the time is reset to "0" and the count is
					// refilled to 2, which makes the box usable again.
					m_TimeLabelShadow.text				= m_TimeLabel.text;
					
					//Save Time
					m_DataManager.Save_Data("ItemBox_Time", "0");
					
					//Show ItemBox Count
					m_CountObject.SetActive(true);
					m_CountLabel.text					= "2";
					m_CountLabelShadow.text				= m_CountLabel.text;
					
					//Save Count
					m_DataManager.Save_Data("ItemBox_Count", m_CountLabel.text);
										
					//Stop Logic
					StopCoroutine("TimeLoop");	
					
					// The break ends the coroutine; the next countdown needs a new StartCoroutine.
					break;
				}
				
				// Example: 45296 s left gives hour 45296/3600 = 12, minute (45296 − 43200)/60 = 34
				// and second 45296 % 60 = 56, shown as "12:34:56".
				int _Hour 								= Mathf.FloorToInt((_ItemBox_Time%86400)/3600);
				int _Min 								= Mathf.FloorToInt(((_ItemBox_Time%86400)-(_Hour * 3600))/60);
				int _Sec 								= Mathf.FloorToInt(_ItemBox_Time % 60);

				m_TimeLabel.text						= _Hour.ToString();
				m_TimeLabel.text						+= string.Format(":{0:00}", _Min);
				m_TimeLabel.text						+= string.Format(":{0:00}", _Sec);
				m_TimeLabelShadow.text					= m_TimeLabel.text;
			}
		}
	}		
}
