/*
 * Popup announcing a newly introduced block. Set_NewObject reads the current stage and mission
 * from COMMON.Common and, for the listed missions, activates one entry of m_NewObjectList and
 * writes the matching localized description. Entries run 0 to 17 in the order the blocks appear
 * across stages, so the list needs at least 18 objects in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Popup_NewObject : UI_Popup_Base 
{
	public List<GameObject> m_NewObjectList = new List<GameObject> ();

	public UILabel m_Title;
	public UILabel m_Text;

	COMMON.Common m_Common;
	LanguageManager m_LanguageManager;

	// OnDestroy
	void OnDestroy() {
		m_Title = null;
		m_Text = null;

		m_NewObjectList.Clear ();
		m_NewObjectList = null;

		m_Common = null;
		m_LanguageManager = null;
	}
	
	void Awake()
	{
		m_Common = COMMON.Common.Shared;
		m_LanguageManager = LanguageManager.GetInstance ();
	}

	public void Set_NewObject()
	{
		// The title is set on every call, even for missions with no entry, where the text and list
		// are left as they were.
		m_Title.text = m_LanguageManager.GetWord ("#NewObject_Title");

		// Stage 1 uses indices 0 to 7 for missions 1, 4, 5, 6, 10, 11, 17 and 18; for example,
		// mission 10 shows index 4.
		if (m_Common.m_StageIndex == 1) {
			if (m_Common.m_MissionIndex == 1) {
				m_NewObjectList[0].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Normal_BLock");
			} else if (m_Common.m_MissionIndex == 4) {
				m_NewObjectList[1].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Cross_BLock");
			} else if (m_Common.m_MissionIndex == 5) {
				m_NewObjectList[2].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Curve_BLock");
			} else if (m_Common.m_MissionIndex == 6) {
				m_NewObjectList[3].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Spring_BLock");
			} else if (m_Common.m_MissionIndex == 10) {
				m_NewObjectList[4].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_L_90_BLock");
			} else if (m_Common.m_MissionIndex == 11) {
				m_NewObjectList[5].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_4_BLock");
			} else if (m_Common.m_MissionIndex == 17) {
				m_NewObjectList[6].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Switch_BLock");
			} else if (m_Common.m_MissionIndex == 18) {
				m_NewObjectList[7].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_C_BLock");
			}
		} else if (m_Common.m_StageIndex == 2) {
			// Stage 2 continues at index 8: missions 1, 4, 5, 6 and 20 map to 8 through 12.
			if (m_Common.m_MissionIndex == 1) {
				m_NewObjectList[8].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_SpeedArea_BLock");
			} else if (m_Common.m_MissionIndex == 4) {
				m_NewObjectList[9].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_L_Curve_BLock");
			} else if (m_Common.m_MissionIndex == 5) {
				m_NewObjectList[10].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Domino_BLock");
			} else if (m_Common.m_MissionIndex == 6) {
				m_NewObjectList[11].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Marble_BLock");
			} else if (m_Common.m_MissionIndex == 20) {
				m_NewObjectList[12].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_L_BLock");
			}
		} else if (m_Common.m_StageIndex == 3) {
			// Stage 3 uses indices 13 to 15 for missions 1, 4 and 9.
			if (m_Common.m_MissionIndex == 1) {
				m_NewObjectList[13].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Out_Circle_BLock");
			} else if (m_Common.m_MissionIndex == 4) {
				m_NewObjectList[14].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_In_Circle_BLock");
			} else if (m_Common.m_MissionIndex == 9) {
				m_NewObjectList[15].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Piano_BLock");
			}
		} else if (m_Common.m_StageIndex == 4) {
			// Stages 4 and 5 each add one block at mission 1, indices 16 and 17.
			if (m_Common.m_MissionIndex == 1) {
				m_NewObjectList[16].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Teleport_BLock");
			}
		} else if (m_Common.m_StageIndex == 5) {
			if (m_Common.m_MissionIndex == 1) {
				m_NewObjectList[17].SetActive(true);
				m_Text.text = m_LanguageManager.GetWord("#NewObject_Gravity_BLock");
			}
		}
	}
}
