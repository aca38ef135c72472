/*
 * Saves "False" for BGM_Sound and boots again, then checks that the title loads only after about
 * two seconds, with both managers present, music off and sound effects still on.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BootTest
	{
		[Fact]
		public void Logo_Then_Title_After_Two_Seconds_With_Managers_And_Saved_Sound()
		{
			Game game = new Game();
			game.Save("BGM_Sound", "False");
			game.Runner.Boot();
			Assert.DoesNotContain("Scene_Title", game.Run("wait 1.9"));
			Assert.Contains("[Scene] Scene_Title", game.Run("wait 0.2"));
			Assert.NotNull(GameObject.Find("MainMenu_Manager"));
			Assert.NotNull(GameObject.Find("IAPManager"));
			Assert.False(SoundManager.GetInstance().IsBGM());
			Assert.True(SoundManager.GetInstance().IsEffect());
		}
	}
}
