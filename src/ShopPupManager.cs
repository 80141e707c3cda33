/*
 * Runs the lobby drink shop. The player pages through drink sprites with the arrow buttons, and
 * each page sets the name label, a normal or "blind" background depending on ownership, and the
 * action button through myBtnState. Index 0 is water; from index 1 up, names come from
 * SetDrinkName(index - 1) and prices from WaterPrice[index]. BuySelectBtnClick selects an owned
 * drink or spends coins on an unowned one, then reruns the page refresh. curShopIdx is the shared
 * cursor every method reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopPupManager :PopupUtil
{
	public LobbyManager m_cLobbyManager;

	[SerializeField] private UILabel curDrinkNames;
	[SerializeField] private UIButton getWaterBtn;
	[SerializeField] private UIButton[] ArrowBtns;
	[SerializeField] private UILabel getWaterTxt;
	[SerializeField] private UITexture myBackImg;
	[SerializeField] private UISprite[] myDrinkObjArr;
	public int curShopIdx;
	[SerializeField] private Color[] DrinkStateColors;
	[SerializeField] private int[] WaterPrice;
	public UILabel ShopGold;
	public GameObject buyWaterEffect;
	public UISprite sp_buyWaterEffect;

	public UIButton btn_Test;			// 테스트 버튼

	public override void CallPopup()
	{
		base.CallPopup();
		// Registers this shop as the lobby's current popup.
		LobbyManager.instance.myPopup = this;
		// The shop always opens on water, which is always owned, with its own background.
		curShopIdx = 0;
		curDrinkNames.text = LanguageData.Req_Get_Language_GUI ("ID_WATER");
		myBackImg.mainTexture = GameDataManager.instance.myThemeBgs [curShopIdx];
		myBtnState ();
		ShopGold.text = GameDataManager.instance.getMyCoin().ToString();
	}

	public override void ClosePopup()
	{
		base.ClosePopup ();
		m_cLobbyManager.SetBackground_Gradient ();
		// Leaves only sprite 0 enabled, so the next opening, which resets curShopIdx to 0, shows
		// water.
		for (int i = 0; i < myDrinkObjArr.Length; i++) {
			if (i == 0) {
				myDrinkObjArr [i].enabled = true;
			} else {
				myDrinkObjArr [i].enabled = false;
			}
		}
	}

	public void ClickTest() {
		// Adds 1000 coins and refreshes the shown balance.
		GameDataManager.instance.setMyCoin(GameDataManager.instance.getMyCoin() + 1000);
		ShopGold.text = GameDataManager.instance.getMyCoin().ToString();
	}

	public void ClickRightBtn()
	{
		GameDataManager.instance.OnClickSoundPlay (3);
		// The cursor stops at the last sprite, so clicks past the end only play the sound.
		if (curShopIdx < myDrinkObjArr.Length - 1) {
			curShopIdx++;
			resetDrinkObj ();
			myDrinkObjArr [curShopIdx].enabled = true;
			// Shop index 1 reads name 0 (juice), so the last name, blood at 12, belongs to index
			// 13.
			curDrinkNames.text = SetDrinkName (curShopIdx - 1);
			if (GameDataManager.instance.getHaveDrink (curShopIdx) == true) {
				myBackImg.mainTexture = GameDataManager.instance.myThemeBgs [curShopIdx];
			} else {
				myBackImg.mainTexture = GameDataManager.instance.myThemeBgs_Blind [curShopIdx];
			}
			myBtnState ();
		}
	}

	public void ClickLeftBtn()
	{
		GameDataManager.instance.OnClickSoundPlay (3);
		if (curShopIdx > 0) {
			curShopIdx--;
			resetDrinkObj ();
			myDrinkObjArr [curShopIdx].enabled = true;
			// Water has no entry in SetDrinkName, so it is looked up by its own key.
			if (curShopIdx == 0) {
				curDrinkNames.text = LanguageData.Req_Get_Language_GUI ("ID_WATER");
			} else {
				curDrinkNames.text = SetDrinkName (curShopIdx - 1);
			}
			myBackImg.mainTexture = GameDataManager.instance.myThemeBgs_Blind [curShopIdx];
			if (GameDataManager.instance.getHaveDrink (curShopIdx) == true) {
				myBackImg.mainTexture = GameDataManager.instance.myThemeBgs [curShopIdx];
			} else {
				myBackImg.mainTexture = GameDataManager.instance.myThemeBgs_Blind [curShopIdx];
			}
			myBtnState ();
		}
	}

	/// <summary>
	/// Any number outside 0 to 12, including -1, returns an empty string.
	/// </summary>
	public string SetDrinkName(int num)
	{
		switch (num) {
		case 0:
			return LanguageData.Req_Get_Language_GUI ("ID_JUICE");
		case 1:
			return LanguageData.Req_Get_Language_GUI ("ID_MILK");
		case 2:
			return LanguageData.Req_Get_Language_GUI ("ID_SODA");
		case 3:
			return LanguageData.Req_Get_Language_GUI ("ID_WINE");
		case 4:
			return LanguageData.Req_Get_Language_GUI ("ID_COLA");
		case 5:
			return LanguageData.Req_Get_Language_GUI ("ID_WATERBOTTLE");
		case 6:
			return LanguageData.Req_Get_Language_GUI ("ID_OIL");
		case 7:
			return LanguageData.Req_Get_Language_GUI ("ID_MILKTEA");
		case 8:
			return LanguageData.Req_Get_Language_GUI ("ID_CHINESETEA");
		case 9:
			return LanguageData.Req_Get_Language_GUI ("ID_BEER");
		case 10:
			return LanguageData.Req_Get_Language_GUI ("ID_SAKE");
		case 11:
			return LanguageData.Req_Get_Language_GUI ("ID_JAPANESE_DRINK");
		case 12:
			return LanguageData.Req_Get_Language_GUI ("ID_BLOOD");
		}
		return string.Empty;
	}

	private void resetDrinkObj()
	{
		for(int i = 0; i < myDrinkObjArr.Length; i++)
		{
			myDrinkObjArr[i].enabled = false;
		}
	}
		
	public void GachaCall() {
	}

	public void BuySelectBtnClick()
	{
		// Indices 1 and 11 unlock by play count instead of coins. They need 100 and 300 plays.
		if (curShopIdx == 1) {
			// Passing the play-count gate leads on to the same ownership and coin check below,
			// priced from WaterPrice.
			if (GameDataManager.instance.GetPlayCount () < 100) {
				return;
			}
		} else if(curShopIdx == 11) {
			if (GameDataManager.instance.GetPlayCount () < 300) {
				return;
			}
		}
		if (GameDataManager.instance.getHaveDrink (curShopIdx) == true) {
			GameDataManager.instance.setSelectDrink (curShopIdx);
			getWaterTxt.text = LanguageData.Req_Get_Language_GUI ("ID_SELECTED");
			sp_buyWaterEffect.spriteName = "Blue_button";
		} else {
			// A purchase needs enough coins: 700 coins and a price of 500 leave 200. With too few
			// coins the click does nothing.
			if (GameDataManager.instance.getMyCoin () >= WaterPrice [curShopIdx]) {
				int ownMoney = GameDataManager.instance.getMyCoin () - WaterPrice [curShopIdx];
				GameDataManager.instance.setMyCoin (ownMoney);
				ShopGold.text = GameDataManager.instance.getMyCoin ().ToString ();
				buyWaterEffect.SetActive (true);
				// StopBuyWaterEffect turns the purchase effect off after 3 seconds.
				Invoke ("StopBuyWaterEffect", 3f);
				GameDataManager.instance.setHaveDrinks (curShopIdx);
				// Stepping left and then right returns to the same index and reruns the page
				// refresh, so the owned background and button text appear. Each step also plays
				// the click sound.
				ClickLeftBtn ();
				ClickRightBtn ();
			} else {
				return;
			}
		}
	}

	public void StopBuyWaterEffect()
	{
		buyWaterEffect.SetActive(false);
	}

	/// <summary>
	/// Sets the drink's tint, the action text and the button sprite for curShopIdx. The closing
	/// block then overrides the text and sprite for owned drinks.
	/// </summary>
	private void myBtnState()
	{
		if (GameDataManager.instance.getHaveDrink (curShopIdx) == true) {
			myDrinkObjArr [curShopIdx].color = DrinkStateColors [0];
			getWaterTxt.text = LanguageData.Req_Get_Language_GUI ("ID_SELECT");
			sp_buyWaterEffect.spriteName = "Green_button";
		} else {
			if (curShopIdx == 1) {
				if (GameDataManager.instance.GetPlayCount () < 100) {
					// Shows the plays still needed: after 40 plays the label reads the count 60.
					getWaterTxt.text = LanguageData.Req_Get_Language_GUI ("ID_UNLOCK_COUNT") + " : " + (100 - GameDataManager.instance.GetPlayCount ());
				} else {
					getWaterTxt.text = LanguageData.Req_Get_Language_GUI ("ID_UNLOCK");
				}
				myDrinkObjArr [curShopIdx].color = DrinkStateColors [1];
				sp_buyWaterEffect.spriteName = "Green_button";
			} else if (curShopIdx == 11) {
				if (GameDataManager.instance.GetPlayCount () < 300) {
					getWaterTxt.text = LanguageData.Req_Get_Language_GUI ("ID_UNLOCK_COUNT") + " : " + (300 - GameDataManager.instance.GetPlayCount ());
				} else {
					getWaterTxt.text = LanguageData.Req_Get_Language_GUI ("ID_UNLOCK");
				}
				myDrinkObjArr [curShopIdx].color = DrinkStateColors [1];
				sp_buyWaterEffect.spriteName = "Green_button";
			} else {
				// Both branches show the same text; a price of 500 reads "500Gold".
				if (GameDataManager.instance.getMyCoin () >= WaterPrice [curShopIdx]) {
					myDrinkObjArr[curShopIdx].color = DrinkStateColors[1];
					getWaterTxt.text = WaterPrice[curShopIdx] + "Gold";
					sp_buyWaterEffect.spriteName = "Green_button";
				} else {
					myDrinkObjArr[curShopIdx].color = DrinkStateColors[1];
					getWaterTxt.text = WaterPrice[curShopIdx] + "Gold";
					sp_buyWaterEffect.spriteName = "Green_button";
				}
			}
		}
		// The selected drink shows the selected label on a blue button, and other owned drinks
		// show the select label on green.
		if (GameDataManager.instance.getHaveDrink (curShopIdx)) {
			getWaterTxt.text = GameDataManager.instance.getSelectDrink () == curShopIdx ? LanguageData.Req_Get_Language_GUI ("ID_SELECTED") : LanguageData.Req_Get_Language_GUI ("ID_SELECT");
			sp_buyWaterEffect.spriteName = GameDataManager.instance.getSelectDrink () == curShopIdx ? "Blue_button" : "Green_button";
		}
	}
}
