/*
 * Builds the stage-unlock popup: it localizes the title in Awake and sets the title's effect
 * offset for Korean or English. Set_Stage fills the count label from the current stage index.
 */
using UnityEngine;

public class UI_Popup_StageUnlock : UI_Popup_Base
{
	public UILabel m_Title;
	public UILabel m_Count;
	public UILabel m_CountShadow;

	private COMMON.Common m_Common;
	private LanguageManager m_LanguageManager;

	void OnDestroy(){
		m_Title = null;
		m_Count = null;
		m_CountShadow = null;
		m_Common = null;
		m_LanguageManager = null;
	}

	// Use this for initialization
	void Awake () {
		m_Common = COMMON.Common.Shared;
		m_LanguageManager = LanguageManager.GetInstance();
		m_Title.text = m_LanguageManager.GetWord("#Title_StageUnlock");

		if(m_LanguageManager.GetLanguage() == SystemLanguage.Korean){
			m_Title.effectDistance = new Vector2(-1.5f,1.5f);
		}else if(m_LanguageManager.GetLanguage() == SystemLanguage.English){
			m_Title.effectDistance = new Vector2(-2f,2f);
		}
	}

	/// <summary>
	/// Stages 2 to 5 each map to a fixed count string. For any other index the count label keeps
	/// its earlier text, and the shadow label always copies whatever the count shows.
	/// </summary>
	public void Set_Stage(){
		if(m_Common.m_StageIndex == 2){
			m_Count.text = "X 60";
		}else if(m_Common.m_StageIndex == 3){
			m_Count.text = "X 122";
		}else if(m_Common.m_StageIndex == 4){
			m_Count.text = "X 184";
		}else if(m_Common.m_StageIndex == 5){
			m_Count.text = "X 245";
		}
		m_CountShadow.text = m_Count.text;
	}

}
