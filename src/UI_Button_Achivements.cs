/*
 * Button that opens the achievements view through GameCenterManager.
 */
using UnityEngine;

public class UI_Button_Achivements : UI_Button_Base {

	public void Show_Achivement()
	{
		GameCenterManager.GetInstance().Show_Achivement();
	}
}
