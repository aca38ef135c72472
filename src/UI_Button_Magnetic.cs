/*
 * Magnet item button. Start clears the per-play used flag, hides the whole button in missions 1-1
 * and 1-2, hides the count badge in 1-3, and shows the saved MagneticCount. When the game state
 * allows, Show_Magnetic either serves the 1-3 tutorial without cost or spends one saved magnet,
 * opening the magnet shop when the count is zero. It then attaches the Effect/Magnetic prefab to
 * the Player-tagged object. Set_Count redraws the badge from saved data.
 */
using UnityEngine;

public class UI_Button_Magnetic : UI_Button_Base 
{
	COMMON.Common m_Common;

	public UILabel m_Count;
	public UI_Popup_Shop m_UI_Popup_Shop;

	DataManager m_DataManager;

	// OnDestroy
	void OnDestroy() {
		m_Common = null;
		m_Count = null;
		m_UI_Popup_Shop = null;
		m_DataManager = null;

		Resources.UnloadUnusedAssets ();
	}

	void Start()
	{
		m_Common = COMMON.Common.Shared;
		m_Common.m_isUseMagnetic = false;

		m_DataManager = DataManager.Shard;

		// 스테이지1-1, 1-2 인경우
		if (m_Common.m_StageIndex == 1) {
			if (m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 2) {
				gameObject.SetActive (false);
			}

			// 스테이지1-3 인경우
			if (m_Common.m_MissionIndex == 3) {
				m_Count.transform.parent.gameObject.SetActive (false);
			}
		}

		// A saved "infinite" hides the badge, no saved value shows 0, and any other value is shown
		// as stored.
		string _string = m_DataManager.Load_Data ("MagneticCount");
		if (_string != null) {
			if (_string.Equals ("infinite")) {
				m_Count.transform.parent.gameObject.SetActive (false);
			} else {
				m_Count.text = _string;
			}
		} else {
			m_Count.text = "0";
		}
	}

	public void Show_Magnetic()
	{
		// 이미 자석효과가 사용된 상태이거나 튜토리얼 스테이지 1 or 2 이면 자석 사용 불가
		if (m_Common.m_isUseMagnetic || 
			m_Common.m_StageIndex == 1 && (m_Common.m_MissionIndex == 1 || m_Common.m_MissionIndex == 2) ||
			!m_Common.m_isStart || m_Common.m_isPlay || m_Common.m_isClear || m_Common.m_isCameraMove)
		{
			// && binds before ||, so the stage-1 test pairs only with missions 1 and 2. The method
			// also returns once the magnet is used, before m_isStart, while m_isPlay or camera
			// move is set, or after clear.
			return;
		}

		// 미션 시작 전에 튜토리얼일 경우의 처리
		if (m_Common.m_StageIndex == 1 && m_Common.m_MissionIndex == 3) {
			// In 1-3 nothing is spent and the tutorial advances; below step 1 a touch does
			// nothing.
			if (Tuto_Controller.Shared.m_Tuto_Step >= 1) {
				m_Common.m_isUseMagnetic = true; // 자석을 사용했다고 설정

				GameObject obj = Instantiate(Resources.Load("Effect/Magnetic")) as GameObject;
				obj.transform.SetParent(GameObject.FindGameObjectWithTag("Player").transform);
				obj.transform.localPosition = Vector3.zero;

				SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Circle);

				Tuto_Controller.Shared.Set_Next_Tuto();
			}
		} else {
			// ui에서 개수 표시를 해야 할경우 1개씩 감소해서 저장한다.
			if(m_Count.transform.parent.gameObject.activeSelf) {
				// The shown text, not the saved value, decides when to open the shop instead.
				if (m_Count.text.Equals("0")) {
					m_UI_Popup_Shop.Show_Popup();
					m_UI_Popup_Shop.Show_MagneticShop();
					return;
				}

				string _string = m_DataManager.Load_Data ("MagneticCount");
				if(_string != null && !_string.Equals("infinite")) {
					m_DataManager.Save_Data ("MagneticCount", (int.Parse (_string) - 1).ToString ());
					m_Count.text = (int.Parse (_string) - 1).ToString ();
				}
			}

			m_Common.m_isUseMagnetic = true; // 자석을 사용했다고 설정

			GameObject obj = Instantiate(Resources.Load("Effect/Magnetic")) as GameObject;
			obj.transform.SetParent(GameObject.FindGameObjectWithTag("Player").transform);
			obj.transform.localPosition = Vector3.zero;
			
			SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Circle);
		}
	}

	public void Set_Count()
	{
		string _string = m_DataManager.Load_Data ("MagneticCount");
		if (_string != null) {
			if (_string.Equals ("infinite")) {
				m_Count.transform.parent.gameObject.SetActive (false);
			} else {
				m_Count.text = _string;
			}
		} else {
			m_Count.text = "0";
		}
	}
}
