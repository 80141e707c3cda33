/*
 * Covers in-app purchases and rewarded video. Every cash shop row must leave the saved prefs
 * untouched while the store refuses, and must grant its contents once
 * UnityPurchasing.storePaysForTests is set. The same store path serves the cash continue and the
 * coin shop opened from a result, which hides the result popup until the shop closes. A Perfect-Up
 * start goes through a rewarded video before the round begins.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Reads the saved prefs file as text, so an unpaid purchase can be checked to leave it
	/// unchanged.
	/// </summary>
	string Prefs() { return File.ReadAllText(Path.Combine(Saves, "prefs.txt")); }

	[Theory]
	[InlineData(Enum.SHOP.CashShop_Remove_Ads)]
	[InlineData(Enum.SHOP.Starter_Package)]
	[InlineData(Enum.SHOP.CashShop_Coin)]
	[InlineData(Enum.SHOP.CashShop_Hint)]
	[InlineData(Enum.SHOP.CashShop_Perpect_Up)]
	[InlineData(Enum.SHOP.CashShop_Double_Coin)]
	[InlineData(Enum.SHOP.CashShop_Water_Speed)]
	[InlineData(Enum.SHOP.CashShop_Unlock_Mode)]
	public void Cash_shop_product_grants_nothing_unpaid_and_its_contents_when_the_store_pays(Enum.SHOP product)
	{
		Wait(2.1f);
		Tap("LobbyManager.ClickCashShop");
		Assert.Contains("m_lb_Title: Unlock All Modes", Show());
		// The row index follows the Shop_ScrollItem component order, which the tap name uses.
		int row = Engine.Components.OfType<Shop_ScrollItem>().ToList().FindIndex(i => i.m_nShopItem == product);
		string before = Prefs();
		Tap("Shop_ScrollItem#" + row + ".Evt_Btn_Purchase");
		Assert.Equal(before, Prefs());
		Assert.True(BannerView.onScreen);

		UnityPurchasing.storePaysForTests = true;
		Tap("Shop_ScrollItem#" + row + ".Evt_Btn_Purchase");
		Assert.True(Find<InAppManager>().m_GoldEffect.activeSelf);
		switch (product)
		{
			case Enum.SHOP.CashShop_Remove_Ads:
				Assert.Equal(1, Data.GetAdsTicket());
				Assert.False(BannerView.onScreen);
				// After a restart the banner stays hidden, so the removed-ads flag was saved.
				Start();
				Wait(2.1f);
				Assert.False(BannerView.onScreen);
				break;
			case Enum.SHOP.Starter_Package:
				// The starter pack gives 500 coins and 30 of each ticket, and the coin pack gives
				// 1500. The ticket packs end at 60 from the starting 10.
				Assert.Equal((500, 30, 30), (Data.getMyCoin(), Data.GetHintTicket(), Data.GetPerpectTicket()));
				break;
			case Enum.SHOP.CashShop_Coin:
				Assert.Equal(1500, Data.getMyCoin());
				Assert.Equal("1500", Find<CashShopManager>().CoinLabel.text);
				break;
			case Enum.SHOP.CashShop_Hint:
				Assert.Equal(60, Data.GetHintTicket());
				break;
			case Enum.SHOP.CashShop_Perpect_Up:
				Assert.Equal(60, Data.GetPerpectTicket());
				break;
			case Enum.SHOP.CashShop_Double_Coin:
				Assert.Equal(1, Data.GetDoubleCoin());
				break;
			case Enum.SHOP.CashShop_Water_Speed:
				Assert.Equal(1, Data.Get_Buy_GameSpeed());
				break;
			case Enum.SHOP.CashShop_Unlock_Mode:
				Assert.Equal(2, Data.getUnlockMode());
				Tap("CashShopManager.Req_Deactivate_Ctrl");
				// An empty result means mode 2 can be tapped right after the unlock.
				Assert.Equal(string.Empty, host.Run("ModeBtnClick#2.OnClick"));
				break;
		}
	}

	[Fact]
	public void Cash_continue_and_coins_in_a_round_go_through_the_store_and_closing_reopens_the_result()
	{
		Play(1);
		Miss();
		var result = ResultPupManager.instance;
		// With the store refusing, the cash continue leaves the result open and RelayCnt at 0.
		Tap("ResultPupManager.RelayGame_cash");
		Assert.True(IsOpen(result));
		Assert.Equal(0, Data.RelayCnt);

		Tap("ResultPupManager.Click_CashShop");
		// Opening the shop from the result hides the popup, and closing the shop shows it again
		// with the new coin total.
		Assert.False(result.gameObject.activeSelf);
		Assert.Contains("m_lb_Title: Coins", Show());
		UnityPurchasing.storePaysForTests = true;
		int row = Engine.Components.OfType<Shop_ScrollItem>().ToList().FindIndex(i => i.m_nShopItem == Enum.SHOP.CashShop_Coin);
		Tap("Shop_ScrollItem#" + row + ".Evt_Btn_Purchase");
		Assert.Equal(1500, Data.getMyCoin());
		Assert.True(Find<InAppManager>().m_GoldEffect.activeSelf);
		Tap("CashShopManager.Req_Deactivate_Ctrl");
		Assert.True(result.gameObject.activeSelf);
		Assert.Contains("ResultInfoLabels1: 1500", Show());

		// A paid cash continue closes the result and counts one continue.
		Tap("ResultPupManager.RelayGame_cash");
		Assert.False(IsOpen(result));
		Assert.Equal(1, Data.RelayCnt);
	}

	[Fact]
	public void Perfect_Up_start_plays_a_rewarded_video_then_starts_the_mode_boosted()
	{
		Wait(2.1f);
		Tap("ModeBtnClick#0.OnClick");
		// A video closed before it pays its reward grants nothing.
		PlayerPrefsElite.SetInt("myAdsType_", (int)adsType.perfectUp);
		SupersonicEvents.onRewardedVideoAdOpenedEvent();
		SupersonicEvents.onRewardedVideoAdClosedEvent();
		Assert.False(Data.PerfactUpFlag);
		// The button plays the video and, once it pays, starts mode 0 as a pair game with
		// Perfect-Up on. The ad type stays saved.
		Tap("GameStartPupManager.PerfectUpBtnClick");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.True(Data.PerfactUpFlag);
		Assert.Equal(myGameType.pair, Data.startGameType);
		Assert.Equal((int)adsType.perfectUp, PlayerPrefsElite.GetInt("myAdsType_"));
		Wait(0.3f);
		Assert.True(Game.objPerpectIcon.activeSelf);
		// With Perfect-Up on, a pour of 95 out of 100 grades Perfect.
		Game.GameOverCheck(95, 100, 30, false);
		Assert.Equal("Perfect X2", Get<UILabel>(Game, "resultTxt").text);
	}
}
