/*
 * Button handler that opens the leaderboard through GameCenterManager.
 */
using UnityEngine;

public class UI_Button_Ranking : UI_Button_Base 
{
	public void Show_Ranking()
	{
		GameCenterManager.GetInstance ().Show_LeaderBoard ();
	}
}
