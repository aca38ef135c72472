/*
 * Checks the menu scenes (the title, its options popup, stage select and mission select) by
 * sending button messages and reading the logged scene loads, the saved settings and the sprite
 * alphas. The saved star values under Stage{stage}_{mission} keys drive both the star totals shown
 * and which stages and missions can be opened.
 */
using COMMON;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The title, options, stage select and mission select.</summary>
	public class MenuTests
	{
		[Fact]
		public void Title_Play_Goes_To_Stage_Select_And_Back_Key_Asks_To_Quit()
		{
			Game game = new Game();
			// After 0.1 s no scene has loaded and the UI_SceneChange panel is still narrower than
			// 6000, so the switch waits for the transition; the scene loads within the next 0.5 s.
			string output = game.Run("send MainMenu_Manager Play", "wait 0.1");
			Assert.DoesNotContain("Scene_StageSelect", output);
			Assert.True(Game.Get<UIPanel>("UI_SceneChange").width < 6000);
			Assert.Contains("[Scene] Scene_StageSelect", game.Run("wait 0.5"));
			// In stage select the back key returns to the title; on the title it opens Popup_Exit,
			// whose Yes quits.
			Assert.Contains("[Scene] Scene_Title", game.Run("key escape", "wait 1"));

			game.Run("key escape", "wait 0.5");
			Assert.True(GameObject.Find("Popup_Exit").activeSelf);
			Assert.Contains("[Application] Quit", game.Run("send Button_Yes Set_Exit"));
		}

		[Fact]
		public void Options_Toggle_Sound_And_Language()
		{
			Game game = new Game();
			game.Run("send Button_Option Show_Option_Popup", "send Toggle_BGM Set_Touch", "send Toggle_Effect Set_Touch");
			Assert.False(SoundManager.GetInstance().IsBGM());
			Assert.False(SoundManager.GetInstance().IsEffect());
			Assert.Equal("False", game.Data("BGM_Sound"));
			Assert.Equal("False", game.Data("Effect_Sound"));

			// Choosing Japanese saves the language and reloads the title, whose touch label then
			// shows the Japanese text.
			string output = game.Run("send Toggle_Japanese Set_Touch", "wait 1");
			Assert.Contains("[Scene] Scene_Title", output);
			Assert.Equal("Japanese", game.Data("Language"));
			Assert.Equal("タッチ", Game.Text("Touch_Label"));
		}

		[Fact]
		public void Stage_Select_Counts_Stars_And_Locks_Until_60_In_The_Previous_Stage()
		{
			Game game = new Game();
			// Twenty missions at 3 stars give stage 1 a total of 60, which unlocks stage 2 at
			// alpha 1; stage 2 has only 2 stars, so stages 3 and 6 stay dimmed at 0.5.
			for (int i = 1; i <= 20; i++) game.Save("Stage1_" + i, "3");
			game.Save("Stage2_1", "2");
			game.Run("send MainMenu_Manager Play", "wait 1");
			Assert.Equal("X 60", Game.Text("Stage_1_Count"));
			Assert.Equal("X 2", Game.Text("Stage_2_Count"));
			Assert.Equal(1f, Game.Get<UI2DSprite>("Stage_2_Image").color.a);
			Assert.Equal(0.5f, Game.Get<UI2DSprite>("Stage_3_Image").color.a);
			Assert.Equal(0.5f, Game.Get<UI2DSprite>("Stage_6_Image").color.a);

			// A locked stage shows the unlock popup and loads nothing, and stage 6's Play loads
			// nothing either; once the popup is closed, stage 2 opens mission select and sets
			// m_StageIndex to 2.
			game.Run("send Stage_3 Play", "wait 0.5");
			Assert.True(GameObject.Find("Popup_StageUnlock").activeSelf);
			Assert.Equal("X 122", Game.Text("Unlock_Count"));
			Assert.DoesNotContain("Scene_MissionSelect", game.Run("send Stage_6 Play", "wait 1"));
			Assert.Contains("[Scene] Scene_MissionSelect", game.Run("key escape", "wait 0.5", "send Stage_2 Play", "wait 1"));
			Assert.Equal(2, Common.Shared.m_StageIndex);
			Assert.Contains("[Scene] Scene_StageSelect", game.Run("send MissionSelect_Manager Back", "wait 1"));
		}

		[Fact]
		public void Mission_Select_Shows_Stars_And_Opens_Only_Unlocked_Missions()
		{
			Game game = new Game();
			// Mission 1 with 3 stars shows its second child, and mission 2 with 2 stars lights
			// star 2 and dims star 3 to 0.28. Mission 3 opens because mission 2 is saved, while
			// mission 4 has no saved result before it, so it stays dimmed and loads nothing.
			game.Save("Stage1_1", "3");
			game.Save("Stage1_2", "2");
			game.Run("send MainMenu_Manager Play", "wait 1", "send Stage_1 Play", "wait 1");
			Assert.True(GameObject.Find("Mission_1").transform.GetChild(1).gameObject.activeSelf);
			Assert.Equal(1f, Game.Get<UI2DSprite>("Mission_2_Star_2").color.a);
			Assert.Equal(0.28f, Game.Get<UI2DSprite>("Mission_2_Star_3").color.a);
			Assert.Equal(1f, Game.Get<UI2DSprite>("Mission_3_BG").color.a);
			Assert.Equal(0.28f, Game.Get<UI2DSprite>("Mission_4_BG").color.a);

			Assert.DoesNotContain("Scene_InGame", game.Run("send Mission_4 Play", "wait 1"));
			Assert.Contains("[Scene] Scene_InGame", game.Run("send Mission_3 Play", "wait 1"));
			Assert.Equal(3, Common.Shared.m_MissionIndex);
		}
	}
}
