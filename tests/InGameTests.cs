/*
 * Runs whole missions through Game, which sends messages to named objects, feeds mouse and key
 * input and advances time with wait commands; each test then checks the scene, the static
 * Common.Shared state and the saved data. Most tests start with Mission, which sets the stage and
 * mission indices and waits out the intro pan; one test walks the title and select screens with
 * Enter instead. Down, drag and up positions are world units, as the asserted block positions
 * show. Because many results are read from statics, the assembly-level CollectionBehavior
 * attribute keeps these tests from running in parallel.
 */
using COMMON;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>A mission: its start, the blocks, the camera, play, clear and retry.</summary>
	public class InGameTests
	{
		/// <summary>
		/// The state of a palette entry, as these tests read it: eNon once its block is closed,
		/// eReady when the block is placed clear, and eNotReady while the block overlaps another.
		/// </summary>
		static UI_Block_Object Entry(string name) { return Game.Get<UI_Block_Object>(name); }

		[Fact]
		public void Mission_Start_Loads_Layout_Palette_Colours_And_Pans()
		{
			Game game = new Game();
			// Missions 1 to 20 of stage 1 are saved as "3" first; Enter then presses through the
			// title, stage 2 and mission 1, waiting one second after each press.
			for (int i = 1; i <= 20; i++) game.Save("Stage1_" + i, "3");
			game.Enter(2, 1);
			Assert.NotNull(Game.Find("StageObject(Clone)"));
			Assert.Equal(3, Game.Find("ObjectList(Clone)").transform.childCount);
			Camera camera = Camera.main;
			Assert.Equal(new Color(0.4117647f, 0.8980392f, 1f, 0f), camera.backgroundColor);
			Assert.Equal(2.4f, camera.orthographicSize);
			Assert.Equal("2 - 1", Game.Text("Mission_Font"));
			Assert.True(GameObject.Find("Popup_NewObject").activeSelf);
			Assert.Equal("A speed zone that makes the marble roll faster.", Game.Text("NewObject_Text"));

			// Two seconds in, the intro pan still holds the camera right of x 0 and play has not
			// started; three more seconds bring the camera back to 0 and set m_isStart.
			game.Run("wait 2");
			Assert.True(camera.transform.position.x > 0f);
			Assert.False(Common.Shared.m_isStart);
			game.Run("wait 3");
			Assert.Equal(0f, camera.transform.position.x);
			Assert.True(Common.Shared.m_isStart);
		}

		[Fact]
		public void Palette_Places_Selects_Steps_And_Closes_Blocks()
		{
			Game game = new Game();
			game.Mission(1, 4);
			// The clicked block appears at x 0, y 0, z -5, turned 90 degrees, and its clone name
			// carries that turn.
			game.Run("send Block_L OnClick");
			Block_Object block = Game.Get<Block_Object>("Block_L_90(Clone)");
			Assert.Equal(new Vector3(0f, 0f, -5f), block.transform.position);
			Assert.Equal(90f, block.transform.localEulerAngles.z);
			Vector2 grid = block.m_Grid.GetComponent<SpriteRenderer>().size;
			Assert.Equal(0.32f, grid.x, 3);
			Assert.Equal(0.22f, grid.y, 3);
			Assert.Equal(eBlockState.eReady, Entry("Block_L").GetBlock_State());
			Assert.True(GameObject.Find("Select_UI") != null);
			Assert.Equal(0, Select_Interface.Shared.Get_CurIndex());

			// The L block is dragged from the centre to 1.5,0 before the spring is added, so the
			// spring becomes selection index 1 and the L block, no longer selected, fades to alpha
			// 0.5.
			game.Run("down 0 0", "drag 1.5 0", "up", "send Block_Spring OnClick");
			Assert.Equal(1, Select_Interface.Shared.Get_CurIndex());
			Assert.Equal(0.5f, block.m_RendererList[0].color.a);
			// With two blocks placed, the right arrow wraps the selection from 1 to 0 and the left
			// arrow steps back to 1; reselecting the L block leaves its z at -5.
			game.Run("send Select_UI Set_Right_Arrow", "wait 0.5");
			Assert.Equal(0, Select_Interface.Shared.Get_CurIndex());
			Assert.Equal(-5f, block.transform.position.z);
			game.Run("send Select_UI Set_Left_Arrow", "wait 0.5");
			Assert.Equal(1, Select_Interface.Shared.Get_CurIndex());

			// Closing removes the selected spring, sets its palette entry back to eNon and hides
			// Select_UI.
			game.Run("send Select_UI Set_Close");
			Assert.Null(GameObject.Find("Block_Spring(Clone)"));
			Assert.Equal(eBlockState.eNon, Entry("Block_Spring").GetBlock_State());
			Assert.False(GameObject.Find("Select_UI") != null);
		}

		[Fact]
		public void Overlapping_Block_Turns_Red_And_Blocks_Play_Until_Moved_Clear()
		{
			Game game = new Game();
			game.Mission(1, 4);
			// The spring lands on the L block at the centre, so after 0.2 s it is tinted opaque
			// red, its entry reads eNotReady and Play dims to alpha 0.2.
			game.Run("send Block_L OnClick", "send Block_Spring OnClick", "wait 0.2");
			SpriteRenderer image = Game.Get<Block_Object>("Block_Spring(Clone)").m_RendererList[0];
			Assert.Equal(new Color(1f, 0f, 0f, 1f), image.color);
			Assert.Equal(eBlockState.eNotReady, Entry("Block_Spring").GetBlock_State());
			Assert.Equal(0.2f, Game.Get<UI2DSprite>("Play").color.a);
			// While a block overlaps, Play is refused: a NotReadyBox shows and m_isPlay stays
			// false.
			game.Run("send InGame_Manager Play");
			Assert.True(GameObject.Find("NotReadyBox") != null);
			Assert.False(Common.Shared.m_isPlay);

			// Two drag steps carry the spring from 0,0 to 1,1; once clear of the L block it turns
			// white, its entry reads eReady, Play returns to full alpha and the box is gone.
			game.Run("down 0 0", "drag 0.5 0.5", "drag 1 1", "up", "wait 0.2");
			Assert.Equal(new Vector3(1f, 1f, -5f), Game.Find("Block_Spring(Clone)").transform.position);
			Assert.Equal(Color.white, image.color);
			Assert.Equal(eBlockState.eReady, Entry("Block_Spring").GetBlock_State());
			Assert.Equal(1f, Game.Get<UI2DSprite>("Play").color.a);
			Assert.False(GameObject.Find("NotReadyBox") != null);

			// At 128 frames a second the touch loop runs every other frame; a press and a release
			// five frames apart both count, whichever frames it skips.
			Vector3 from = Camera.main.WorldToScreenPoint(new Vector3(1f, 1f, 0f));
			Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(1.5f, 1f, 0f));
			// Seven frames: a press on frame 0, held through frame 4 and released on frame 5, with
			// the pointer on the spring at 1,1 for frames 0 and 1 and on 1.5,1 from frame 2.
			for (int i = 0; i < 7; i++)
			{
				Engine.SetMouse(i == 0, i < 5, i == 5, i < 2 ? from : to);
				Engine.Frame(1f / 128f);
			}
			// A further drag from -1.5,-1 leaves the spring at 1.5,1, which shows that the release
			// in the frame loop ended the earlier drag.
			game.Run("down -1.5 -1", "drag -1.5 -0.5", "up", "wait 0.2");
			Assert.Equal(new Vector3(1.5f, 1f, -5f), Game.Find("Block_Spring(Clone)").transform.position);
		}

		[Fact]
		public void Camera_Arrows_Pan_Within_The_Limit_And_Offer_The_Marble_In_Play()
		{
			Game game = new Game();
			game.Mission(1, 4);
			Transform camera = Camera.main.transform;
			Assert.False(GameObject.Find("Button_CameraLeft") != null);
			// A second of the right arrow stops the camera at x 3, its limit; after that only the
			// left arrow is shown.
			game.Run("send TouchController Set_MoveCamera_Right_On", "wait 1");
			Assert.Equal(3f, camera.position.x);
			Assert.True(GameObject.Find("Button_CameraLeft") != null);
			Assert.False(GameObject.Find("Button_CameraRight") != null);
			// A 0.2 s pan stops partway, anywhere between 0.1 and 2.9; a full second of the left
			// arrow returns the camera to 0.
			game.Run("send TouchController Set_MoveCamera_Left_On", "wait 0.2", "send TouchController Set_MoveCamera_Left_Off");
			Assert.InRange(camera.position.x, 0.1f, 2.9f);
			game.Run("send TouchController Set_MoveCamera_Left_On", "wait 1");
			Assert.Equal(0f, camera.position.x);

			// During play, the right arrow also sets m_isPlay_CameraMove and shows the
			// CameraPlayer button; pressing that button clears both.
			game.Run("send InGame_Manager Play", "wait 0.1", "send TouchController Set_MoveCamera_Right_On");
			Assert.True(GameObject.Find("CameraPlayer") != null);
			Assert.True(Common.Shared.m_isPlay_CameraMove);
			game.Run("send Button_CameraPlayer OnClick");
			Assert.False(Common.Shared.m_isPlay_CameraMove);
			Assert.False(GameObject.Find("CameraPlayer") != null);
		}
	
		[Fact]
		public void Play_Drops_The_Marble_Through_The_Candies_Into_The_Goal_And_Scores()
		{
			Game game = new Game();
			game.Mission(1, 4);
			Transform marble = GameObject.FindWithTag("Player").transform;
			Rigidbody2D secondMarble = Game.Get<Rigidbody2D>("Static_Marble");
			// Play turns both marbles dynamic and shows RePlayIcon.
			game.Run("send InGame_Manager Play");
			Assert.Equal(RigidbodyType2D.Dynamic, marble.GetComponent<Rigidbody2D>().bodyType);
			Assert.Equal(RigidbodyType2D.Dynamic, secondMarble.bodyType);
			Assert.True(GameObject.Find("RePlayIcon") != null);
			// Within half a second the marble falls below its start height of 1.8 and takes
			// Candy_1, leaving Candy_Effect_1 in its place.
			game.Run("wait 0.5");
			Assert.True(marble.position.y < 1.8f);
			Assert.False(GameObject.Find("Candy_1") != null);
			Assert.True(GameObject.Find("Candy_Effect_1") != null);

			// Four more seconds bring the clear with all 3 candies, which saves "3" as Stage1_4
			// and 4544 as the best score and reports that score to Social.
			string output = game.Run("wait 4");
			Assert.Equal(3, UI_InGame_CandyList.Shared.Get_ResultCandy());
			Assert.True(Common.Shared.m_isClear);
			Assert.Equal("3", game.Data("Stage1_4"));
			Assert.Equal("4544", Game.Text("Result_Score"));
			Assert.Equal("4544", game.Data("Stage1_4_Score"));
			Assert.Equal("Best Score!", Game.Text("Result_BonusText"));
			Assert.Contains("[Social] ReportScore 4544", output);
			Assert.True(GameObject.Find("Result_Buttons") != null);

			// Mission 1-5 is already saved at 1; a result of 0 candies shows no candy particle and
			// leaves the saved 1 unchanged.
			game.Save("Stage1_5", "1");
			game.Mission(1, 5);
			game.Run("send UI_Result_Controller Set_Candy 0", "wait 2");
			Assert.False(Game.Active("Result_Candy_Particle_1"));
			Assert.Equal("1", game.Data("Stage1_5"));
		}

		[Fact]
		public void Play_While_Playing_Resets_The_Mission_And_Counts_A_Retry()
		{
			Game game = new Game();
			game.Mission(1, 4);
			Transform marble = GameObject.FindWithTag("Player").transform;
			game.Run("send Block_L OnClick");
			// The block's first child carries the body; it turns dynamic in play while the block
			// itself stays at the origin.
			Rigidbody2D block = Game.Find("Block_L_90(Clone)").transform.GetChild(0).GetComponent<Rigidbody2D>();
			game.Run("send InGame_Manager Play", "wait 0.5");
			Assert.Equal(RigidbodyType2D.Dynamic, block.bodyType);
			Assert.Equal(new Vector3(0f, 0f, 0f), block.transform.parent.position);
			// A second Play during play resets the mission: both bodies go back to kinematic, the
			// marble to -3,1.8 and the static marble to 3.5,1.4, Candy_1 returns, the candy count
			// goes to 0, PlayIcon shows and m_RetryCount becomes 1.
			game.Run("send InGame_Manager Play");
			Assert.Equal(RigidbodyType2D.Kinematic, block.bodyType);
			Assert.Equal(1, Common.Shared.m_RetryCount);
			Assert.False(Common.Shared.m_isPlay);
			Assert.Equal(new Vector3(-3f, 1.8f, 0f), marble.position);
			Assert.Equal(RigidbodyType2D.Kinematic, marble.GetComponent<Rigidbody2D>().bodyType);
			Assert.True(GameObject.Find("Candy_1") != null);
			Assert.Equal(0, UI_InGame_CandyList.Shared.Get_ResultCandy());
			Assert.True(GameObject.Find("PlayIcon") != null);
			Assert.Equal(new Vector3(3.5f, 1.4f, 0f), Game.Find("Static_Marble").transform.position);
			// Moving the L block to -3,-1.3 dims Play to 0.2, so that spot is not a valid
			// placement; once the block is back at the origin, the replay clears with 4390,
			// compared with 4544 in the play test, which had no block and no retry.
			game.Run("down 0 0", "drag -3 -1.3", "up", "wait 0.2");
			Assert.Equal(0.2f, Game.Get<UI2DSprite>("Play").color.a);
			game.Run("down -3 -1.3", "drag 0 0", "up", "wait 0.2", "send InGame_Manager Play", "wait 4");
			Assert.Equal("4390", Game.Text("Result_Score"));
		}

		[Fact]
		public void Result_Buttons_Continue_Restart_Next_And_Mission_Select()
		{
			Game game = new Game();
			game.Mission(1, 24);
			// Mission 24 is played through to its clear; Game_Continue then closes the result and
			// clears m_isClear and the retry count, and the marble returns to its start.
			game.Run("send InGame_Manager Play", "wait 4", "send UI_Result_Controller Game_Continue");
			Assert.False(GameObject.Find("Result") != null);
			Assert.False(Common.Shared.m_isClear);
			Assert.Equal(0, Common.Shared.m_RetryCount);
			Assert.Equal(new Vector3(-3f, 1.8f, 0f), GameObject.FindWithTag("Player").transform.position);

			// Restart reloads Scene_InGame on mission 24. Next after mission 24 goes to
			// Scene_MissionSelect, while Next after mission 5 loads mission 6 in play.
			Assert.Contains("[Scene] Scene_InGame", game.Run("send UI_Result_Controller Game_ReStart", "wait 1"));
			Assert.Equal(24, Common.Shared.m_MissionIndex);
			Assert.Contains("[Scene] Scene_MissionSelect", game.Run("send UI_Result_Controller Game_NextMission", "wait 1"));
			Common.Shared.m_MissionIndex = 5;
			game.Run("send UI_SceneChange Set_SceneChange eInGame", "wait 1");
			Assert.Contains("[Scene] Scene_InGame", game.Run("send UI_Result_Controller Game_NextMission", "wait 1"));
			Assert.Equal(6, Common.Shared.m_MissionIndex);
			Assert.Contains("[Scene] Scene_MissionSelect", game.Run("send UI_Result_Controller Game_MissionSelect", "wait 1"));
		}

		[Fact]
		public void Back_Key_Closes_Popups_Then_Pauses_And_Background_Pauses()
		{
			Game game = new Game();
			game.Mission(1, 4);
			Assert.True(GameObject.Find("Popup_NewObject") != null);
			// The first Escape closes the new-object popup; with no popup left, Escape toggles
			// Panel_Pause, which sets timeScale to 0 and back to 1.
			game.Run("key escape", "wait 0.5");
			Assert.False(GameObject.Find("Popup_NewObject") != null);

			game.Run("key escape");
			Assert.True(GameObject.Find("Panel_Pause") != null);
			Assert.Equal(0f, Time.timeScale);
			game.Run("key escape");
			Assert.False(GameObject.Find("Panel_Pause") != null);
			Assert.Equal(1f, Time.timeScale);

			// Going to the background during play opens the pause panel, so half a second later
			// the marble is still at its start y of 1.8, to one decimal.
			game.Run("send InGame_Manager Play", "background", "wait 0.5");
			Assert.True(GameObject.Find("Panel_Pause") != null);
			Assert.Equal(1.8f, GameObject.FindWithTag("Player").transform.position.y, 1);
			game.Run("send Panel_Pause Set_Resume", "wait 0.2");
			Assert.Equal(1f, Time.timeScale);
			// Leaving for mission select from the pause panel sets timeScale back to 1.
			game.Run("key escape");
			Assert.Contains("[Scene] Scene_MissionSelect", game.Run("send Panel_Pause Game_MissionSelect", "wait 1"));
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
