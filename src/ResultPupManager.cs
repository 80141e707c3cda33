/*
 * Runs the end-of-game result popup. SetData fills the stage, coin and state labels, picks which
 * continue and free-coin buttons to show, writes the coin balance and advances the interstitial ad
 * counter. From there the player can continue (by paying 30 coins or by buying), replay, take a
 * rewarded-ad coin bonus, or go back to the lobby, where GoLobby stores the best score, the mode
 * progress and the leaderboard scores. The static instance and the GameDataManager singleton are
 * the state every path reads and writes.
 */
using UnityEngine;
using UnityEngine.UI;
using Enum;

using CodeStage.AntiCheat.ObscuredTypes;

public class ResultPupManager :PopupUtil
{
	/// <summary>
	/// Only the first Awake sets this, so a later instance leaves the reference as it is.
	/// </summary>
	public static ResultPupManager instance = null;

	public GameController m_cGameController;
	public CashShopManager m_cCashShopManager;
	public InAppManager m_cInAppManager;

	[SerializeField] private UILabel[] ResultInfoLabels;
	[SerializeField] private UIButton freeCoinBtn;
	[SerializeField] private UIButton relayBtn;
	[SerializeField] private UIButton relayBtn_Cash;
	[SerializeField] private GameObject restartBtn;
	[SerializeField] private GameObject freeCoinset;
	[SerializeField] private UISprite freeImg;
	[SerializeField] private UISprite relayImg;	
	[SerializeField] private UILabel relayTxt;
	[SerializeField] private UILabel coinTxt;
	[SerializeField] private Color[] btnStateColors;

	private int getCoin;

	public int curStage;

	[SerializeField] private GameObject coinEffect;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		// The restart button is turned on only when running in the editor.
		if (Application.isEditor == true) {
			restartBtn.SetActive(true);
		}
	}

	//UI 셋팅
	public void SetData (int cStage, int gCoin)
	{
		int state = GameDataManager.instance.getMyCurState();
		int best = GameDataManager.instance.getBestScore();
		getCoin = gCoin;
		curStage = cStage;
		if (best < cStage) {
			GameDataManager.instance.setNewRecord(true);
		}
		// Values under 1000 use plain ToString. Under the "#,###" pattern a 0 would come out as an
		// empty string.
		ResultInfoLabels [0].text = cStage >= 1000 ? cStage.ToString ("#,###") : cStage.ToString ();
		ResultInfoLabels [1].text = (gCoin >= 1000) ? gCoin.ToString ("#,###") : gCoin.ToString ();
		ResultInfoLabels [2].text = state >= 1000 ? state.ToString("#,###") : state.ToString();
		// When a video ad is ready, each button depends on whether it was already used this way.
		// When none is ready, both are turned off, except in the editor, where they keep their
		// inspector state.
		if (AdsManager.instance.isVideoAdsReady ()) {
			relaySetState (!GameDataManager.instance.getIsUseRelayGame ());
			freeCoinSetState (!GameDataManager.instance.getIsUseGetCoin ());
		} else {
			if (Application.isEditor == false) {
				relaySetState (false);
				freeCoinSetState (false);
			}
		}
		// gCoin is passed to setMyCoin directly, while the other coin changes in this class pass
		// getMyCoin() plus or minus an amount.
		GameDataManager.instance.setMyCoin (getCoin);
		CallPopup ();
		// This runs after the ad branch so that it overrides it. With under 30 coins the cash
		// continue button shows instead of the coin one, because RelayGame takes 30.
		if (GameDataManager.instance.getMyCoin () < 30) {
			relaySetState (false);
		}
		// Counter trace from 1: the first result raises it to 2 and the second to 3, each
		// preloading an interstitial if none is ready. The third result shows the interstitial and
		// resets the counter to 1.
		if (GameDataManager.instance.AdsCnt >= 3) {
			GameDataManager.instance.AdsCnt = 1;
			Debug.Log("[Water2Glass]AdsCnt == 5!");
			AdsManager.instance.ShowIntersTitial (string.Empty);
		} else {
			if (AdsManager.instance.isInterstitialReady (string.Empty) == false) {
				AdsManager.instance.LoadIntersTitial();
			}
			GameDataManager.instance.AdsCnt++;
		}
	}
	/// <summary>
	/// true shows the coin-priced continue button and false shows the cash one, so exactly one of
	/// the two is active.
	/// </summary>
	private void relaySetState(bool isflag)
	{
		if(isflag)
		{
			relayBtn.gameObject.SetActive(true);
			relayBtn_Cash.gameObject.SetActive(false);
		}
		else
		{
			relayBtn.gameObject.SetActive(false);
			relayBtn_Cash.gameObject.SetActive(true);
		}
	}

	private void freeCoinSetState(bool isflag)
	{
		freeCoinBtn.isEnabled = isflag;
		// btnStateColors[0] is the enabled tint and btnStateColors[1] the disabled one.
		freeImg.color = isflag == true ? btnStateColors[0] : btnStateColors[1];
		freeCoinset.SetActive (isflag);
	}

	public void ShareGame()
	{
		GameDataManager.instance.OnClickSoundPlay (3);
		GameDataManager.instance.ShareToGame ();
	}

	public void GoLobby()
	{
		GameDataManager.instance.OnClickSoundPlay (3);
		GameDataManager.instance.cur_mode = GAME_MODE.LOBBY;
		int mode = (int)GameDataManager.instance.startGameType;
		// checkMyState and the new-record check run before GotoLobby, so the result is stored
		// before the lobby loads.
		GameDataManager.instance.checkMyState (curStage);
		if (GameDataManager.instance.getNewRecord () == true) {
			GameDataManager.instance.setBestScore (curStage);
			if (GPGSManager.instance.bLogin == true) {
				GPGSManager.instance.setScoreLeaderBoard (0);
			}
		}
		// Mode progress is only ever raised. Reaching stage 105 in mode 1 unlocks mode 1, and
		// reaching it in mode 0 unlocks mode 2.
		if (curStage > (GameDataManager.instance.getMyModeAchiveStage (mode))) {
			GameDataManager.instance.setMyModeAchiveStage (curStage);
				if (curStage >= 105 && mode == 1) {
					GameDataManager.instance.setUnlockMode (1);
				} else if (curStage >= 105 && mode == 0) {
					GameDataManager.instance.setUnlockMode (2);
				}
		}
		// Mode indices 1, 0 and 2 post to leaderboards 1, 2 and 3. Leaderboard 0 takes the overall
		// best score above.
		switch (mode) {
		case 1:
			GPGSManager.instance.setScoreLeaderBoard (1);
			break;
		case 0:
			GPGSManager.instance.setScoreLeaderBoard (2);
			break;
		case 2:
			GPGSManager.instance.setScoreLeaderBoard (3);
			break;
		}
		GameDataManager.instance.GotoLobby ();
	}

	public void RelayGame()
	{
		// Deducts 30 coins and refreshes the in-game coin label held in
		// GameController.curGameInfo[2].
		GameDataManager.instance.setMyCoin(GameDataManager.instance.getMyCoin() - 30);
		m_cGameController.curGameInfo[2].text = GameDataManager.instance.getMyCoin().ToString();
		GameDataManager.instance.OnClickSoundPlay (3);
		SuccessRelayGame ();
	}

	public void RelayGame_cash()
	{
		m_cInAppManager.Req_InApp_Purchase (SHOP.CashShop_Click_Cointinue, 0, 0, false);
	}

	public void ReplayGame()
	{
		GameDataManager.instance.PerfactUpFlag = false;
		GameController.instance.objPerpectIcon.SetActive (false);
		GameDataManager.instance.OnClickSoundPlay (3);
		GameDataManager.instance.StartGame ((int)GameDataManager.instance.startGameType);
	}

	public void SuccessRelayGame()
	{
		ClosePopup();
		GameDataManager.instance.PerfactUpFlag = false;
		GameController.instance.objPerpectIcon.SetActive (false);
		// Trace from 0: the first two continues raise RelayCnt to 2. The third marks continue as
		// used, which hides the coin button here and in the next SetData that finds a video ad
		// ready.
		if (GameDataManager.instance.RelayCnt >= 2) {
			GameDataManager.instance.setIsUseRelayGame(true);
		} else {
			GameDataManager.instance.RelayCnt ++;
		}
		GameController.instance.effect_PerpectUP.gameObject.SetActive (false);
		relaySetState(!GameDataManager.instance.getIsUseRelayGame());
		// State is saved before the restart so the counters and coins survive it.
		GameDataManager.instance.saveGameInfo ();
		GameController.instance.RestartGame (true);
	}

	/// <summary>
	/// Sets the best score to 150, marks drinks 0 to 13 as owned, clears the free-coin flag, adds
	/// 1000 coins, sets state 15 and unlocks mode 2.
	/// </summary>
	public void RestartBtnClick() {
		GameDataManager.instance.setBestScore (150);
		GameDataManager.instance.setHaveDrinks (0);
		GameDataManager.instance.setHaveDrinks (1);
		GameDataManager.instance.setHaveDrinks (2);
		GameDataManager.instance.setHaveDrinks (3);
		GameDataManager.instance.setHaveDrinks (4);
		GameDataManager.instance.setHaveDrinks (5);
		GameDataManager.instance.setHaveDrinks (6);
		GameDataManager.instance.setHaveDrinks (7);
		GameDataManager.instance.setHaveDrinks (8);
		GameDataManager.instance.setHaveDrinks (9);
		GameDataManager.instance.setHaveDrinks (10);
		GameDataManager.instance.setHaveDrinks (11);
		GameDataManager.instance.setHaveDrinks (12);
		GameDataManager.instance.setHaveDrinks (13);
		GameDataManager.instance.setIsUseGetCoin (false);
		GameDataManager.instance.setMyCoin(GameDataManager.instance.getMyCoin() + 1000);
		GameDataManager.instance.setMyState (15, 1);
		GameDataManager.instance.setUnlockMode (2);
	}

	public void GetCoinBtnClick() {
		GameDataManager.instance.OnClickSoundPlay (3);
		// In the editor the reward is granted without showing an ad.
		if(Application.isEditor == true) {
			SuccessGetCoin ();
			return;
		}
		// Tags the rewarded ad as a coin reward before showing it.
		AdsManager.instance.myAdsType = adsType.getcoin;
		AdsManager.instance.ShowRewardedAd ();
	}
		
	public void SuccessGetCoin()
	{
		Debug.Log ("[Water2Glass]SuccessGetCoin");
		// Setting the flag first lets the refresh below disable the free-coin button.
		GameDataManager.instance.setIsUseGetCoin (true);
		GameDataManager.instance.setMyCoin(GameDataManager.instance.getMyCoin() + 50);
		CoinEffect ();
		freeCoinSetState(!GameDataManager.instance.getIsUseGetCoin());
		ResultInfoLabels [1].text = GameDataManager.instance.getMyCoin ().ToString ();
	}

	private void CoinEffect() {
		GameDataManager.instance.OnClickSoundPlay (4);
		coinEffect.gameObject.SetActive (true);
		Invoke ("CoinEffectoff", 3f);
	}

	private void CoinEffectoff() {
		// Cancels any other pending call, so overlapping effects all end at the first timer to
		// fire.
		CancelInvoke ("CoinEffectoff");
		coinEffect.gameObject.SetActive (false);
	}

	public void Click_CashShop() {
		m_cCashShopManager.Req_Activate_Ctrl ();
		// Hides this popup object while the cash shop is open.
		gameObject.SetActive (false);
	}

	public void SetCurCoin() {
		ResultInfoLabels [1].text = GameDataManager.instance.getMyCoin ().ToString ();
	}
}
