/*
 * Checks rules that span scenes: star totals and stage locks, best results and leaderboard
 * reports, achievements, infinite items, the item box timer, the interstitial counter, the
 * back-key stack and tutorial pause limits. Saved keys are seeded with Save, play is driven with
 * Mission and Run, and results are read from saved data, UI text and logged output.
 */
using COMMON;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Star totals and unlocks, scores, achievements, items, ads, the back key and pause.</summary>
	public class RuleTests
	{
		[Fact]
		public void Star_Total_Stops_At_The_First_Unsaved_Mission_And_Keeps_The_Next_Stage_Locked()
		{
			Game game = new Game();
			// Missions 1 to 19 at 3 stars give 57. Mission 20 is unsaved, so the total stops there
			// and mission 21's 3 stars are not added, which leaves stage 2 below 60 and locked.
			for (int i = 1; i <= 19; i++) game.Save("Stage1_" + i, "3");
			game.Save("Stage1_21", "3");
			game.Run("send MainMenu_Manager Play", "wait 1");
			Assert.Equal("X 57", Game.Text("Stage_1_Count"));
			game.Run("send Stage_2 Play", "wait 0.5");
			Assert.True(Game.Active("Popup_StageUnlock"));
		}

		[Fact]
		public void Best_Stars_And_Best_Score_Are_Kept_And_The_Board_Gets_Their_Sum()
		{
			Game game = new Game();
			game.Save("Stage4_2", "3");
			game.Save("Stage4_2_Score", "9999");
			game.Save("Stage4_3", "1");
			game.Save("Stage4_3_Score", "10");
			// Mission 4-2 already has 3 stars and 9999 points, so clearing it again keeps both,
			// shows no bonus text and reports no score.
			game.Mission(4, 2);
			string output = game.Run("send InGame_Manager Play", "wait 5");
			Assert.Equal("3", game.Data("Stage4_2"));
			Assert.Equal("9999", game.Data("Stage4_2_Score"));
			Assert.Equal("", Game.Text("Result_BonusText"));
			Assert.DoesNotContain("ReportScore", output);

			game.Mission(4, 3);
			output = game.Run("send InGame_Manager Play", "wait 5");
			Assert.Equal("3", game.Data("Stage4_3"));
			string score = Game.Text("Result_Score");
			// The new best of 3000 + 4000 + 3 * 136 = 7408 is saved, and the leaderboard gets
			// 4-2's 9999 plus it, which is 17407.
			Assert.Equal(3000 + 4000 + 3 * 136, int.Parse(score));
			Assert.Equal(score, game.Data("Stage4_3_Score"));
			Assert.Contains("[Social] ReportScore " + (9999 + int.Parse(score)), output);
		}

		[Fact]
		public void Ten_Retries_Leave_No_Retry_Bonus()
		{
			Game game = new Game();
			game.Mission(1, 4);
			// Each pair of Play messages starts a run and retries it, so ten pairs give
			// m_RetryCount 10, and the next clear scores 3000 with no retry bonus.
			for (int i = 0; i < 10; i++) game.Run("send InGame_Manager Play", "send InGame_Manager Play");
			Assert.Equal(10, Common.Shared.m_RetryCount);
			game.Run("send InGame_Manager Play", "wait 5");
			Assert.Equal("3000", Game.Text("Result_Score"));
		}

		[Fact]
		public void Mission_24_And_All_72_Stars_Report_Achievements()
		{
			Game game = new Game();
			// Missions 2-1 to 2-23 at 3 stars, plus clearing 2-24, make all 72 stars of the stage,
			// so both achievements report 100; lowering 2-5 to 2 stars leaves only the mission 24
			// report.
			for (int i = 1; i <= 23; i++) game.Save("Stage2_" + i, "3");
			game.Mission(2, 24);
			string output = game.Run("send InGame_Manager Play", "wait 2");
			Assert.Contains("[PlayGames] ReportProgress ACHIEVEMENT_ID_STAGE2_MISSION24_PLACEHOLDER 100", output);
			Assert.Contains("[PlayGames] ReportProgress ACHIEVEMENT_ID_STAGE2_ALL_CLEAR_PLACEHOLDER 100", output);

			game.Save("Stage2_5", "2");
			game.Mission(2, 24);
			output = game.Run("send InGame_Manager Play", "wait 2");
			Assert.Contains("MISSION24", output);
			Assert.DoesNotContain("ALL_CLEAR", output);
		}

		[Fact]
		public void Infinite_Hints_Hide_The_Count_And_Are_Never_Used_Up()
		{
			Game game = new Game();
			game.Save("Stage1_5", "1");
			game.Mission(1, 7);
			// With infinite hints the count is hidden and a use leaves "infinite". The item box
			// then gives a magnet, and once magnets are infinite too, the box button is hidden.
			game.Run("send Button_Shop Show_Popup");
			game.Buy("Popup_Shop_Object", "Shop_Buy_Hint_infinity");
			game.Run("key escape", "wait 0.5");
			Assert.False(Game.Active("HintCount"));
			game.Run("send Button_Hint Show_Hint");
			Assert.NotNull(Game.Find("Hint(Clone)"));
			Assert.Equal("infinite", game.Data("HintCount"));

			game.Run("send Button_ItemBox Get_Item");
			Assert.Equal("1", game.Data("MagneticCount"));
			Assert.Equal("infinite", game.Data("HintCount"));

			game.Run("key escape", "wait 0.5", "send Button_Shop Show_Popup", "send Popup_Shop_Object Show_MagneticShop");
			game.Buy("Popup_Shop_Object", "Shop_Buy_Magnetic_infinity");
			game.Mission(1, 7);
			Assert.False(Game.Active("Button_ItemBox"));
			Assert.False(Game.Active("MagnetCount"));
		}

		[Fact]
		public void Item_Box_Timer_That_Has_Run_Out_Gives_Two_Items_Again()
		{
			Game game = new Game();
			game.Save("Stage1_5", "1");
			game.Save("ItemBox_Count", "0");
			// A saved time 12 hours ahead hides the badge, and Get_Item shows no reward. Once the
			// time is a second in the past, the box refills to 2 within 1.1 s and the time is
			// saved as "0".
			game.Save("ItemBox_Time", System.DateTime.Now.AddHours(12).Ticks.ToString());
			game.Mission(1, 7);
			Assert.False(Game.Active("ItemBox_CountObject"));
			game.Run("send Button_ItemBox Get_Item", "wait 0.5");
			Assert.False(Game.Active("Popup_BuyInapp"));

			game.Save("ItemBox_Time", System.DateTime.Now.AddSeconds(-1).Ticks.ToString());
			game.Run("wait 1.1");
			Assert.Equal("2", game.Data("ItemBox_Count"));
			Assert.Equal("0", game.Data("ItemBox_Time"));
			Assert.True(Game.Active("ItemBox_CountObject"));
		}

		[Fact]
		public void Interstitial_Threshold_Is_Five_Or_Six_And_Counts_Every_Entry()
		{
			Game game = new Game();
			game.Mission(1, 4);
			// The first entry saves a threshold of 5 or 6 and a count of 1, and a start-and-retry
			// pair counts as one more entry.
			Assert.Contains(game.Data("Interstitial_Max"), new[] { "5", "6" });
			Assert.Equal("1", game.Data("Interstitial_Count"));
			game.Run("send InGame_Manager Play", "send InGame_Manager Play");
			Assert.Equal("2", game.Data("Interstitial_Count"));
		}

		[Fact]
		public void Back_Key_Closes_The_Top_Popup_Only_And_Waits_For_Its_Animation()
		{
			Game game = new Game();
			game.Mission(1, 4);
			// The shop and the failure popup leave two states on the back-key stack. Two quick
			// escapes pop only one, because the second comes during the closing animation. Closing
			// the shop opens no pause; an escape with no popup left does.
			game.Run("key escape", "wait 0.5", "send Button_Shop Show_Popup", "send Popup_Shop_Object Shop_Buy_Hint_1", "wait 0.5");
			Assert.Equal(2, AndroidButton_Manager.GetInstance().Get_StateCount());
			game.Run("key escape", "key escape");
			Assert.Equal(1, AndroidButton_Manager.GetInstance().Get_StateCount());
			game.Run("wait 0.5");
			Assert.False(Game.Active("Popup_BuyFailed"));
			Assert.True(Game.Active("Popup_Shop"));
			game.Run("key escape", "wait 0.5");
			Assert.False(Game.Active("Popup_Shop"));
			Assert.False(Game.Active("Panel_Pause"));
			game.Run("key escape");
			Assert.True(Game.Active("Panel_Pause"));
		}

		[Fact]
		public void Tutorial_Missions_Allow_Pause_Only_At_Their_Late_Steps()
		{
			Game game = new Game();
			// On 1-1 the back key opens no pause after the new-object popup closes; on 1-2 it
			// opens none at step 1, but it does once the hint has moved the tutorial on.
			game.Mission(1, 1);
			game.Run("send Popup_NewObject_Object Hide_Popup", "wait 0.5", "key escape");
			Assert.False(Game.Active("Panel_Pause"));

			game.Mission(1, 2);
			game.Run("key escape");
			Assert.False(Game.Active("Panel_Pause"));
			game.Run("send Button_Hint Show_Hint", "key escape");
			Assert.True(Game.Active("Panel_Pause"));
		}
	}
}
