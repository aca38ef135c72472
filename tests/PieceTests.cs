/*
 * Checks scripted level pieces during a run and their reset on retry. InGame_Manager Play starts a
 * run and, sent again, retries it, so each test asserts one set of positions, colours and collider
 * states mid-run and then the starting set after the next Play.
 */
using COMMON;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The scripted level pieces in play, and their reset on retry.</summary>
	public class PieceTests
	{
		[Fact]
		public void Second_Marble_Plays_The_Piano_Presses_The_Switch_Is_Launched_And_All_Reset()
		{
			Game game = new Game();
			game.Mission(1, 4);
			Rigidbody2D second = Game.Get<Rigidbody2D>("Static_Marble");
			// After 0.75 s the second marble has hit the piano (tint and particle), pressed the
			// switch (button down at 0.04, Switch_Point gone) and been launched upward; Circle is
			// disabled and Domino_1 has dropped below 0.
			game.Run("send InGame_Manager Play", "wait 0.75");
			Assert.Equal(new Color(1f, 0.5f, 0.5f, 1f), Game.Get<SpriteRenderer>("Piano_1").color);
			Assert.True(GameObject.Find("Piano_1_Particle") != null);
			Assert.False(GameObject.Find("Switch_Point") != null);
			Assert.Equal(0.04f, Game.Find("Switch_Button").transform.localPosition.y, 3);
			Assert.True(second.velocity.y > 0f);
			Assert.False(Game.Get<CircleCollider2D>("Circle").enabled);
			Assert.True(Game.Find("Domino_1").transform.localPosition.y < 0f);

			// The retry restores the piano colour, removes the particle, brings back Switch_Point,
			// lifts the button to 0.13 with its collider off, and returns the second marble to
			// 3.5, 1.4 as kinematic.
			game.Run("send InGame_Manager Play");
			Assert.Equal(Color.white, Game.Get<SpriteRenderer>("Piano_1").color);
			Assert.False(GameObject.Find("Piano_1_Particle") != null);
			Assert.True(GameObject.Find("Switch_Point") != null);
			Assert.Equal(0.13f, Game.Find("Switch_Button").transform.localPosition.y, 3);
			Assert.False(Game.Get<BoxCollider2D>("Switch_Button").enabled);
			Assert.Equal(new Vector3(3.5f, 1.4f, 0f), second.transform.position);
			Assert.Equal(RigidbodyType2D.Kinematic, second.bodyType);
			Assert.True(Game.Get<CircleCollider2D>("Circle").enabled);
			Assert.Equal(new Vector3(0.2f, 0f, 0f), Game.Find("Domino_1").transform.localPosition);

			// A retry in the middle of a teleport puts the marble back as it was, and it stays there.
			second.transform.position = new Vector3(5.5f, 1.8f, 0f);
			// The marble is placed at 5.5, 1.8 before Play and the retry comes 0.3 s in; the 1.5 s
			// wait afterwards shows that nothing still running moves it, rescales it or disables
			// its collider.
			game.Run("send InGame_Manager Play", "wait 0.3", "send InGame_Manager Play", "wait 1.5");
			Assert.Equal(new Vector3(3.5f, 1.4f, 0f), second.transform.position);
			Assert.Equal(Vector3.one, second.transform.localScale);
			Assert.True(Game.Get<CircleCollider2D>("Static_Marble").enabled);
			Assert.Equal(RigidbodyType2D.Kinematic, second.bodyType);
		}

		[Fact]
		public void Stage_4_Marble_Teleports_And_The_Pads_Reset()
		{
			Game game = new Game();
			game.Mission(4, 2);
			// Within 1.5 s the teleport has removed the A holder and disabled pad B, and the run
			// ends with 3 stars saved; Game_Continue on the result screen brings back both pads,
			// enabled, with pad A at scale 0.8.
			game.Run("send InGame_Manager Play", "wait 1.5");
			Assert.False(GameObject.Find("Teleport_A_Holder") != null);
			Assert.False(Game.Get<CircleCollider2D>("Teleport_B_Pad").enabled);
			game.Run("wait 4");
			Assert.Equal("3", game.Data("Stage4_2"));

			game.Run("send UI_Result_Controller Game_Continue");
			Assert.True(GameObject.Find("Teleport_A_Holder") != null);
			Assert.True(Game.Get<CircleCollider2D>("Teleport_A_Pad").enabled);
			Assert.True(Game.Get<CircleCollider2D>("Teleport_B_Pad").enabled);
			Assert.Equal(0.8f, Game.Find("Teleport_A_Pad").transform.localScale.x);
		}

		[Fact]
		public void Stage_5_Gravity_Switch_Flips_Gravity_And_The_Die_Line_Until_The_Retry()
		{
			Game game = new Game();
			game.Mission(5, 2);
			Transform dieLine = Game.Find("Die_Line").transform;
			// Within 0.3 s the switch has flipped gravity to 8, moved the die line to 3 and
			// started Candy_1 rotating. The retry counts 1, stops play, and returns gravity and
			// the die line to -8 and -3, with the button and Gravity_Cover back.
			game.Run("send InGame_Manager Play", "wait 0.3");
			Assert.Equal(8f, Physics2D.gravity.y);
			Assert.Equal(3f, dieLine.localPosition.y);
			Assert.True(Common.Shared.m_isGravityEffect);
			Assert.True(Game.Find("Candy_1").transform.localEulerAngles.z > 0f);

			game.Run("send InGame_Manager Play");
			Assert.Equal(1, Common.Shared.m_RetryCount);
			Assert.False(Common.Shared.m_isPlay);
			Assert.Equal(-8f, Physics2D.gravity.y);
			Assert.Equal(-3f, dieLine.localPosition.y);
			Assert.Equal(0.179f, Game.Find("Gravity_Button").transform.localPosition.y, 3);
			Assert.True(GameObject.Find("Gravity_Cover") != null);
		}
	}
}
