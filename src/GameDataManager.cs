using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Kept across scenes on the lobby's "GameManager" object: the saved progress and settings (each
/// get/set reads or writes PlayerPrefsElite at once), the values of the current run, the sound
/// players and the game's tuning tables.
/// </summary>
public class GameDataManager : MonoBehaviour {

	public static GameDataManager instance = null;

	#region run values
	public bool isFirstLogin = true;
	public int AdsCnt = 1;
	public int RelayCnt = 0;
	public bool PerfactUpFlag = false;
	public Enum.SHOP m_nShopItem = Enum.SHOP.CashShop_None;
	public Enum.GAME_MODE cur_mode = Enum.GAME_MODE.LOBBY;
	public myGameType startGameType = myGameType.pair;
	public int curGlassNum = 0;
	public int curGlassScale = 0;
	public int MeasureModeLinePos = 0;
	public int MeasureModeObjWeight = 0;
	public float MeasureModeLineFill = 0.0f;
	public float waterspeed = 0.08f;
	public float waterfillspeed = 0.02f;
	public string ReturnLobbyTxt = string.Empty;
	public string EndGameTxt = string.Empty;
	public string googleStoreURL = "market://details?id=com.samplestudio.pourgame";

	private int combo = 1;
	private int curStage = 0;
	private bool isUseRelayGame = false;
	private bool isUseGetCoin = false;
	private int[] myStates = new int[3];
	#endregion

	#region sound
	[Header("sound")]
	public AudioSource bgmSource;
	public AudioSource effectSource;
	public AudioSource waterSource;
	public AudioSource measureObjSource;
	// 0 game over, 1 success, 2 fail, 3 click, 4 coin
	public AudioClip[] effectClips;
	#endregion

	#region theme
	[Header("theme")]
	public Texture[] myThemeBgs;
	public Texture[] myThemeBgs_Blind;
	public Color[] myThemeColors = {
		new Color(0.55f, 0.80f, 1.00f), new Color(1.00f, 0.60f, 0.10f), new Color(0.97f, 0.97f, 0.93f), new Color(0.70f, 0.90f, 1.00f),
		new Color(0.55f, 0.05f, 0.20f), new Color(0.30f, 0.15f, 0.05f), new Color(0.45f, 0.75f, 1.00f), new Color(0.90f, 0.80f, 0.20f),
		new Color(0.80f, 0.65f, 0.45f), new Color(0.60f, 0.70f, 0.30f), new Color(0.95f, 0.75f, 0.15f), new Color(0.95f, 0.95f, 0.85f),
		new Color(0.40f, 0.80f, 0.40f), new Color(0.60f, 0.00f, 0.00f) };
	public Color[] arrThemeBackgroundColor_Up = {
		new Color(0.80f, 0.93f, 1.00f), new Color(1.00f, 0.85f, 0.60f), new Color(1.00f, 1.00f, 0.96f), new Color(0.85f, 0.96f, 1.00f),
		new Color(0.85f, 0.55f, 0.65f), new Color(0.75f, 0.60f, 0.45f), new Color(0.75f, 0.90f, 1.00f), new Color(1.00f, 0.95f, 0.65f),
		new Color(0.95f, 0.88f, 0.75f), new Color(0.85f, 0.90f, 0.65f), new Color(1.00f, 0.92f, 0.60f), new Color(1.00f, 1.00f, 0.95f),
		new Color(0.75f, 0.95f, 0.75f), new Color(0.90f, 0.50f, 0.50f) };
	public Color[] arrThemeBackgroundColor_Down = {
		new Color(0.35f, 0.65f, 0.95f), new Color(0.95f, 0.50f, 0.05f), new Color(0.85f, 0.85f, 0.80f), new Color(0.45f, 0.75f, 0.95f),
		new Color(0.40f, 0.00f, 0.12f), new Color(0.20f, 0.10f, 0.03f), new Color(0.25f, 0.55f, 0.90f), new Color(0.75f, 0.60f, 0.05f),
		new Color(0.60f, 0.45f, 0.30f), new Color(0.40f, 0.50f, 0.15f), new Color(0.80f, 0.55f, 0.05f), new Color(0.80f, 0.80f, 0.70f),
		new Color(0.20f, 0.60f, 0.20f), new Color(0.35f, 0.00f, 0.00f) };
	#endregion

	#region tables
	// Checkpoint stages, ascending: a game starts again at the last one reached.
	public List<int> StageMaxList = new List<int> { 10, 20, 30, 40, 50, 60, 70, 80, 90, 105, 120, 140, 160, 180, 200 };

	// Per glass (standard and half mode).
	public List<string> glassImgList = new List<string> {
		"glass_0", "glass_1", "glass_2", "glass_3", "glass_4", "glass_5", "glass_6", "glass_7", "glass_8", "glass_9",
		"glass_10", "glass_11", "glass_12", "glass_13", "glass_14", "glass_15", "glass_16", "glass_17", "glass_18", "glass_19" };
	public List<string> glassFullImgList = new List<string> {
		"glass_0_full", "glass_1_full", "glass_2_full", "glass_3_full", "glass_4_full", "glass_5_full", "glass_6_full", "glass_7_full", "glass_8_full", "glass_9_full",
		"glass_10_full", "glass_11_full", "glass_12_full", "glass_13_full", "glass_14_full", "glass_15_full", "glass_16_full", "glass_17_full", "glass_18_full", "glass_19_full" };
	// Steps that fill the target glass in standard mode; the pour glass holds 150.
	public List<int> wMaxNumList = new List<int> { 100, 80, 120, 140, 130, 90, 110, 145, 75, 95, 125, 100, 85, 135, 115, 105, 70, 140, 120, 90 };
	public List<int> halfModeMaxList = new List<int> { 100, 110, 120, 130, 140, 150, 100, 120, 140, 110, 130, 150, 100, 120, 140, 110, 130, 150, 100, 120 };
	// The half line of each glass, as a fill fraction.
	public List<float> halfModeDecList_1 = new List<float> { 0.5f, 0.5f, 0.45f, 0.55f, 0.5f, 0.4f, 0.6f, 0.5f, 0.45f, 0.55f, 0.5f, 0.4f, 0.6f, 0.5f, 0.45f, 0.55f, 0.5f, 0.4f, 0.6f, 0.5f };
	public List<float> halfModeLineY = new List<float> { -100, -100, -110, -90, -100, -120, -80, -100, -110, -90, -100, -120, -80, -100, -110, -90, -100, -120, -80, -100 };
	public List<int> standardModeOverWaterWidthList = new List<int> { 150, 140, 160, 180, 170, 150, 140, 160, 130, 150, 170, 150, 140, 180, 160, 150, 130, 180, 170, 150 };

	// Per measure glass.
	public List<int> MeasureModeMaxList = new List<int> { 100, 110, 120, 130, 100, 110, 120, 130, 100, 110, 120, 130, 100, 110, 120, 130, 100, 110 };
	public List<string> MeasureModeglassImgList = new List<string> {
		"mglass_0", "mglass_1", "mglass_2", "mglass_3", "mglass_4", "mglass_5", "mglass_6", "mglass_7", "mglass_8",
		"mglass_9", "mglass_10", "mglass_11", "mglass_12", "mglass_13", "mglass_14", "mglass_15", "mglass_16", "mglass_17" };
	public List<string> MeasureModeglassFullImgList = new List<string> {
		"mglass_0_full", "mglass_1_full", "mglass_2_full", "mglass_3_full", "mglass_4_full", "mglass_5_full", "mglass_6_full", "mglass_7_full", "mglass_8_full",
		"mglass_9_full", "mglass_10_full", "mglass_11_full", "mglass_12_full", "mglass_13_full", "mglass_14_full", "mglass_15_full", "mglass_16_full", "mglass_17_full" };
	public List<int> MeasureModeOverWaterWidthList = new List<int> { 150, 160, 170, 180, 150, 160, 170, 180, 150, 160, 170, 180, 150, 160, 170, 180, 150, 160 };

	public List<int> wSizeNumList = new List<int> { 480, 500, 520, 460 };
	// Save line of the target glass, in percent of its fill.
	public List<int> standardModeSaveNumList = new List<int> { 30, 40, 50, 60, 70, 80 };
	public List<float> GlassScaleList = new List<float> { 0.95f, 0.85f, 0.75f };
	public List<float> GlassYPosList = new List<float> { -40, -60, -80 };
	public List<float> halfModeGlassScaleList = new List<float> { 1.0f, 0.85f, 0.75f, 0.9f };
	public List<float> halfModeGlassYPosList = new List<float> { -40, -60, -80, -50 };
	public List<float> MeasureModeGlassScaleList = new List<float> { 0.75f, 0.85f, 1.0f, 0.9f };
	public List<float> MeasureModeGlassYPosList = new List<float> { -80, -60, -40, -50 };
	public List<int> MeasureModeObjScaleList = new List<int> { 60, 80, 100 };
	// Seconds per step of the level that a dropped object raises, by glass scale + 4 * object size.
	public List<float> MeasureModeObjWeightList = new List<float> { 0.1f, 0.11f, 0.12f, 0.13f, 0.07f, 0.075f, 0.08f, 0.085f, 0.05f, 0.055f, 0.06f, 0.065f };
	// Measure lines, in percent of the glass.
	public List<int> MeasureModeSaveNumList = new List<int> { 50, 60, 70, 80 };
	// Standard grading: Great and Perfect within that many steps short of full, then the same two
	// with Perfect-Up. Even slots are for other glasses, odd slots for glasses 3 to 5.
	public List<int> standardModeDecList = new List<int> { 8, 8, 3, 3, 12, 12, 5, 5 };
	// Coins for the 1st to 5th Perfect in a row.
	public List<int> PerfactCoinGetList = new List<int> { 2, 3, 4, 5, 6 };
	#endregion

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
			for (int i = 0; i < myStates.Length; i++) {
				myStates [i] = PlayerPrefsElite.GetInt ("MyState_" + i);
			}
		} else {
			// The lobby was loaded again: the kept manager stays.
			Destroy (gameObject);
		}
	}

	#region saved values
	public int getMyCoin () { return PlayerPrefsElite.GetInt ("Coin"); }
	public void setMyCoin (int coin) { PlayerPrefsElite.SetInt ("Coin", coin); }

	public int GetHintTicket () { return PlayerPrefsElite.GetInt ("HintTicket"); }
	public void SetHintTicket (int count) { PlayerPrefsElite.SetInt ("HintTicket", count); }

	public int GetPerpectTicket () { return PlayerPrefsElite.GetInt ("PerpectTicket"); }
	public void SetPerpectTicket (int count) { PlayerPrefsElite.SetInt ("PerpectTicket", count); }

	public int GetDoubleCoin () { return PlayerPrefsElite.GetInt ("DoubleCoin"); }
	public void SetDoubleCoin (int flag) { PlayerPrefsElite.SetInt ("DoubleCoin", flag); }

	public int GetAdsTicket () { return PlayerPrefsElite.GetInt ("AdsTicket"); }
	public void SetAdsTicket (int flag) { PlayerPrefsElite.SetInt ("AdsTicket", flag); }

	public int Get_Buy_GameSpeed () { return PlayerPrefsElite.GetInt ("BuyGameSpeed"); }
	public void Set_Buy_GameSpeed (int flag) { PlayerPrefsElite.SetInt ("BuyGameSpeed", flag); }

	public Enum.WATER_SPEED GetGameSpeed () { return (Enum.WATER_SPEED)PlayerPrefsElite.GetInt ("GameSpeed", (int)Enum.WATER_SPEED.NORMAL); }
	public void SetGameSpeed (int speed) { PlayerPrefsElite.SetInt ("GameSpeed", speed); }

	public int getUnlockMode () { return PlayerPrefsElite.GetInt ("UnlockMode"); }
	public void setUnlockMode (int mode) {
		// An unlock is never taken back.
		if (mode > getUnlockMode ()) {
			PlayerPrefsElite.SetInt ("UnlockMode", mode);
		}
	}

	public int getSelectDrink () { return PlayerPrefsElite.GetInt ("SelectDrink"); }
	public void setSelectDrink (int idx) { PlayerPrefsElite.SetInt ("SelectDrink", idx); }

	// Drink 0, water, is always owned.
	public bool getHaveDrink (int idx) { return idx == 0 || PlayerPrefsElite.GetInt ("HaveDrink_" + idx) == 1; }
	public void setHaveDrinks (int idx) { PlayerPrefsElite.SetInt ("HaveDrink_" + idx, 1); }

	public int getBestScore () { return PlayerPrefsElite.GetInt ("BestScore"); }
	public void setBestScore (int score) { PlayerPrefsElite.SetInt ("BestScore", score); }

	public bool getNewRecord () { return PlayerPrefsElite.GetInt ("NewRecord") == 1; }
	public void setNewRecord (bool flag) { PlayerPrefsElite.SetInt ("NewRecord", flag ? 1 : 0); }

	public int getMyModeAchiveStage (int mode) { return PlayerPrefsElite.GetInt ("ModeAchiveStage_" + mode); }
	public void setMyModeAchiveStage (int stage) { PlayerPrefsElite.SetInt ("ModeAchiveStage_" + (int)startGameType, stage); }

	public int GetPlayCount () { return PlayerPrefsElite.GetInt ("PlayCount"); }

	public int getGameOverTotalCount () { return PlayerPrefsElite.GetInt ("GameOverTotal"); }

	public void SetTotalGold (int gold) { PlayerPrefsElite.SetInt ("TotalGold", PlayerPrefsElite.GetInt ("TotalGold") + gold); }

	public bool getCouponState () { return PlayerPrefsElite.GetInt ("Coupon") == 1; }
	public void setCouponState (bool used) { PlayerPrefsElite.SetInt ("Coupon", used ? 1 : 0); }

	// Sound effects.
	public bool getMusicEnable () { return PlayerPrefsElite.GetInt ("MusicEnable", 1) == 1; }
	public void setMusicEnable (bool on) { PlayerPrefsElite.SetInt ("MusicEnable", on ? 1 : 0); }

	public bool getBGMEnable () { return PlayerPrefsElite.GetInt ("BGMEnable", 1) == 1; }
	public void setBGMEnable (bool on) { PlayerPrefsElite.SetInt ("BGMEnable", on ? 1 : 0); }

	public SystemLanguage GetLanguage () { return (SystemLanguage)PlayerPrefsElite.GetInt ("Language", (int)Application.systemLanguage); }
	public void SetLanguage (SystemLanguage language) { PlayerPrefsElite.SetInt ("Language", (int)language); }

	public bool getAchieveSuccess (int achieve) { return PlayerPrefsElite.GetInt ("Achieve_" + achieve) == 1; }
	public void setAchieveSuccess (int achieve) { PlayerPrefsElite.SetInt ("Achieve_" + achieve, 1); }
	#endregion

	#region this game
	public bool getIsUseRelayGame () { return isUseRelayGame; }
	public void setIsUseRelayGame (bool used) { isUseRelayGame = used; }

	public bool getIsUseGetCoin () { return isUseGetCoin; }
	public void setIsUseGetCoin (bool used) { isUseGetCoin = used; }

	public int getCombo () { return combo; }
	public void setCombo (myComboType type) {
		// A Perfect extends the combo; any other grade starts it again.
		combo = (type == myComboType.perpect) ? combo + 1 : 1;
	}

	public int getCurStage () { return curStage; }

	/// <summary>
	/// Keeps the stage as the current one and raises the current mode's state to the number of
	/// checkpoints reached; the state is never lowered.
	/// </summary>
	public void checkMyState (int stage) {
		curStage = stage;
		int reached = 0;
		while (reached < StageMaxList.Count && StageMaxList [reached] <= stage) {
			reached++;
		}
		int mode = (int)startGameType;
		if (reached > myStates [mode]) {
			myStates [mode] = reached;
		}
	}

	public int getMyState (int mode) { return myStates [mode]; }
	public void setMyState (int state, int mode) { myStates [mode] = state; }

	// The current mode's next checkpoint stage, or -1 when all are passed.
	public int getMyCurState () {
		int state = myStates [(int)startGameType];
		return state < StageMaxList.Count ? StageMaxList [state] : -1;
	}

	public void saveGameInfo () {
		for (int i = 0; i < myStates.Length; i++) {
			PlayerPrefsElite.SetInt ("MyState_" + i, myStates [i]);
		}
	}

	public void StartGame (int mode) {
		startGameType = (myGameType)mode;
		cur_mode = Enum.GAME_MODE.INGAME;
		// The game starts at stage 1, or at the stage of the last checkpoint reached.
		curStage = myStates [mode] > 0 ? StageMaxList [myStates [mode] - 1] : 1;
		PlayerPrefsElite.SetInt ("PlayCount", GetPlayCount () + 1);
		PlayerPrefsElite.SetInt ("FirstGame", 1);
		setNewRecord (false);
		combo = 1;
		RelayCnt = 0;
		isUseRelayGame = false;
		isUseGetCoin = false;
		SceneManager.LoadScene (1);
	}

	public void GotoLobby () {
		PlayerPrefsElite.SetInt ("GameOverTotal", getGameOverTotalCount () + 1);
		PerfactUpFlag = false;
		SceneManager.LoadScene (0);
	}
	#endregion

	public int getRandomIdx (int count) {
		return Random.Range (0, count);
	}

	public Texture getMySelectTheme () {
		return myThemeBgs [getSelectDrink ()];
	}

	public void ShareToGame () {
		Application.OpenURL (googleStoreURL);
	}

	#region sound
	public void OnClickSoundPlay (int idx) {
		if (!getMusicEnable ())
			return;
		effectSource.clip = effectClips [idx];
		effectSource.Play ();
	}

	public void WaterSoundPlay (bool isPlay) {
		LoopSoundPlay (waterSource, isPlay);
	}

	public void MeasureObjSoundPlay (bool isPlay) {
		LoopSoundPlay (measureObjSource, isPlay);
	}

	private void LoopSoundPlay (AudioSource source, bool isPlay) {
		if (isPlay && getMusicEnable ()) {
			source.Play ();
		} else {
			source.Stop ();
		}
	}

	public void OnClickBGMPlay (bool isStop) {
		if (isStop || !getBGMEnable ()) {
			bgmSource.Stop ();
		} else if (!bgmSource.isPlaying) {
			bgmSource.Play ();
		}
	}

	public void BGMSoundPause () {
		bgmSource.Pause ();
	}
	#endregion
}
