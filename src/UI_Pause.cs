/*
 * Pause overlay. Set_Pause shows it, sets timeScale to 0 and pushes it on AndroidButton_Manager,
 * except while Popup_BuyInapp exists or early in tutorial missions. Set_Resume only pops that
 * state. Set_Resume_Complete hides the overlay and restores time, and Game_MissionSelect restores
 * time before changing scene.
 */
using UnityEngine;

public class UI_Pause : MonoBehaviour 
{
	public void Set_Pause()
	{
		// 인앱 구매 완료 팝업이 떠 있으면 일시정지하지 않는다
		if(GameObject.Find("Popup_BuyInapp") != null)
		{
			return;
		}

		// 1-1 never pauses; 1-2 pauses only at tutorial step 2, 1-3 from step 3, and 1-6 from step
		// 2.
		if (COMMON.Common.Shared.m_StageIndex == 1 && COMMON.Common.Shared.m_MissionIndex == 1) {
			return;
		} else if (COMMON.Common.Shared.m_StageIndex == 1 && COMMON.Common.Shared.m_MissionIndex == 2) {
			if (Tuto_Controller.Shared.m_Tuto_Step != 2) {
				return;
			}
		} else if (COMMON.Common.Shared.m_StageIndex == 1 && COMMON.Common.Shared.m_MissionIndex == 3) {
			if (Tuto_Controller.Shared.m_Tuto_Step < 3) {
				return;
			}
		} else if (COMMON.Common.Shared.m_StageIndex == 1 && COMMON.Common.Shared.m_MissionIndex == 6) {
			if (Tuto_Controller.Shared.m_Tuto_Step < 2) {
				return;
			}
		}

		gameObject.SetActive (true);

		Time.timeScale = 0;

		AndroidButton_Manager.GetInstance ().PushState (gameObject);
	}

	public void Game_MissionSelect()
	{
		Time.timeScale = 1;

		UI_SceneChange.Shared.Set_SceneChange (COMMON.eSceneType.eMissionSelect);

		AndroidButton_Manager.GetInstance ().PopState ();
	}

	public void Set_Resume()
	{
		AndroidButton_Manager.GetInstance ().PopState ();
	}

	public void Set_Resume_Complete()
	{
		gameObject.SetActive (false);

		Time.timeScale = 1;
	}
}
