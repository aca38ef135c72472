/*
 * Drives the in-game item features through scripted Game commands and checks the saved data, the
 * on-screen labels and the logged output after each step. Each test builds a fresh Game, seeds
 * saved keys with Save, enters a mission with Mission, then sends UI messages and waits with Run.
 * A purchase sent as a plain message ends in the failure popup, while the same purchase made
 * through Buy is granted. Common.Shared and Application.platform are static, so the restore test
 * sets the platform back to Android before it ends.
 */
using COMMON;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	/// <summary>Hints, magnets, the shops, restore, the item box, ads, ranking and review.</summary>
	public class ItemTests
	{
		/// <summary>
		/// Starting from one hint, a use drops both the saved count and the label to 0 and spawns
		/// the hint object; entering the mission again with 0 opens the hint shop and spawns no
		/// hint.
		/// </summary>
		[Fact]
		public void Hint_Uses_One_Shows_The_Hint_And_At_Zero_Opens_The_Shop()
		{
			Game game = new Game();
			game.Save("HintCount", "1");
			game.Mission(1, 4);
			Assert.Equal("1", Game.Text("Hint_Count"));
			game.Run("send Button_Hint Show_Hint");
			Assert.Equal("0", game.Data("HintCount"));
			Assert.Equal("0", Game.Text("Hint_Count"));
			Assert.NotNull(Game.Find("Hint(Clone)"));

			game.Mission(1, 4);
			game.Run("send Button_Hint Show_Hint");
			Assert.Null(Game.Find("Hint(Clone)"));
			Assert.True(Game.Active("Popup_Shop"));
			Assert.True(Game.Active("Shop_Hint"));
		}

		/// <summary>
		/// With three magnets, one use leaves 2 and attaches the magnet as the marble's first
		/// child; at 0 the use flag stays false and the magnet shop opens.
		/// </summary>
		[Fact]
		public void Magnet_Uses_One_And_Pulls_The_Candies_And_At_Zero_Opens_The_Shop()
		{
			Game game = new Game();
			game.Save("MagneticCount", "3");
			game.Mission(1, 4);
			game.Run("send Button_Magnet Show_Magnetic");
			Assert.Equal("2", game.Data("MagneticCount"));
			Assert.Equal("2", Game.Text("Magnet_Count"));
			Transform marble = GameObject.FindWithTag("Player").transform;
			Assert.Equal("Magnetic(Clone)", marble.GetChild(0).name);
			// Play starts the run and after 0.1 s Candy_2 is above 0.7; the next Play is a retry,
			// and 0.5 s later the candy is back, active, at a height of 0.6.
			game.Run("send InGame_Manager Play", "wait 0.1");
			Assert.True(Game.Find("Candy_2").transform.position.y > 0.7f);
			game.Run("send InGame_Manager Play", "wait 0.5");
			Assert.True(Game.Active("Candy_2"));
			Assert.Equal(0.6f, Game.Find("Candy_2").transform.position.y, 2);

			game.Save("MagneticCount", "0");
			game.Mission(1, 4);
			game.Run("send Button_Magnet Show_Magnetic");
			Assert.False(Common.Shared.m_isUseMagnetic);
			Assert.True(Game.Active("Popup_Shop"));
			Assert.True(Game.Active("Shop_Magnetic"));
		}

		/// <summary>
		/// A buy sent straight to the shop shows the loading popup and, 0.5 s later, the failure
		/// popup, and it grants nothing, so HintCount stays unsaved.
		/// </summary>
		[Fact]
		public void Shop_Purchase_Is_Declined_Unless_The_Test_Pays()
		{
			Game game = new Game();
			game.Mission(1, 4);
			game.Run("send Button_Shop Show_Popup", "send Popup_Shop_Object Shop_Buy_Hint_2");
			Assert.True(Game.Active("Popup_InAppBuyLoding"));
			game.Run("wait 0.5");
			Assert.False(Game.Active("Popup_InAppBuyLoding"));
			Assert.True(Game.Active("Popup_BuyFailed"));
			Assert.Equal("The purchase failed. Please try again.", Game.Text("BuyFailed_Text"));
			Assert.Null(game.Data("HintCount"));

			// The output of both calls is joined so the analytics line logged by the successful
			// Buy can be checked; Hint_2 takes HintCount from unsaved to 3.
			string output = game.Run("key escape", "wait 0.5") + game.Buy("Popup_Shop_Object", "Shop_Buy_Hint_2");
			Assert.Equal("3", game.Data("HintCount"));
			Assert.Equal("3", Game.Text("Hint_Count"));
			Assert.True(Game.Find("Item_eInapp_Hint_2").activeSelf);
			Assert.Contains("[Analytics] Transaction Hint_2 1.99 USD", output);

			game.Run("send Button_Shop Show_Popup", "send Popup_Shop_Object Show_MagneticShop");
			// Buying infinite magnets stores "infinite" rather than a number, also sets m_isNoAds,
			// and hides the magnet count.
			game.Buy("Popup_Shop_Object", "Shop_Buy_Magnetic_infinity");
			Assert.Equal("infinite", game.Data("MagneticCount"));
			Assert.True(Common.Shared.m_isNoAds);
			Assert.True(Game.Find("Shop_Magnetic_Infinite").activeSelf);
			Assert.False(Game.Active("MagnetCount"));
		}

		[Fact]
		public void No_Ads_Purchase_Fails_Then_Paid_Hides_The_Button()
		{
			Game game = new Game();
			// Without Buy the NoAds purchase fails and saves nothing; after Buy, NoAds is "true"
			// and Button_NoAds is hidden.
			game.Run("send Popup_NoAdsShop_Object Show_Popup", "send Popup_NoAdsShop_Object Shop_Buy_NoAds", "wait 0.5");
			Assert.True(Game.Active("Popup_BuyFailed"));
			Assert.Null(game.Data("NoAds"));

			game.Run("key escape", "wait 0.5");
			game.Buy("Popup_NoAdsShop_Object", "Shop_Buy_NoAds");
			Assert.Equal("true", game.Data("NoAds"));
			Assert.True(Common.Shared.m_isNoAds);
			Assert.False(Game.Active("Button_NoAds"));
			Assert.False(Game.Active("Popup_InAppBuyLoding"));
		}

		/// <summary>
		/// Restore is hidden on the default Android platform; on IPhonePlayer it appears once the
		/// title is reloaded. The loop shows that a second restore behaves like the first, each
		/// ending 0.5 s later in the restored message.
		/// </summary>
		[Fact]
		public void Restore_Button_Hides_On_Android_And_Restores_On_Apple()
		{
			Game game = new Game();
			game.Run("send Button_Option Show_Option_Popup");
			Assert.False(Game.Active("Restore"));

			Application.platform = RuntimePlatform.IPhonePlayer;
			game.Run("send UI_SceneChange Set_SceneChange eTitle", "wait 1", "send Button_Option Show_Option_Popup");
			Assert.True(Game.Active("Restore"));
			for (int i = 0; i < 2; i++)
			{
				Assert.Contains("RestorePurchases continuing: True", game.Run("send Button_Restore Set_Restore"));
				Assert.Equal("Restoring purchases...", Game.Text("Loding_Text"));
				game.Run("wait 0.5");
				Assert.False(Game.Active("Popup_InAppBuyLoding"));
				Assert.Equal("Your purchases have been restored.", Game.Text("BuyFailed_Text"));
				game.Run("key escape", "wait 0.5");
			}
			// Application.platform is static, so it is put back for the tests that follow.
			Application.platform = RuntimePlatform.Android;
		}

		[Fact]
		public void Item_Box_Gives_Two_Items_After_A_Video_Then_Waits_12_Hours()
		{
			Game game = new Game();
			// The item box button stays hidden until Stage1_5 has a saved value; then the box
			// count shows 2.
			game.Mission(1, 7);
			Assert.False(Game.Active("Button_ItemBox"));

			game.Save("Stage1_5", "1");
			game.Mission(1, 7);
			Assert.Equal("2", Game.Text("ItemBox_Count"));
			string output = game.Run("send Button_ItemBox Get_Item", "wait 0.1");
			Assert.Contains("[UnityAds] Video finished rewardedVideo", output);
			Assert.True(Game.Active("Popup_BuyInapp"));
			Assert.Equal("You got items!", Game.Text("BuyInapp_Title"));
			Assert.Equal("1", game.Data("ItemBox_Count"));
			// Each box gives one item of either kind, so the hint and magnet counts, with unsaved
			// read as 0, add up to 1 whichever was picked.
			Assert.Equal(1, int.Parse(game.Data("HintCount") ?? "0") + int.Parse(game.Data("MagneticCount") ?? "0"));

			int hints = int.Parse(game.Data("HintCount") ?? "0");
			game.Run("key escape", "wait 0.5", "send Button_Shop Show_Popup");
			// With magnets infinite, the second box must give a hint, so hints go up by one and
			// the count reaches 0. After 1.1 s the countdown shows 11 or 12 hours left and the
			// count badge is hidden.
			game.Buy("Popup_Shop_Object", "Shop_Buy_Magnetic_infinity");
			game.Run("key escape", "wait 0.5", "send Button_ItemBox Get_Item", "wait 1.1");
			Assert.Equal("0", game.Data("ItemBox_Count"));
			Assert.Equal(hints + 1, int.Parse(game.Data("HintCount")));
			Assert.Matches("^1[12]:[0-5][0-9]:[0-5][0-9]$", Game.Text("ItemBox_Time"));
			Assert.False(Game.Active("ItemBox_CountObject"));
		}

		/// <summary>
		/// With Interstitial_Max at 5, entries one to four show no ad and the fifth shows it and
		/// resets the count to 0. After NoAds is bought on a fresh boot, an entry shows nothing and
		/// leaves a count of 9 unchanged.
		/// </summary>
		[Fact]
		public void Interstitial_Shows_On_The_Counted_Entry_Unless_No_Ads()
		{
			Game game = new Game();
			game.Save("Interstitial_Max", "5");
			for (int i = 1; i <= 4; i++) Assert.DoesNotContain("Interstitial shown", game.Mission(1, 4));
			Assert.Contains("[AdMob] Interstitial shown", game.Mission(1, 4));
			Assert.Equal("0", game.Data("Interstitial_Count"));

			game.Runner.Boot();
			game.Run("wait 2.5", "send Popup_NoAdsShop_Object Show_Popup");
			game.Buy("Popup_NoAdsShop_Object", "Shop_Buy_NoAds");
			game.Save("Interstitial_Count", "9");
			Assert.DoesNotContain("Interstitial shown", game.Mission(1, 4));
			Assert.Equal("9", game.Data("Interstitial_Count"));
		}

		[Fact]
		public void Ranking_And_Achievements_Buttons_Sign_In_And_Show()
		{
			Game game = new Game();
			Assert.Contains("[Social] ShowLeaderboardUI", game.Run("send Button_Ranking Show_Ranking"));
			Assert.Contains("[Social] ShowAchievementsUI", game.Run("send Button_Achivements Show_Achivement"));
		}

		[Fact]
		public void Review_Button_Opens_The_Store_And_Ends_The_Prompts()
		{
			Game game = new Game();
			game.Mission(1, 10);
			// Clearing mission 1-10 opens the review prompt within 4 s. Answering it opens the
			// store and saves Reivew_2_10 as "true", after which clearing 2-10 shows no prompt.
			string output = game.Run("send InGame_Manager Play", "wait 4");
			Assert.True(Game.Active("Popup_Review"));
			output = game.Run("send Button_Review Set_Review", "wait 0.5");
			Assert.Contains("[Application] OpenURL https://play.google.com/store/apps/details", output);
			Assert.False(Game.Active("Popup_Review"));
			Assert.Equal("true", game.Data("Reivew_2_10"));

			game.Mission(2, 10);
			game.Run("send InGame_Manager Play", "wait 4");
			Assert.False(Game.Active("Popup_Review"));
		}
	}
}
