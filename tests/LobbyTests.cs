/*
 * Drives the lobby scene through the GameTest harness. Most tests wait past the splash, tap named
 * handlers or keys, and then check three things: the screen text from Show(), values saved through
 * Data and PlayerPrefsElite, and platform calls captured by Printed. The assertions expect each
 * run to begin with no coins and ten hint and Perfect-Up tickets, so figures such as 900 coins
 * follow from the 1000 that ShopPupManager.ClickTest adds minus a 100-gold drink. A host.Run
 * result ending in "cannot be tapped now" means the handler is hidden, disabled or covered at that
 * moment.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests : GameTest
{
	[Fact]
	public void Launch_shows_the_splash_then_signs_in_and_sets_up_the_lobby()
	{
		Assert.Contains("mySplash: image splash", Show());
		Assert.False(GPGSManager.instance.bLogin);
		// Waiting 2.1 s takes the lobby past the splash, and sign-in completes within the same
		// wait, so bLogin goes from false to true across it.
		Wait(2.1f);
		Assert.DoesNotContain("mySplash", Show());
		Assert.True(GPGSManager.instance.bLogin);
		// Right after sign-in, the second mode button is still locked, so the tap is refused.
		Assert.EndsWith("cannot be tapped now", host.Run("ModeBtnClick#1.OnClick"));
		var screen = Show();
		Assert.Contains("banner on screen", screen);
		Assert.Contains("lb_NORMAl_MODE: Standard Mode", screen);
		Assert.Contains("lb_MEASURE_MODE_XX_CLEAR: Reach stage 105 in Half Mode", screen);
		// Row 1 of the scroll components is a section header labelled Cash Shop, not a product.
		var rows = Engine.Components.OfType<Shop_ScrollItem>().ToList();
		Assert.Equal("Cash Shop", rows[1].m_lbSplit.text);
		var items = Find<CashShopManager>().m_lstShop_ScrollItem;
		// This order matches the product order used by ShopTests, which finds each row by its
		// m_nShopItem.
		Assert.Equal(new[] { "Remove Ads", "Starter Pack", "Coins", "Hint Tickets", "Perfect-Up Tickets", "Double Coin", "Water Speed", "Unlock All Modes" },
			items.Select(i => i.m_lb_Title.text));
		Assert.Equal("$1.1", items[0].m_lb_Price.text);
		Assert.Equal("CashShop_Coin", items[2].m_texIcon.mainTexture.name);
		Assert.True(Data.bgmSource.isPlaying);
		Assert.Equal(10, Data.GetHintTicket());
		Assert.Equal(10, Data.GetPerpectTicket());

		// With mode 0's best stage saved as 25, the gauge reads 0.50. The saved values are read
		// only when InitModeBtns runs, which is why it is called again here.
		PlayerPrefsElite.SetInt("UnlockMode", 2);
		PlayerPrefsElite.SetInt("ModeAchiveStage_0", 25);
		Find<LobbyManager>().InitModeBtns();
		Assert.Contains("myWater: fill 0.50", Show());
	}

	[Fact]
	public void Tutorial_opens_on_the_first_mode_tap_and_closes_only_after_a_page_turn()
	{
		Wait(2.1f);
		var tuto = Find<TutoPupManager>();
		// The very first tap on mode 0 opens the tutorial popup.
		Tap("ModeBtnClick#0.OnClick");
		Assert.True(IsOpen(tuto));
		// Closing before any page has turned is ignored, and the tutorial stays open.
		Tap("PopupCloseClick#2.OnClick");
		Assert.True(IsOpen(tuto));
		Tap("TutoPupManager.NextHelp");
		Tap("TutoPupManager.NextHelp2");
		Tap("TutoPupManager.NextHelp3");
		// After the three page turns, the myTS_4 tween runs forward (direction 1). Closing then
		// plays it back (direction -1) and hides the popup.
		Assert.Equal(1, Get<TweenPosition>(tuto, "myTS_4").direction);
		Tap("PopupCloseClick#2.OnClick");
		Assert.False(IsOpen(tuto));
		Assert.Equal(-1, Get<TweenPosition>(tuto, "myTS_4").direction);

		Tap("PopupCloseClick#3.OnClick");
		Tap("ModeBtnClick#0.OnClick");
		// After the sequence above, the back key leaves the tutorial closed.
		Tap("key Escape");
		Assert.False(IsOpen(tuto));
	}

	[Fact]
	public void Back_key_in_the_lobby_closes_the_open_popup_else_asks_to_quit()
	{
		Wait(2.1f);
		Tap("LobbyManager.CallOption");
		// Held past the 0.2 s the popup takes to clear, the key still acts once.
		for (int i = 0; i < 20; i++) Engine.Step(() => Input.Press(KeyCode.Escape));
		// Twenty frames of a held Escape close only the option popup. The quit prompt must not
		// open from the same hold.
		Assert.False(IsOpen(Find<OptionManager>()));
		Assert.False(IsOpen(CommonPupManager.instance));
		// The coupon button belongs to the closed option popup, so it is refused.
		Assert.EndsWith("cannot be tapped now", host.Run("OptionManager.ClickCoupon"));
		// After the 0.3 s pause, a fresh Escape in the bare lobby opens the quit prompt.
		Wait(0.3f);
		Tap("key Escape");
		Assert.Contains("popDataLabel0: Do you want to quit the game?", Show());
		// The quit prompt freezes time at 0. No restores a time scale of 1 without quitting, and
		// Yes requests the quit.
		Assert.Equal(0, Time.timeScale);
		Tap("CommonPupManager.NoBtnClick");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Engine.QuitRequested);
		Tap("key Escape");
		Tap("CommonPupManager.YesBtnClick");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Options_switch_sound_music_speed_and_language_and_take_the_coupon_once()
	{
		Wait(2.1f);
		Tap("LobbyManager.CallOption");
		var option = Find<OptionManager>();
		Tap("OptionManager.ClickSoundOff");
		Tap("OptionManager.ClickBGMOff");
		Tap("OptionManager.Click_btn_Korea");
		var screen = Show();
		// Sound and BGM each have a pair of on and off toggles, so switching one off turns its off
		// toggle on.
		Assert.Contains("mySoundBtns0: toggle off", screen);
		Assert.Contains("mySoundBtns1: toggle on", screen);
		Assert.Contains("btn_BGM_On: toggle off", screen);
		Assert.Contains("btn_BGM_Off: toggle on", screen);
		Assert.Contains("btn_Language_Korea: toggle on", screen);
		Assert.Contains("btn_Language_English: toggle off", screen);
		Assert.False(Data.bgmSource.isPlaying);
		// The page link sits under the option popup and cannot be tapped until Escape closes it.
		Assert.EndsWith("cannot be tapped now", host.Run("LobbyManager.CallFaceBookPage"));
		Tap("key Escape");
		// The effect source is stopped first so that the checks below can tell whether a click
		// sound played. With sound off the link plays none, and switching sound on plays one.
		Data.effectSource.Stop();
		Tap("LobbyManager.CallFaceBookPage");
		Assert.False(Data.effectSource.isPlaying);
		Tap("LobbyManager.CallOption");
		Tap("OptionManager.ClickSoundOn");
		Assert.True(Data.effectSource.isPlaying);
		Tap("OptionManager.ClickBGMOn");
		Assert.True(Data.bgmSource.isPlaying);

		// Water speed is locked until bought.
		Assert.Contains("myGameSpeedBtn0: toggle off, disabled", Show());
		// Normal water speed is the default selection.
		Assert.Contains("myGameSpeedBtn1: toggle on", Show());
		Assert.True(option.sp_WaterSpeed_Slow_Lock.gameObject.activeSelf);
		Assert.EndsWith("cannot be tapped now", host.Run("OptionManager.ClickGameSpeed_Slow"));
		// Buying speed is recorded by Set_Buy_GameSpeed(1), but the lock sprites refresh only when
		// the option popup is reopened, hence the Escape and the second CallOption.
		Data.Set_Buy_GameSpeed(1);
		Tap("key Escape");
		Tap("LobbyManager.CallOption");
		Assert.False(option.sp_WaterSpeed_Fast_Lock.gameObject.activeSelf);
		Tap("OptionManager.ClickGameSpeed_Slow");
		Assert.Equal(Enum.WATER_SPEED.SLOW, Data.GetGameSpeed());
		Assert.Contains("myGameSpeedBtn0: toggle on", Show());
		Assert.Contains("myGameSpeedBtn1: toggle off", Show());

		// Choosing a language relabels the lobby at once, and the language toggles behave as a
		// single choice.
		Tap("OptionManager.Click_btn_Indonesia");
		Assert.Contains("lb_NORMAl_MODE: Mode Standar", Show());
		Assert.True(option.btn_Language_Indonesia.value);
		Assert.False(option.btn_Language_Korea.value);

		// The coupon code is case-sensitive. The lowercase form pays nothing, the capitalised form
		// pays 100 coins, and a repeat claim leaves the total at 100.
		Tap("type OptionManager.couponInput pickmelove");
		Tap("OptionManager.ClickCoupon");
		Assert.Equal(0, Data.getMyCoin());
		Tap("type OptionManager.couponInput Pickmelove");
		Tap("OptionManager.ClickCoupon");
		Assert.Equal(100, Data.getMyCoin());
		Assert.True(option.successCouponEffect.activeSelf);
		Tap("OptionManager.ClickCoupon");
		Assert.Equal(100, Data.getMyCoin());
		// The success effect hides itself again within 3.1 s.
		Wait(3.1f);
		Assert.False(option.successCouponEffect.activeSelf);
	}

	[Fact]
	public void Slow_water_takes_longer_to_fill_than_normal()
	{
		var game = Play(1);
		// The normal fill step is 0.020. A new speed applies only when a round starts, so a replay
		// is needed before the slow step of 0.034 is used.
		Assert.Equal(0.020f, Data.waterfillspeed);
		Data.SetGameSpeed((int)Enum.WATER_SPEED.SLOW);
		Miss();
		Tap("ResultPupManager.ReplayGame");
		Wait(0.3f);
		Assert.Equal(0.034f, Data.waterfillspeed);
		var glass = Get<GlassControl>(Game, "gcDefault");
		Tap("GameController.StartPourWater");
		// About one second of slow pouring fills 20 to 26 steps. The range absorbs frame timing.
		Wait(1.02f);
		Assert.InRange(glass.curNum, 20, 26);
	}

	[Fact]
	public void Drink_shop_buys_with_coins_selects_and_the_theme_follows()
	{
		Wait(2.1f);
		Tap("LobbyManager.CallShop");
		var shop = Find<ShopPupManager>();
		var screen = Show();
		Assert.Contains("curDrinkNames: Water", screen);
		// Drink 0 (Water) is owned and selected from the start.
		Assert.Contains("getWaterTxt: Selected", screen);
		Assert.Contains("myBackImg: image theme_0", screen);
		Tap("ShopPupManager.ClickRightBtn");
		Assert.Contains("curDrinkNames: Juice", Show());
		// Drink 1 is earned by play count rather than bought, so its label counts the plays left.
		Assert.Contains("getWaterTxt: Plays left : 100", Show());
		Tap("ShopPupManager.ClickRightBtn");
		// Drink 2 costs 100 gold. With no coins, the buy tap does nothing.
		Assert.Contains("getWaterTxt: 100Gold", Show());
		Tap("ShopPupManager.BuySelectBtnClick");
		Assert.False(Data.getHaveDrink(2));
		// ClickTest adds 1000 gold, and the purchase that follows leaves 900.
		Tap("ShopPupManager.ClickTest");
		Assert.Contains("ShopGold: 1000", Show());
		Tap("ShopPupManager.BuySelectBtnClick");
		Assert.True(Data.getHaveDrink(2));
		Assert.Equal(900, Data.getMyCoin());
		// Buying previews the drink's theme background, and the next tap on the same button
		// selects the drink.
		Assert.Same(Data.myThemeBgs[2], Get<UITexture>(shop, "myBackImg").mainTexture);
		Assert.Contains("getWaterTxt: Select", Show());
		Tap("ShopPupManager.BuySelectBtnClick");
		Assert.Equal(2, Data.getSelectDrink());
		Assert.Contains("getWaterTxt: Selected", Show());
		Tap("PopupCloseClick#1.OnClick");
		// Closing the shop recolours the lobby gradient from the selected drink's theme index,
		// here 2.
		Assert.Equal(Data.arrThemeBackgroundColor_Up[2], Find<LobbyManager>().Background.gradientTop);

		Tap("ModeBtnClick#0.OnClick");
		Tap("GameStartPupManager.StartBtnClick");
		Wait(0.1f);
		// The round uses the background and water colour of theme 2.
		Assert.Same(Data.myThemeBgs[2], Get<UITexture>(Game, "curThemeBg").mainTexture);
		Assert.Equal(Data.myThemeColors[2], Get<UISprite[]>(Game, "myWaterImgs")[0].color);
	}

	[Theory]
	[InlineData(1, 99, false)]
	[InlineData(1, 100, true)]
	[InlineData(11, 299, false)]
	[InlineData(11, 300, true)]
	public void Drinks_1_and_11_unlock_by_play_count(int drink, int plays, bool owned)
	{
		// Drink 1 needs 100 plays and drink 11 needs 300, and one play short of either does
		// nothing. Coins stay at 0 in every row, so these drinks never cost gold.
		PlayerPrefsElite.SetInt("PlayCount", plays);
		Wait(2.1f);
		Tap("LobbyManager.CallShop");
		for (int i = 0; i < drink; i++) Tap("ShopPupManager.ClickRightBtn");
		Tap("ShopPupManager.BuySelectBtnClick");
		Assert.Equal(owned, Data.getHaveDrink(drink));
		Assert.Equal(0, Data.getMyCoin());
	}

	[Fact]
	public void Play_Games_sends_each_achievement_tier_once_and_opens_its_screens()
	{
		// Stage 106 in the standard track passes the L105 tier. Mode 2 at stage 30 passes S30 but
		// not S50.
		Data.setMyModeAchiveStage(106);
		PlayerPrefsElite.SetInt("ModeAchiveStage_0", 106);
		PlayerPrefsElite.SetInt("ModeAchiveStage_2", 30);
		Wait(2.3f);
		// Opening achievements reports the highest standard tier reached as 100%.
		Assert.Contains("[achievement] achievement_standard_l15 100%", Printed(() => Tap("LobbyManager.ClickShowAchievements")));
		Data.setBestScore(12);
		// setScoreLeaderBoard(0) posts the best score of 12, and the leaderboard tap then shows
		// it.
		GPGSManager.instance.setScoreLeaderBoard(0);
		Assert.Contains("[leaderboard] leaderboard_best_score 12", Printed(() => Tap("LobbyManager.ClickShowLeaderBoard")));

		var earned = new List<int>();
		// Over five lobby starts, the earned count across the eight slots goes 2, 4, 5, 6 and then
		// holds at 6. Tiers already earned are not sent again, and S50 is never credited.
		for (int visit = 0; visit < 5; visit++)
		{
			earned.Add(Enumerable.Range(0, 8).Count(Data.getAchieveSuccess));
			Start();
			Wait(2.3f);
		}
		Assert.Equal(new[] { 2, 4, 5, 6, 6 }, earned);
		Assert.True(Data.getAchieveSuccess((int)Achie.standard_L105));
		Assert.True(Data.getAchieveSuccess((int)Achie.standard_S30));
		Assert.False(Data.getAchieveSuccess((int)Achie.standard_S50));
	}

	[Fact]
	public void Play_Games_refuses_reports_before_sign_in()
	{
		// Without the sign-in wait, neither report reaches Social, and the achievement is not
		// marked as earned locally.
		GPGSManager.instance.setAchievements((int)Achie.standard_L15);
		GPGSManager.instance.setScoreLeaderBoard(1);
		Assert.Empty(Social.achievements);
		Assert.Empty(Social.scores);
		Assert.False(Data.getAchieveSuccess((int)Achie.standard_L15));
	}

	[Fact]
	public void Links_open_their_pages_and_the_message_gives_drink_2()
	{
		Wait(2.1f);
		// Link taps are checked through the printed open call.
		Assert.Contains("[open] https://www.facebook.com/samplestudio", Printed(() => Tap("LobbyManager.CallFaceBookPage")));
		Assert.Contains("[open] " + Data.googleStoreURL, Printed(() => Tap("LobbyManager.GoogleReviewGo")));

		var lobby = Find<LobbyManager>();
		// GetballInfoOn grants drink 2 at once. Its getDrinks tween keeps direction 0 until about
		// a second later, when it turns forward.
		Tap("LobbyManager.GetballInfoOn");
		Assert.True(Data.getHaveDrink(2));
		Assert.Equal(0, lobby.getDrinks.direction);
		Wait(1.1f);
		Assert.Equal(1, lobby.getDrinks.direction);
		// Shown again, the message stays for 3 s from then.
		Tap("LobbyManager.GetballInfoOn");
		Wait(2);
		// Two seconds after the second show, getDrink is still forward. By 3.1 s both tweens are
		// running back.
		Assert.Equal(1, lobby.getDrink.direction);
		Wait(1.1f);
		Assert.Equal(-1, lobby.getDrink.direction);
		Assert.Equal(-1, lobby.getDrinks.direction);
	}

	[Fact]
	public void Progress_and_settings_are_there_after_a_restart()
	{
		var game = Play(1);
		// The hint spends one ticket (10 to 9). checkMyState(25) puts mode 1 at checkpoint state
		// 2, and GoLobby saves 25 as the best score.
		Tap("GameController.Click_Hint_Button");
		game.curStageCount = 25;
		Data.checkMyState(25);
		Miss();
		Tap("ResultPupManager.GoLobby");
		Wait(2.1f);
		Tap("LobbyManager.CallShop");
		// The 1000 test gold buys drink 2 for 100, and the second buy tap selects it.
		Tap("ShopPupManager.ClickTest");
		Tap("ShopPupManager.ClickRightBtn");
		Tap("ShopPupManager.ClickRightBtn");
		Tap("ShopPupManager.BuySelectBtnClick");
		Tap("ShopPupManager.BuySelectBtnClick");
		Tap("key Escape");
		Tap("LobbyManager.CallOption");
		Tap("OptionManager.ClickBGMOff");
		Tap("OptionManager.Click_btn_Thai");
		// Reset followed by Start restarts the app, so every value checked afterwards must come
		// from saved prefs.
		Engine.Reset();

		Start();
		Wait(2.1f);
		Assert.Equal(900, Data.getMyCoin());
		Assert.Equal(9, Data.GetHintTicket());
		Assert.Equal(2, Data.getSelectDrink());
		Assert.Equal(25, Data.getBestScore());
		Assert.Equal(2, Data.getMyState(1));
		Assert.False(Data.bgmSource.isPlaying);
		Assert.Contains("lb_NORMAl_MODE: โหมดมาตรฐาน", Show());
		Tap("ModeBtnClick#0.OnClick");
		Tap("GameStartPupManager.StartBtnClick");
		Wait(0.1f);
		// Checkpoint state 2 makes the next standard round start at stage 20.
		Assert.Contains("curGameInfo0: 20", Show());
	}

	[Fact]
	public void Shuffle_keeps_the_items_in_another_order()
	{
		var list = Enumerable.Range(0, 100).ToList();
		// A shuffle must keep the same 100 values in a new order. With 100 items, an unchanged
		// order is vanishingly unlikely.
		list.Shuffle();
		Assert.Equal(Enumerable.Range(0, 100), list.OrderBy(i => i));
		Assert.NotEqual(Enumerable.Range(0, 100), list);
	}
}
