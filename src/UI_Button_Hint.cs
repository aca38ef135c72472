/*
 * Hint button that spawns the hint prefab for the current stage and mission and spends one stored
 * hint. The count is saved through DataManager under HintCount as a number string or "infinite".
 * Start and Set_Count copy it into m_Count, and an infinite count hides the count's parent. In
 * stage 1 the button is hidden in missions 1 and 3, and mission 2 gives one free hint tied to the
 * tutorial. m_isUse lets Show_Hint succeed only once per button instance.
 */
using UnityEngine;

public class UI_Button_Hint : UI_Button_Base {

	COMMON.Common					m_Common				= null;
	bool							m_isUse					= false;
		
	public UILabel					m_Count					= null;
	public UI_Popup_Shop 			m_UI_Popup_Shop			= null;
	
	private DataManager				m_DataManager			= null;


	/// <summary>
	/// release resource
	/// </summary>
	void OnDestroy()
	{
		m_Common				= null;
		m_Count					= null;
		m_UI_Popup_Shop			= null;
		m_DataManager			= null;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// start method
	/// </summary>
	void Start()
	{
		m_Common				= COMMON.Common.Shared;
		m_DataManager			= DataManager.Shard;

		if(m_Common.m_StageIndex == 1 && (m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 3))
		{
			//Hide Hint button
			gameObject.SetActive(false);
		}
		else if(m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 2)
		{
			//Hide count label
			m_Count.transform.parent.gameObject.SetActive(false);
		}
		
		//Get Hint Count
		string _B_HwaString					= m_DataManager.Load_Data("HintCount");
		// With no saved value the count shows 0, so the next press opens the shop.
		if(_B_HwaString					!= null) 
		{
			if(_B_HwaString.Equals("infinite"))
			{
				m_Count.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				m_Count.text						= _B_HwaString;
			}
		}
		else m_Count.text							= "0";
	}

	/// <summary>
	/// Show_Hint method
	/// </summary>
	public void Show_Hint()
	{
		//Set Blocking Logic
		if(m_isUse || (m_Common.m_StageIndex == 1 && (m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 3)) || !m_Common.m_isStart || m_Common.m_isPlay || m_Common.m_isClear || m_Common.m_isCameraMove) return;

		//stage1, Mission2 hint logic
		if(m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 2)
		{
			// The mission-2 hint is free and only works at tutorial step 1. It then advances
			// Tuto_Controller to step 2, which closes the tutorial.
			if(Tuto_Controller.Shared.m_Tuto_Step == 1)
			{
				//set isUse flag
				m_isUse										= true;
				
				//Instantiate Hint prefab
				GameObject _HintGameObject					= Instantiate(Resources.Load("Hint_Mission/Hint_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex)) as GameObject;
				_HintGameObject.GetComponent<Hint_Controller>().Show_Hint();
				
				Tuto_Controller.Shared.Set_Next_Tuto();
			}
		}
		else
		{
			//Get Hint Count
			if(m_Count.transform.parent.gameObject.activeSelf)
			{
				// The check reads the label text, not the saved value; "0" opens the hint shop
				// instead of showing a hint. If the count's parent is hidden (infinite), this
				// block is skipped and the hint is given without spending.
				if(m_Count.text.Equals("0")) 
				{
					m_UI_Popup_Shop.Show_Popup();
					m_UI_Popup_Shop.Show_HintShop();
					return;
				}
				
				string _C_HwaString						= m_DataManager.Load_Data("HintCount");
				if(_C_HwaString							!= null) 
				{
					if(!_C_HwaString.Equals("infinite"))
					{
						// The stored count is decremented and the label updated from the same
						// parse, e.g. "3" saves and shows "2". An "infinite" value is left
						// unchanged.
						m_DataManager.Save_Data("HintCount", (int.Parse(_C_HwaString) - 1).ToString());
						m_Count.text							= (int.Parse(_C_HwaString) - 1).ToString();
					}				
				}
			}
						
			//set isUse flag
			m_isUse										= true;
			
			//Instantiate Hint prefab
			GameObject _HintGameObject					= Instantiate(Resources.Load("Hint_Mission/Hint_" + m_Common.m_StageIndex + "_" + m_Common.m_MissionIndex)) as GameObject;
			// The prefab is loaded from Hint_Mission/Hint_{stage}_{mission}, e.g.
			// Hint_Mission/Hint_2_4, and must have a Hint_Controller component.
			_HintGameObject.GetComponent<Hint_Controller>().Show_Hint();
		}
	}

	/// <summary>
	/// Set_Count method
	/// </summary>
	public void Set_Count()
	{
		// UI_Button_ItemBox calls this through SendMessage after granting a hint, to refresh the
		// label under the same rules as Start.
		string _B_HwaString					= m_DataManager.Load_Data("HintCount");
		if(_B_HwaString					!= null)
		{
			if(_B_HwaString.Equals("infinite"))
			{
				m_Count.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				m_Count.text						= _B_HwaString;
			}
		}
		else m_Count.text							= "0";
	}
}
