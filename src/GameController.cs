/*
 * Runs one round of a pour-to-the-line drink game. At start it applies the chosen theme and pour
 * speed, places the glass, fills the stage, state, coin and combo labels, and in pair mode brings
 * up a target glass 0.1 s later. Holding the glass starts an Invoke loop that fills it step by
 * step. Releasing grades the pour for the current mode, updating combo and result text through the
 * shared GameDataManager singleton. NextstageGoORLobbyGo then schedules either NextGame, which
 * pays coins and restarts the round, or ResultCall, which saves and opens the result popup. Timers
 * are called by method-name strings, so renaming those methods silently breaks the flow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System;

public class GameController : MonoBehaviour {

	[SerializeField]
	private UISprite[] pWaterArr;
	[SerializeField]
	private UISprite[] drinkImgs;
	[SerializeField]
	private UISprite fillImg;
	[SerializeField]
	private GlassControl gcDefault;
	[SerializeField]
	private GameObject desTxt;
	[SerializeField]
	private GameObject resultSet;
	[SerializeField]
	private TweenPosition waterImgDrop;
	[SerializeField]
	private UILabel resultTxt;
	[SerializeField]
	private GlassControl gcTarget;
	[SerializeField]
	private GameObject waterSet;
	[SerializeField]
	public Vector3[] MyGlassPosArr;
	[SerializeField]
	public Vector3[] MyWaterPosArr;
	
	public UISprite curSelectDrink;
	[SerializeField]
	public UILabel[] curGameInfo;
	public UILabel curGameInfoSlash;

	[SerializeField]
	private UITexture curThemeBg;

	[SerializeField]
	private UISprite[] myWaterImgs;
	/// <summary>
	/// Set by the first Awake only. A later instance leaves this reference unchanged and is not
	/// destroyed.
	/// </summary>
	public static GameController instance = null;

	/// <summary>
	/// Starts at 1. It is replaced by a StageMaxList entry when a saved state exists, and it grows
	/// by the current combo each time NextGame runs.
	/// </summary>
	public int curStageCount = 1;
	/// <summary>
	/// Counts consecutive Perfect results and indexes PerfactCoinGetList. It is clamped to 4 before
	/// use, so the highest index read is 4.
	/// </summary>
	public int perfactCount;
	public bool perfactFlag = false;

    public UIButton btn_PerpectUP;
    public GameObject effect_PerpectUP;
    public UILabel lb_PerpectUP;
    public UIButton btn_Hint;
    public UISprite sp_Hint;
    public UILabel lb_Hint;
    public Language_Loader m_cLanguage_Loader;

    public GameObject objPerpectIcon;

    public ResultPupManager m_cResultPupManager;
    public CashShopManager m_cCashShopManager;
    public InAppManager m_cInAppManager;

    /// <summary>
    /// True while a round accepts a pour. It is cleared once a release with water in the glass is
    /// graded and set again by RestartGame.
    /// </summary>
    public  bool isGameStart = true;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
    /// <summary>
    /// Holds the spawned boost-effect clone until DeactivePerpectUPEffect destroys it 2.5 s later.
    /// </summary>
    GameObject objPerpectUPEffect;
	/// <summary>
	/// Disabling every drink image before picking curSelectDrink leaves only the selected drink
	/// able to appear during a pour. The same index selects the theme colour.
	/// </summary>
	void SetTheme()
	{
		
		int tempIdx = GameDataManager.instance.getSelectDrink();

		curThemeBg.mainTexture = GameDataManager.instance.getMySelectTheme ();
		resetDrinkImgs ();
		curSelectDrink = drinkImgs [tempIdx];
    
		setThemeColor (tempIdx);
	}

    void SetWaterSpeed()
    {
        // The three speeds share the same waterspeed and differ only in waterfillspeed. A value
        // matching no case leaves both fields as they were.
        switch (GameDataManager.instance.GetGameSpeed())
        {
            case Enum.WATER_SPEED.SLOW:
                {
                    GameDataManager.instance.waterspeed = 0.08f;
                    GameDataManager.instance.waterfillspeed = 0.034f;
                }
                break;

            case Enum.WATER_SPEED.NORMAL:
                {
                    GameDataManager.instance.waterspeed = 0.08f;
                    GameDataManager.instance.waterfillspeed = 0.020f;
                }
                break;

            case Enum.WATER_SPEED.FAST:
                {
                    GameDataManager.instance.waterspeed = 0.08f;
                    GameDataManager.instance.waterfillspeed = 0.016f;
                }
                break;
        }

    }

	void resetDrinkImgs()
	{
		for (int i = 0; i < drinkImgs.Length; i++)
		{
			drinkImgs[i].enabled = false;
		}
	}

	void setThemeColor(int dIdx)
	{
		
		// dIdx must be a valid index into myThemeColors, because every water image reads the same
		// entry.
		for (int i = 0; i < myWaterImgs.Length; i++)
		{
			myWaterImgs[i].color = GameDataManager.instance.myThemeColors[dIdx];
		}
	}

	// Use this for initialization
	void Start () {

        // SetTheme must run before any pour, because StartPourWater and pWaterImgEnable
        // dereference curSelectDrink, which is set there.
        SetTheme();
        SetWaterSpeed();

        if (GameDataManager.instance.startGameType == myGameType.pair)
		{
			
			gcDefault.transform.localPosition = MyGlassPosArr[0];
			waterSet.transform.localPosition = MyWaterPosArr[0];
		}
		else
		{
			gcDefault.transform.localPosition = MyGlassPosArr[1];
			waterSet.transform.localPosition = MyWaterPosArr[1];
		}

        // Labels are zeroed first, so a slot that setGameInfoData leaves untouched still shows "0"
        // rather than editor text.
        GameInfoReset();
        setGameInfoData();

		// The player's own glass is set up with false and the target glass with true. The target
		// is activated only after the 0.1 s delay below, once the own glass is active.
		gcDefault.SetData(false);
		gcDefault.gameObject.SetActive(true); //자신

		if(GameDataManager.instance.startGameType == myGameType.pair)
		{
			Invoke("CreateTargetGc", 0.1f);
		}

        m_cLanguage_Loader.Initialize();

        // The boost icon reflects a PerfactUpFlag that may already be set when the scene loads.
        objPerpectIcon.SetActive(GameDataManager.instance.PerfactUpFlag);

        lb_PerpectUP.text = LanguageData.Req_Get_Language_GUI("ID_PERPECT_UP") + " X " + GameDataManager.instance.GetPerpectTicket().ToString();
        lb_Hint.text = LanguageData.Req_Get_Language_GUI("ID_HINT") + " X " + GameDataManager.instance.GetHintTicket().ToString();

        m_cCashShopManager.Initialize();
        m_cInAppManager.Initialize();
    }

    public void ReturnLobby()
    {
        // Opens the shared popup as a pause popup with the return-to-lobby text. The Escape
        // handling in FixedUpdate reaches here as well.
        CommonPupManager.instance.CallPopup();
        CommonPupManager.instance.setPopupData(GameDataManager.instance.ReturnLobbyTxt, (int)myUseType.pausePup);
    }

    bool isBackKeyHeld = false;

    void FixedUpdate()
    {
        // GetKey repeats every physics step while Escape is held, so the popup is called only on
        // the step where the key goes down.
        bool isBackKeyDown = Input.GetKey(KeyCode.Escape) && !isBackKeyHeld;
        isBackKeyHeld = Input.GetKey(KeyCode.Escape);
        if (isBackKeyDown)
        {
            ReturnLobby();
        } //빽키 처리
    }



    void GameInfoReset()
    {
        for (int i = 0; i < curGameInfo.Length; i++)
        {
            curGameInfo[i].text = "0";
        }
    }


    void setGameInfoData()
    {
        // getMyState returns a 1-based slot, and 0 keeps the default stage of 1. For example, a
        // state of 3 loads StageMaxList[2] as the starting stage.
        int curModeIdx = GameDataManager.instance.getMyState((int)GameDataManager.instance.startGameType);

        if (curModeIdx > 0)
        {
            curModeIdx = curModeIdx - 1;
            curStageCount = GameDataManager.instance.StageMaxList[curModeIdx];
        }

        

        curGameInfo[0].text = string.Empty + curStageCount;

        // A state of -1 blanks the second label and its slash, so only the stage number remains on
        // screen.
        if (GameDataManager.instance.getMyCurState() == -1) {
            curGameInfo[1].text = string.Empty;
            curGameInfoSlash.text = string.Empty; 
        }
        else
        {
            curGameInfo[1].text = string.Empty + GameDataManager.instance.getMyCurState();
        }
        curGameInfo[2].text = string.Empty + GameDataManager.instance.getMyCoin();
        curGameInfo[3].text = "X" + GameDataManager.instance.getCombo();
        
    }

    public void refreshCombo()
    {
        // Redraws only the combo label, so the other slots keep their current text.
        curGameInfo[3].text = "X" + GameDataManager.instance.getCombo();
    }


    /// <summary>
    /// Without isGlass, the height comes from wSizeNumList[3]. With isGlass, the wSizeNumList[sIdx]
    /// value is overwritten whenever curGlassScale is 0 to 3. For example, scale 2 gives 550
    /// whatever sIdx is, and any other scale keeps the list value.
    /// </summary>
    public void WaterImgHeight(int sIdx, bool isGlass = false)
    {
        int wImgNum = 0;

        if (isGlass)
        {
            wImgNum = GameDataManager.instance.wSizeNumList[sIdx];
        }
        else
        {
            wImgNum = GameDataManager.instance.wSizeNumList[3];
        }

        pWaterArr[0].height = wImgNum;
        pWaterArr[2].height = wImgNum;

        if (isGlass)
        {
            if (GameDataManager.instance.curGlassScale == 0)
            {
                pWaterArr[0].height = 526;
                pWaterArr[2].height = 526;
            }
            else if (GameDataManager.instance.curGlassScale == 1)
            {
                pWaterArr[0].height = 535;
                pWaterArr[2].height = 535;
            }
            else if (GameDataManager.instance.curGlassScale == 2)
            {
                pWaterArr[0].height = 550;
                pWaterArr[2].height = 550;
            }
            else if (GameDataManager.instance.curGlassScale == 3)
            {
                pWaterArr[0].height = 470;
                pWaterArr[2].height = 470;
            }
        }
    }

    /// <summary>
    /// With isWater true the water set moves to MyWaterPosArr[2], otherwise to [1], the non-pair
    /// start position.
    /// </summary>
    public void WaterSetPosChange(bool isWater = false)
    {
        if (isWater) {
            waterSet.transform.localPosition = MyWaterPosArr[2];
        }
        else {
            waterSet.transform.localPosition = MyWaterPosArr[1];
        }
    }




	public void StartPourWater() //잔 누르고 있을시
	{
        // Clears any hint overlay as soon as the player starts pouring.
        sp_Hint.fillAmount = 0f;
        
		// The pour sound starts on every press, but the stream and fill loop start only when the
		// glass is empty (curNum ≤ 0). A second press after water is in does not refill.
		GameDataManager.instance.WaterSoundPlay (true);

		if (gcDefault.curNum <= 0)
		{
			curSelectDrink.enabled = true;
			pWaterArr[0].enabled = true;
			
			desTxt.SetActive(false);

			Invoke("WaterAnimaPlay", 0.1f);
		}
	}

	void PourWaterImgFill()
	{
		// Cancelling first keeps exactly one pending fill call, so repeated starts cannot stack
		// loops. The loop runs until StopPourWater cancels it.
		CancelInvoke("PourWaterImgFill");
		gcDefault.playFillWater(0, false);
		Invoke("PourWaterImgFill", gcDefault.waterFillSpeed);
	}

	void PourWaterImgFillMeasureMode()
	{

        // Once the fill image is full, the stop is queued with zero delay. This tick still fills
        // and reschedules, and StopPourWaterMeasureMode then cancels that pending call.
        if (gcDefault.glassImgs[1].fillAmount >= 1)
        {
            Invoke("StopPourWaterMeasureMode", 0f);
        }

        CancelInvoke("PourWaterImgFillMeasureMode");
		gcDefault.playFillWaterMeasureMode(0, false);
		// The interval between fill steps comes from MeasureModeObjWeightList, picked by glass
		// scale and object weight.
		Invoke("PourWaterImgFillMeasureMode", GameDataManager.instance.MeasureModeObjWeightList[MeasureModeWeightTotal(GameDataManager.instance.curGlassScale, GameDataManager.instance.MeasureModeObjWeight)]);
	}

	/// <summary>
	/// Maps glassScale 0–3 and objScale 0–2 to glassScale + 4 × objScale. For example, glass 2 with
	/// object 1 gives 6. Any pair outside those ranges returns 0, the same as (0, 0).
	/// </summary>
	public int MeasureModeWeightTotal(int glassScale, int objScale)
	{
		int retValue = 0;
		if (glassScale == 0 && objScale == 0)
		{
			retValue = 0;
		} else if (glassScale == 1 && objScale == 0)
		{
			retValue = 1;
		}
		else if (glassScale == 2 && objScale == 0)
		{
			retValue = 2;
		}
		else if (glassScale == 3 && objScale == 0)
		{
			retValue = 3;
		}
		else if (glassScale == 0 && objScale == 1)
		{
			retValue = 4;
		}
		else if (glassScale == 1 && objScale == 1)
		{
			retValue = 5;
		}
		else if (glassScale == 2 && objScale == 1)
		{
			retValue = 6;
		}
		else if (glassScale == 3 && objScale == 1)
		{
			retValue = 7;
		}
		else if (glassScale == 0 && objScale == 2)
		{
			retValue = 8;
		}
		else if (glassScale == 1 && objScale == 2)
		{
			retValue = 9;
		}
		else if (glassScale == 2 && objScale == 2)
		{
			retValue = 10;
		}
		else if (glassScale == 3 && objScale == 2)
		{
			retValue = 11;
		}

		return retValue;
	}

	public void WaterAnimaPlay()
	{
		// Runs 0.1 s after the pour starts. It swaps the start sprite for the stream sprite and
		// begins the fill loop.
		CancelInvoke("WaterAnimaPlay");
		pWaterArr[0].enabled = false;
		pWaterArr[2].enabled = true;
		Invoke("PourWaterImgFill", gcDefault.waterFillSpeed); 

	}
	
	public void DisAbleWaterDrop()
	{
		pWaterImgEnable(false);
	}

	void CreateTargetGc()
	{
		// Cancelling the pending name-based call prevents a second activation when RestartGame
		// queues it again.
		CancelInvoke("CreateTargetGc");

		gcTarget.gameObject.SetActive(true);
		gcTarget.SetData(true);
		
	}

	public void StopPourWater() //잔 뗐을 때
	{
		// The fill loop and sound stop first, so the glass level is fixed before any grading reads
		// it.
		CancelInvoke("PourWaterImgFill");
		GameDataManager.instance.WaterSoundPlay (false);

		// When nothing was poured, the round continues. The instruction text returns, the pour
		// sprites hide and curNum is clamped to 0.
		if (gcDefault.curNum <= 0)
		{
			desTxt.SetActive(true);
			CancelInvoke("PourWaterImgFill");
			CancelInvoke("WaterAnimaPlay");
			gcDefault.curNum = 0;

			pWaterImgEnable (false);
		}
		else
		{
            // A release with water ends input for the round and shows the drop image before the
            // mode-specific result.
            isGameStart = false;

			pWaterArr[0].enabled = false;
			pWaterArr[1].enabled = true;
			pWaterArr[2].enabled = false;

			waterImgDrop.PlayForward();
			// Half mode is graded immediately. Pair mode empties the player's glass and pours the
			// same amount into the target. Measure mode releases the object with physics and then
			// schedules the rest. Any other mode value only plays the drop.
			switch (GameDataManager.instance.startGameType)
			{
				case myGameType.half:
					GameOverHalfCheck(gcDefault.curNum, gcDefault.myFullNum);
					break;
				case myGameType.pair:
					gcDefault.WaterImgEmpty();
					gcTarget.playFillWater(gcDefault.curNum, true);
					break;
				case myGameType.measure:
					gcDefault.MeasureModeObjBack.SetActive(false);
					// Turning off isKinematic hands the object's Rigidbody2D to the physics
					// engine, so it falls into the glass. Water starts rising 0.3 s later, the
					// sound plays at 0.2 s, and the stop comes at 1 s unless the glass fills
					// first.
					gcDefault.MeasureModeObj.GetComponent<Rigidbody2D>().isKinematic = false;
					Invoke("PourWaterImgFillMeasureMode", 0.3f);
					Invoke("play_measureobj_sound", 0.2f);
					Invoke("StopPourWaterMeasureMode", 1f);
					break;

				

			}
		}
	}

	public void play_measureobj_sound()
	{
		GameDataManager.instance.MeasureObjSoundPlay(true);
	}

	public void StopPourWaterMeasureMode()
	{
		// Cancelling its own pending call first means the 1 s timer and the full-glass trigger
		// produce a single grading.
		CancelInvoke("StopPourWaterMeasureMode");
		CancelInvoke("PourWaterImgFillMeasureMode");
		GameDataManager.instance.WaterSoundPlay (false);

		if (gcDefault.curNum <= 0)
		{
			desTxt.SetActive(true);
			CancelInvoke("PourWaterImgFillMeasureMode");
			CancelInvoke("WaterAnimaPlay");
			gcDefault.curNum = 0;

			pWaterImgEnable (false);
		}
		else
		{
            isGameStart = false;

			pWaterArr[0].enabled = false;
			pWaterArr[1].enabled = true;
			pWaterArr[2].enabled = false;

			waterImgDrop.PlayForward();
		}

		// Grading runs in both branches, including when the glass is empty.
		GameOverMeasureCheck(gcDefault.curNum, gcDefault.myFullNum);
	}

	void pWaterImgEnable(bool isFlag = false)
	{
		// Turns the selected drink and every pour sprite on or off together. A false flag hides
		// the whole stream.
		curSelectDrink.enabled = isFlag;
		for (int i = 0; i < pWaterArr.Length; i++)
		{
			pWaterArr[i].enabled = isFlag;
		}
	}

    /// <summary>
    /// 일반, 페어 모드 에서 결과 체크
    /// </summary>
    /// <param name="mNum">나의 숫자</param>
    /// <param name="fNum">제작자의 숫자</param>
    /// <param name="sNum">이전 스테이지의 숫자</param>
    /// <param name="isflag">퍼펙트 올리기 사용 여부</param>
    public void GameOverCheck(
		int mNum, 
		int fNum,
		int sNum, 
		bool isflag)
	{
        // sum is how far the player's amount falls short of the maker's. A negative sum means
        // overfill, and down to -2 is accepted. The loop body always ends with break, so it runs
        // once.
        int sum = fNum - mNum;

		while (true)
		{
			
			
			string resultString = "Miss";
			
			// The threshold list holds pairs, and isflag picks the odd entry of each pair.
			// PerfactUpFlag separately decides whether the per* or ok* thresholds apply.
			int okG = isflag ? GameDataManager.instance.standardModeDecList [1] : GameDataManager.instance.standardModeDecList [0];
			int okE = isflag ? GameDataManager.instance.standardModeDecList [3] : GameDataManager.instance.standardModeDecList [2];
			int perG = isflag ? GameDataManager.instance.standardModeDecList [5] : GameDataManager.instance.standardModeDecList [4];
			int perE = isflag ? GameDataManager.instance.standardModeDecList [7] : GameDataManager.instance.standardModeDecList [6];

			// The amount must lie strictly above the previous stage's amount and at most 2 over
			// the target. mNum equal to sNum passes this test but fails the inner one, giving a
			// Miss. For example, with fNum 50, sNum 30 and mNum 49, sum is 1: the result is Good,
			// rising to Great if the Great threshold is at least 1.
			if (mNum >= sNum && mNum <= fNum + 2)
			{
				if (GameDataManager.instance.PerfactUpFlag)
				{
					if (sNum < mNum && mNum <= fNum + 2)
					{

						resultString = "Good";

						if (-2 <= sum && sum <= perG)
						{
							resultString = "Great";

							if (-2 <= sum && sum <= perE)
							{

								myWaterImgs[9].gameObject.GetComponent<UISprite>().enabled = true;
								// The overflow sprite's width comes from a per-glass list. Glass
								// number 18 sets its x position to 83, and every other glass sets
								// it to 0.
								myWaterImgs[9].width = GameDataManager.instance.standardModeOverWaterWidthList[GameDataManager.instance.curGlassNum];

								if (GameDataManager.instance.curGlassNum == 18)
								{
									myWaterImgs[9].transform.localPosition
										= new Vector3(83, myWaterImgs[9].transform.localPosition.y, myWaterImgs[9].transform.localPosition.z);
								}
								else
								{
									myWaterImgs[9].transform.localPosition
										= new Vector3(0, myWaterImgs[9].transform.localPosition.y, myWaterImgs[9].transform.localPosition.z);
								}

								myWaterImgs[4].gameObject.GetComponent<UISprite>().fillAmount = 1; //어차피 꽉차야함

								resultString = "Perfect";
							}
						}
					}
				}
				else
				{
					if (sNum < mNum && mNum <= fNum + 2)
					{
						resultString = "Good";

						if (-2 <= sum && sum <= okG)
						{
							resultString = "Great";

							if (-2 <= sum && sum <= okE)
							{

								myWaterImgs[9].gameObject.GetComponent<UISprite>().enabled = true;
								myWaterImgs[9].width = GameDataManager.instance.standardModeOverWaterWidthList[GameDataManager.instance.curGlassNum];
								myWaterImgs[9].transform.localPosition
									= new Vector3(GameDataManager.instance.curGlassNum == 18 ? 83 : 0, myWaterImgs[9].transform.localPosition.y, myWaterImgs[9].transform.localPosition.z);
								myWaterImgs[4].gameObject.GetComponent<UISprite>().fillAmount = 1; //어차피 꽉차야함

								resultString = "Perfect";
							}
						}
					}
				}
			}
			
			// The result panel stays hidden here. ResultTxtEanble shows it later on a timer.
			resultSet.SetActive(false);
			
			if (resultString == "Good")
			{
				GameDataManager.instance.setCombo(myComboType.good);
			}
			else if (resultString == "Great")
			{
				
				GameDataManager.instance.setCombo(myComboType.greate);
			}
			else if (resultString == "Perfect")
			{
				GameDataManager.instance.setCombo(myComboType.perpect);
			}
			else
			{
				GameDataManager.instance.setCombo(myComboType.miss);
			}

            // The combo is read after setCombo, so the text shows the updated count, for example
            // "Great X3".
            if (resultString == "Miss")
			{
				resultTxt.text = resultString;
			}
			else
			{
				resultTxt.text = resultString + " X" + GameDataManager.instance.getCombo();
			}

			// Pair-mode results are played through the target glass rather than the player's own
			// glass.
			gcTarget.PairModeEffect(resultString);
			
			break;
		}
	}

    public void GameOverMeasureCheck(int mNum, int fNum)
    {

        // Compares the player's glass fill fraction with a line stored as a percentage, where 60
        // becomes 0.60.
        float glassFillAmount = gcDefault.glassImgs[1].fillAmount;

        string resultString = "Miss";

        bool isFlag = GameDataManager.instance.PerfactUpFlag;

        float tempMeasureLineNum = GameDataManager.instance.MeasureModeSaveNumList[GameDataManager.instance.MeasureModeLinePos] / 100.0f;

        // Despite the names, the widest window gives Good, perfectRadius gives Great and the
        // narrowest gives Perfect. The boost widens each by 0.01.
        float okRadius = isFlag ? 0.05f : 0.04f;
        float perfectRadius = isFlag ? 0.04f : 0.03f;
        float greatRadius = isFlag ? 0.02f : 0.01f;

        if (glassFillAmount > tempMeasureLineNum - (okRadius) && glassFillAmount <= tempMeasureLineNum + (okRadius))
        {
            resultString = "Good";
            if (glassFillAmount > tempMeasureLineNum - (perfectRadius) && glassFillAmount <= tempMeasureLineNum + (perfectRadius))
            {
                resultString = "Great";
                if (glassFillAmount > tempMeasureLineNum - (greatRadius) && glassFillAmount <= tempMeasureLineNum + (greatRadius))
                {
                    resultString = "Perfect";
                }
            }
        }

        resultSet.SetActive(false);
        resultTxt.text = resultString;

        if (resultString == "Good")
        {
            GameDataManager.instance.setCombo(myComboType.good);
        }
        else if (resultString == "Great")
        {
            GameDataManager.instance.setCombo(myComboType.greate);
        }
        else if (resultString == "Perfect")
        {
            GameDataManager.instance.setCombo(myComboType.perpect);
        }
        else
        {
            GameDataManager.instance.setCombo(myComboType.miss);
        }

        if (resultString == "Miss")
        {
            resultTxt.text = resultString;
        }
        else
        {
            resultTxt.text = resultString + " X" + GameDataManager.instance.getCombo();
        }

        // Measure results are played on the player's own glass.
        gcDefault.MeasureModeEffect(resultString);
    }

    /// <summary>
    /// 반 모드 에서 결과 체크
    /// </summary>
    /// <param name="mNum">나의 숫자</param>
    /// <param name="fNum">제작자의 숫자</param>
    public void GameOverHalfCheck(int mNum, int fNum)
    {

        float glassFillAmount = gcDefault.glassImgs[1].fillAmount;

        string resultString = "Miss";

        bool isFlag = GameDataManager.instance.PerfactUpFlag;

        // The target is a fill fraction taken directly from halfModeDecList_1 by glass number,
        // with no percentage conversion.
        float tempMeasureLineNum = GameDataManager.instance.halfModeDecList_1[GameDataManager.instance.curGlassNum];
        
        // Windows are 0.01 tighter than in measure mode. Without the boost, Good needs ±0.03,
        // Great ±0.02 and Perfect ±0.01.
        float okRadius = isFlag ? 0.04f : 0.03f;
        float perfectRadius = isFlag ? 0.03f : 0.02f;
        float greatRadius = isFlag ? 0.02f : 0.01f;

        if (glassFillAmount > tempMeasureLineNum - (okRadius) && glassFillAmount <= tempMeasureLineNum + (okRadius))
        {
            resultString = "Good";
            if (glassFillAmount > tempMeasureLineNum - (perfectRadius) && glassFillAmount <= tempMeasureLineNum + (perfectRadius))
            {
                resultString = "Great";
                if (glassFillAmount > tempMeasureLineNum - (greatRadius) && glassFillAmount <= tempMeasureLineNum + (greatRadius))
                {
                    resultString = "Perfect";
                }
            }
        }

        resultSet.SetActive(false);
        resultTxt.text = resultString;

        gcDefault.EnableLineTp(true);

        if(resultString == "Good")
        {
            GameDataManager.instance.setCombo(myComboType.good);
        }
        else if (resultString == "Great")
        {
            GameDataManager.instance.setCombo(myComboType.greate);
        }
        else if(resultString == "Perfect")
        { 
            GameDataManager.instance.setCombo(myComboType.perpect);
        }
        else
        {
            GameDataManager.instance.setCombo(myComboType.miss);
        }

        if (resultString == "Miss")
        {
            resultTxt.text = resultString ;
        }
        else
        {
            resultTxt.text = resultString + " X" + GameDataManager.instance.getCombo();
        }

        gcDefault.HalfModeEffect(resultString);
    }

	void ResultTxtEanble()
	{
		// Shows the result panel that the grading methods hid, after the delay set in
		// NextstageGoORLobbyGo.
		CancelInvoke("ResultTxtEanble");

		resultSet.SetActive(true);
	}

	void NextGame()
	{
        // The stage advances by the combo before payout, and the new value is passed to
        // checkMyState below.
        curStageCount = curStageCount + GameDataManager.instance.getCombo();
        CancelInvoke("NextGame");

		// The payout depends on the result text's prefix. Great pays 1 coin, or 2 with double
		// coin, and resets the Perfect streak. Good and Miss pay nothing and reset the streak.
		if(resultTxt.text.StartsWith("Great")) {

				perfactFlag = false;
				perfactCount = 0;


				if(GameDataManager.instance.GetDoubleCoin() == 1)
				{
					GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + 2 );
					GameDataManager.instance.SetTotalGold(2);

				}
				else
				{
					GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + 1 );
					GameDataManager.instance.SetTotalGold(1);
				}
				
				GameDataManager.instance.OnClickSoundPlay (1);
				
			
		}
		else if(resultTxt.text.StartsWith("Perfect"))
		{

			// Perfect pays PerfactCoinGetList[perfactCount], doubled with double coin, then
			// advances the streak. For example, a third Perfect in a row reads index 2 and leaves
			// the count at 3. From the fifth Perfect onward, index 4 is reused.
			if(perfactCount > 4)
			{
				perfactCount = 4;
			}
			
			perfactFlag = true;

			
			if(GameDataManager.instance.GetDoubleCoin() == 1)
			{
				GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + (GameDataManager.instance.PerfactCoinGetList[perfactCount] * 2));
				GameDataManager.instance.SetTotalGold((GameDataManager.instance.PerfactCoinGetList[perfactCount] * 2));
			}
			else
			{
				GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + GameDataManager.instance.PerfactCoinGetList[perfactCount]);
				GameDataManager.instance.SetTotalGold(GameDataManager.instance.PerfactCoinGetList[perfactCount]);
			}			

			if(perfactCount < 5 && perfactFlag == true)
			{
				perfactCount++;
			}

			GameDataManager.instance.OnClickSoundPlay (1);

		}
		else
		{
			perfactFlag = false;
			perfactCount = 0;
			
			GameDataManager.instance.OnClickSoundPlay (2);

		}
		
		GameDataManager.instance.checkMyState(curStageCount);

		// After a non-Miss in pair mode, both glasses are hidden and the restart follows 0.1 s
		// later. All other cases restart immediately.
		if(resultTxt.text != "Miss")
		{
			if(GameDataManager.instance.startGameType == myGameType.pair)
			{
				gcDefault.gameObject.SetActive(false);
				gcTarget.gameObject.SetActive(false);

				Invoke("callReStart", 0.1f);
				

			}
			else
			{
				RestartGame();	
			}		
		}
		else
		{
			RestartGame();
		}
	}
	
	void callReStart()
	{
		CancelInvoke("callReStart");
		RestartGame();
	}

	/// <summary>
	/// isrelay true, a replay, shows getCurStage and resets the Perfect streak. Otherwise the
	/// locally advanced curStageCount is shown. Label [0] is written again at the end with that
	/// choice.
	/// </summary>
	public void RestartGame(bool isrelay = false) 
	{

        curGameInfo[0].text = string.Empty + curStageCount;



        string curStageNum;

		// Rewinds the drop tween so the next release can play it forward again.
		waterImgDrop.ResetToBeginning();

		//다시하기
		if(isrelay)
		{
			perfactCount = 0;
			curStageNum = string.Empty + GameDataManager.instance.getCurStage();
		}
		else
		{
			curStageNum = string.Empty + curStageCount;
		}

        if(GameDataManager.instance.getMyCurState() == -1)
        {
            curGameInfo[1].text = string.Empty;
             curGameInfoSlash.text = string.Empty;
        }
        else
        {
            curGameInfo[1].text = string.Empty + GameDataManager.instance.getMyCurState();
        }

        curGameInfo[2].text = GameDataManager.instance.getMyCoin().ToString();
        curGameInfo[0].text = curStageNum;
        resultSet.SetActive(false);
        resultTxt.text = string.Empty;
        // In pair mode the target is hidden and reset now, and it reappears 0.1 s later through
        // CreateTargetGc, after the player's glass is set up below.
        if (GameDataManager.instance.startGameType == myGameType.pair)
        {
            gcTarget.gameObject.SetActive(false);
            gcTarget.resetData();
            Invoke("CreateTargetGc", 0.1f);

        }

        // The glass state is reset before SetData, and isGameStart is set before it, so the fresh
        // round accepts input.
        gcDefault.resetData();
		
		isGameStart = true;

        gcDefault.SetData(false);
        gcDefault.gameObject.SetActive(true); //자신

        

    }
	
	void ResultCall()
	{
		CancelInvoke("ResultCall");
		GameDataManager.instance.OnClickSoundPlay (0);

		// Progress is saved before the popup is given the final stage and coin count.
		GameDataManager.instance.saveGameInfo();

		ResultPupManager.instance.SetData(curStageCount, GameDataManager.instance.getMyCoin());

	}

	public void NextstageGoORLobbyGo(bool isSuccess)
	{
		// In pair mode the result shows at 0.2 s and the next round at 0.5 s. Other modes use 0.5
		// s and 1.2 s. Failure opens the result popup at 1 s in every mode.
		if(GameDataManager.instance.startGameType == myGameType.pair)
		{
			Invoke("ResultTxtEanble", 0.2f);
			if(isSuccess)
			{
				Invoke("NextGame", 0.5f);
			}
			else
			{
				Invoke("ResultCall", 1f);
			}
		}
		else
		{
			Invoke("ResultTxtEanble", 0.5f);
			if(isSuccess)
			{
				Invoke("NextGame", 1.2f);
			}
			else
			{
				Invoke("ResultCall", 1f);
			}
		}
		
	}




    #region //UpperGrade Button EventHendler
    public void Click_PerpectUP_Button()
    {
        // A ticket is spent only when one is held and the boost is not on yet; with zero tickets
        // the boost is not applied.
        if(GameDataManager.instance.GetPerpectTicket() <= 0 || GameDataManager.instance.PerfactUpFlag)
        {
            return;
        }

        // PerfactUpFlag stays set after this. It widens the measure and half windows and selects
        // the per* thresholds in GameOverCheck.
        GameDataManager.instance.PerfactUpFlag = true;
        objPerpectIcon.SetActive(true);
        objPerpectUPEffect = Instantiate(effect_PerpectUP);
        objPerpectUPEffect.SetActive(true);
        GameDataManager.instance.SetPerpectTicket(GameDataManager.instance.GetPerpectTicket() - 1);
        lb_PerpectUP.text = LanguageData.Req_Get_Language_GUI("ID_PERPECT_UP") + " X " + GameDataManager.instance.GetPerpectTicket().ToString();

        // The effect object is cleared after 2.5 s.
        Invoke("DeactivePerpectUPEffect", 2.5f);
    }

    void DeactivePerpectUPEffect()
    {

        if (GameDataManager.instance.startGameType == myGameType.measure)
        {
            // In measure mode, the own glass's third image is set to height 12 when the effect
            // ends.
            gcDefault.glassImgs[2].height = 12;
           
        }

        objPerpectUPEffect.SetActive(false);
        // The clone is destroyed rather than only hidden, so each button press spawns and frees
        // its own effect.
        Destroy(objPerpectUPEffect);

        CancelInvoke("DeactivePerpectUPEffect");
       
    }

    public void Click_Hint_Button()
    {
        if (GameDataManager.instance.GetHintTicket() <= 0)
        {
            return;
        }

        // The hint sprite copies the sprite, position and size of the glass fill image, so its
        // fillAmount marks the target level on top of the glass.
        sp_Hint.spriteName = gcDefault.glassImgs[1].spriteName;
        sp_Hint.transform.position = new Vector3(
            gcDefault.glassImgs[1].transform.position.x,
            gcDefault.glassImgs[1].transform.position.y,
            gcDefault.glassImgs[1].transform.position.z);
        sp_Hint.width = gcDefault.glassImgs[1].width;
        sp_Hint.height = gcDefault.glassImgs[1].height;
        if (GameDataManager.instance.startGameType == myGameType.pair)
        {
            // In pair mode the hint is the ratio of full amounts. The float cast avoids integer
            // division: 30/40 gives 0.75 instead of 0.
            sp_Hint.fillAmount = (float)gcTarget.myFullNum / gcDefault.myFullNum;
        }
        else if (GameDataManager.instance.startGameType == myGameType.half)
        {
            sp_Hint.fillAmount = GameDataManager.instance.halfModeDecList_1[GameDataManager.instance.curGlassNum];
        }

        else if (GameDataManager.instance.startGameType == myGameType.measure)
        {

            float objWeight = GameDataManager.instance.MeasureModeObjWeightList[MeasureModeWeightTotal(GameDataManager.instance.curGlassScale, GameDataManager.instance.MeasureModeObjWeight)];

            // The hint subtracts the object's expected rise from the measure line. For example,
            // with weight 0.07, revenVal is 0.7/0.07 + 1 = 11. Over myFullNum 100 that is 0.11, so
            // a 0.60 line shows the hint at 0.49.
            float revenVal = (0.7f / objWeight) + 1;

            float measureLineFillAmount = GameDataManager.instance.MeasureModeSaveNumList[GameDataManager.instance.MeasureModeLinePos] / 100.0f;

            float objWeightFillAmount = revenVal / gcDefault.myFullNum;

			
            sp_Hint.fillAmount = measureLineFillAmount - objWeightFillAmount;

        }

        // The ticket is spent after any mode, including one matching no branch. StartPourWater
        // clears the hint on the next pour.
        GameDataManager.instance.SetHintTicket(GameDataManager.instance.GetHintTicket() - 1);
        lb_Hint.text = LanguageData.Req_Get_Language_GUI("ID_HINT") + " X " + GameDataManager.instance.GetHintTicket().ToString();
    }



    public void Start_Rellay()
    {
        // Hands the relay start to the result popup manager.
        m_cResultPupManager.SuccessRelayGame();
    }

    public void Set_Starterpack()
    {
        // Refreshes the shop's coin label before reopening the result popup.
        m_cCashShopManager.CoinLabel.text = GameDataManager.instance.getMyCoin().ToString();
        m_cResultPupManager.CallPopup();
    }




    #endregion







}
