/*
 * Purchase-result popup. m_InappList holds one object per COMMON.eInappState, indexed by the
 * enum's integer value. Set_BuyInapp and Set_GetItem show only the matching entry under a
 * buy-complete or item-box title, then play the purchase sound. Awake sets the title text and the
 * per-language layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Popup_BuyInapp : UI_Popup_Base 
{
	public List<GameObject> m_InappList = new List<GameObject> ();
	public UILabel m_Title;

	LanguageManager m_LanguageManager;

	// OnDestroy
	void OnDestroy() {
		m_InappList.Clear();
		m_InappList = null;

		m_Title = null;

		m_LanguageManager = null;
	}

	void Awake()
	{
		m_LanguageManager = LanguageManager.GetInstance ();
		
		m_Title.text = m_LanguageManager.GetWord ("#Title_BuyComplete");
		if (m_LanguageManager.GetLanguage () == SystemLanguage.Korean) {
			m_Title.effectDistance = new Vector2 (-1.5f, 1.5f);
		} else if(m_LanguageManager.GetLanguage () == SystemLanguage.Japanese) {
			// The Japanese title uses a 959x296 label shrunk to 0.13 scale, with shadow offset
			// -13,13 in that enlarged space.
			m_Title.effectDistance = new Vector2 (-13, 13);
			m_Title.transform.localScale = new Vector3 (0.13f, 0.13f, 1);
			m_Title.width = 959;
			m_Title.height = 296;
		}
	}

	public void Set_BuyInapp(COMMON.eInappState _inappIndex)
	{
		m_Title.text = m_LanguageManager.GetWord ("#Title_BuyComplete");

		// Every entry is hidden first, so only the one for _inappIndex is left active.
		for (int i = 0; i < m_InappList.Count; i++) {
			m_InappList[i].SetActive(false);
		}

		m_InappList [(int)_inappIndex].SetActive (true);

		SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_Buy_Inapp);
	}

	public void Set_GetItem(COMMON.eInappState _inappIndex)
	{
		m_Title.text = m_LanguageManager.GetWord ("#Title_ItemBoxComplete");

		for (int i = 0; i < m_InappList.Count; i++) {
			m_InappList[i].SetActive(false);
		}
		
		m_InappList [(int)_inappIndex].SetActive (true);

		SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_Buy_Inapp);
	}
}
