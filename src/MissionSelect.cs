/*
 * One mission button on the mission-select screen. Start labels it with m_Misson, dims all stars,
 * then reads the saved result under the key Stage{stage}_{mission} to show the gold variant, lit
 * stars or a dimmed background. Play treats a dimmed background as locked.
 */
using UnityEngine;
using System.Collections.Generic;

using COMMON;

public class MissionSelect : UI_Button_Base {

	public int m_Misson;
	public GameObject m_OBJ_Mission;
	public GameObject m_OBJ_Mission_Gold;
	public List<UILabel> m_Label_MissionIndex_List;
	public List<UILabel> m_Label_MissionIndexShadow_List;
	public List<UI2DSprite> m_Star_List;
	public List<UI2DSprite> m_StarShadow_List;
	public UI2DSprite m_MissionBG;
	public UI2DSprite m_MissionBG_Shadow;

	COMMON.Common m_Common;
	DataManager m_DataManager;

	void OnDestroy() {
		m_OBJ_Mission = null;
		m_OBJ_Mission_Gold = null;
		m_Label_MissionIndex_List.Clear ();
		m_Label_MissionIndex_List = null;
		m_Label_MissionIndexShadow_List.Clear ();
		m_Label_MissionIndexShadow_List = null;
		m_Star_List.Clear ();
		m_Star_List = null;
		m_StarShadow_List.Clear ();
		m_StarShadow_List = null;
		m_MissionBG = null;
		m_MissionBG_Shadow = null;

		m_Common = null;
		m_DataManager = null;
	}

	void Start () {
		m_Common = COMMON.Common.Shared;
		m_DataManager = DataManager.Shard;

		for (int i = 0; i < m_Label_MissionIndex_List.Count; ++i) {
			m_Label_MissionIndex_List[i].text = m_Misson.ToString();
			m_Label_MissionIndexShadow_List[i].text = m_Label_MissionIndex_List[i].text;
		}

		for(int i = 0; i < m_Star_List.Count; ++i) {
			m_Star_List[i].color = new Color(1f,1f,1f,0.28f);
			m_StarShadow_List[i].color = new Color(0f,0f,0f,0.12f);
		}

		m_OBJ_Mission.SetActive(false);
		m_OBJ_Mission_Gold.SetActive(false);

		// A saved value parses as an integer star count; for example, stage 2 mission 4 reads
		// Stage2_4, and a value of 2 lights the first two stars.
		string loadData = m_DataManager.Load_Data("Stage" + m_Common.m_StageIndex + "_" + m_Misson );
		if ( loadData != null ) {
			int getInt = int.Parse( loadData );
			
			// A value of 3 shows only the gold object and assigns it to the inherited m_Button.
			if ( getInt == 3 ) { // 골드
				m_OBJ_Mission_Gold.SetActive(true);
				m_Button = m_OBJ_Mission_Gold.transform;
			} else {
				m_OBJ_Mission.SetActive(true);
				for(int i = 0; i < m_Star_List.Count; ++i) {
					if ( i < getInt ) {
						m_Star_List[i].color = new Color(1f,1f,1f,1f);
						m_StarShadow_List[i].color = new Color(0f,0f,0f,0.43f);
					}
				}
			}
		} else {
			m_OBJ_Mission.SetActive(true);

			// An unplayed mission stays lit only if the previous mission has a saved entry, so
			// mission 1 is never dimmed this way.
			if ( m_Misson > 1 ) {
				string _loadData = m_DataManager.Load_Data("Stage" + m_Common.m_StageIndex + "_" + (m_Misson-1) );
				if ( _loadData == null ) {
					m_MissionBG.color = new Color(1f,1f,1f,0.28f);
					m_MissionBG_Shadow.color = new Color(0f,0f,0f,0.12f);
				}
			}
		}
	}

	public void Play() {
		// Mission 0 and buttons dimmed in Start do nothing; otherwise the mission index goes into
		// common state before the in-game scene loads.
		if ( m_Misson == 0 || m_MissionBG.color.a < 1f ) return;

		m_Common.m_MissionIndex = m_Misson;
		UI_SceneChange.Shared.Set_SceneChange(eSceneType.eInGame);
	}

}
