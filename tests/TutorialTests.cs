/*
 * Steps through the stage 1 tutorials by sending clicks and touch drags, reading the shared
 * tutorial step after each, and checks that actions outside the current step are ignored.
 */
using COMMON;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The tutorials of stage 1, missions 1, 2, 3 and 6.</summary>
	public class TutorialTests
	{
		/// <summary>
		/// Reads the step from the shared Tuto_Controller, which each tutorial mission sets again
		/// on entry.
		/// </summary>
		static int Step { get { return Tuto_Controller.Shared.m_Tuto_Step; } }

		[Fact]
		public void Mission_1_1_Steps_Through_Touch_Drag_Touch_Drag_Play()
		{
			Game game = new Game();
			game.Enter(1, 1);
			// A block click before the new-object popup closes stays at step 1 and places nothing;
			// the hint and magnet buttons are absent here.
			game.Run("wait 1", "send Block_L OnClick");
			Assert.Equal(1, Step);
			Assert.Null(GameObject.Find("Block_L_90(Clone)"));
			Assert.False(GameObject.Find("Button_Hint") != null);
			Assert.False(GameObject.Find("Button_Magnet") != null);
			game.Run("wait 5", "send Popup_NewObject_Object Hide_Popup", "wait 0.5");
			Assert.Equal(1, Step);
			Assert.True(GameObject.Find("Tutorial_Panel_GameObject") != null);

			game.Run("send Block_L OnClick");
			Assert.Equal(2, Step);
			// Only the drag from 1, 0 to 2, 0.4 advances to step 3. At step 3 the drag back to 0,
			// 0 leaves the block where it is, and Play starts no run.
			game.Run("down 0 0", "drag 1 0", "up");
			Assert.Equal(2, Step);
			game.Run("down 1 0", "drag 2 0.4", "up");
			Assert.Equal(3, Step);
			game.Run("down 2 0.4", "drag 0 0", "up");
			Assert.Equal(new Vector3(2f, 0.4f, -5f), Game.Find("Block_L_90(Clone)").transform.position);
			game.Run("send InGame_Manager Play");
			Assert.False(Common.Shared.m_isPlay);

			// Dragging the spring gives step 5; Play then moves to step 6, removes the tutorial
			// panel and the Play button, and the run clears with 3 stars.
			game.Run("send Block_Spring OnClick", "down 0 0", "drag -1.2 0", "up");
			Assert.Equal(5, Step);
			game.Run("send InGame_Manager Play", "wait 0.1");
			Assert.Equal(6, Step);
			Assert.False(GameObject.Find("Tutorial_Panel") != null);
			Assert.False(GameObject.Find("Button_Play") != null);
			game.Run("wait 4");
			Assert.Equal("3", game.Data("Stage1_1"));
		}

		[Fact]
		public void Missions_1_2_1_3_And_1_6_Step_Through_Hint_Magnet_And_Talk()
		{
			Game game = new Game();
			game.Mission(1, 2);
			Assert.Equal(1, Step);
			game.Run("send InGame_Manager Play");
			Assert.False(Common.Shared.m_isPlay);
			// On 1-2 Play is refused until the hint is used, and this hint leaves HintCount
			// unsaved. On 1-3 the magnet gives step 2 and, 1.6 s later, step 3; 1-6 starts at step
			// 2 with no panel.
			game.Run("send Button_Hint Show_Hint");
			Assert.NotNull(Game.Find("Hint(Clone)"));
			Assert.Equal(2, Step);
			Assert.False(GameObject.Find("Tutorial_Panel") != null);
			Assert.Null(game.Data("HintCount"));

			game.Mission(1, 3);
			Assert.Equal(1, Step);
			game.Run("send Button_Magnet Show_Magnetic");
			Assert.Equal("Magnetic(Clone)", GameObject.FindWithTag("Player").transform.GetChild(0).name);
			Assert.Equal(2, Step);
			game.Run("wait 1.6");
			Assert.Equal(3, Step);
			Assert.False(GameObject.Find("Tutorial_Panel") != null);

			game.Mission(1, 6);
			Assert.Equal(2, Step);
			Assert.False(GameObject.Find("Tutorial_Panel") != null);
		}
	}
}
