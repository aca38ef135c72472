/*
 * Loading popup with a spinner. Each time the object is enabled, LodingLoop restarts, turning
 * m_LodingIcon 5 degrees about z after every 0.01 s wait while the shadow copies its angle;
 * disabling stops it. Set_BuyLodingText and Set_RestoreLodingText pick the message and fetch
 * LanguageManager if it is still null.
 */
using UnityEngine;
using System.Collections;

public class UI_Popup_BuyLoding : UI_Popup_Base 
{
	public UILabel m_Text;
	public Transform m_LodingIcon;
	public Transform m_LodingShadow;

	LanguageManager m_LanguageManager;

	// OnDestroy
	void OnDestroy() {
		m_Text = null;
		m_LodingIcon = null;
		m_LodingShadow = null;
	}

	void Start()
	{
		if (m_LanguageManager == null) {
			m_LanguageManager = LanguageManager.GetInstance ();
		}
	}

	public void Set_BuyLodingText()
	{
		if (m_LanguageManager == null) {
			m_LanguageManager = LanguageManager.GetInstance ();
		}

		m_Text.text = m_LanguageManager.GetWord ("#ShopLoding_Text");
	}

	public void Set_RestoreLodingText()
	{
		if (m_LanguageManager == null) {
			m_LanguageManager = LanguageManager.GetInstance ();
		}

		m_Text.text = m_LanguageManager.GetWord ("#RestoreLoding_Text");
	}

	void OnEnable()
	{
		// Stopped first, so re-enabling never leaves two loops running.
		StopCoroutine("LodingLoop");
		StartCoroutine ("LodingLoop");
	}

	void OnDisable()
	{
		StopCoroutine ("LodingLoop");
	}

	IEnumerator LodingLoop()
	{
		while (true) {
			yield return new WaitForSeconds(0.01f);
		
			m_LodingIcon.localEulerAngles += new Vector3(0, 0, 5);
			m_LodingShadow.localEulerAngles = m_LodingIcon.localEulerAngles;
		}
	}
}
