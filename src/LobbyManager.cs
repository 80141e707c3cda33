/*
 * Runs the lobby scene, with a single static instance driving startup, the mode buttons, the back
 * key and the lobby buttons. On the first login Start shows the splash for two seconds, and
 * splashPlay then clears that flag; otherwise Start goes straight to LobbyInit. LobbyInit
 * schedules GameCountCheck, which loads an interstitial and reports achievements. Popups register
 * themselves in myPopup when opened, and FixedUpdate closes the registered popup on the back key,
 * clearing the reference 0.2 seconds later, or opens the common pause popup when none is
 * registered. Callbacks are scheduled by method name through Invoke and cancelled by name when
 * they run.
 */
using UnityEngine;

public class LobbyManager : MonoBehaviour
{
    /// <summary>
    /// Keeps the first LobbyManager as instance; a later one leaves it in place and is not
    /// destroyed.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    [SerializeField] private UITexture mySplash;
    [SerializeField] private ModeBtnClick[] modeBtns;

    [SerializeField] private OptionManager myOption;

    [SerializeField] private ShopPupManager myShop;

    public CashShopManager m_cCashShopManager;
    public InAppManager m_cInAppManager;
    
    public UnityEngine.Camera camera;

    public Language_Loader m_cLanguage_Loader;
    public UISprite Background;
	
    public PopupUtil myPopup;

    public AdmobManager m_cAdmobManager;

    public TutoPupManager m_cTutoPupManager;

    //튜토리얼 했는지 여부.
    public bool isTuto;
    private bool gDraw;

    /// <summary>
    /// Counts consecutive clicks that land on the object named Title; a click on any other collider
    /// resets it to 0.
    /// </summary>
    private int touchCnt;


    public static LobbyManager instance = null;

    public TweenPosition getDrink;
    public TweenScale getDrinks;
    public TweenPosition myMsgTp;
    public TweenScale myMsgTs;

    /// <summary>
    /// Splash timer callback: it clears isFirstLogin before hiding the splash, so mySplash.enabled
    /// reads false, then continues with LobbyInit as Start does on later visits.
    /// </summary>
    private void splashPlay()
    {
        CancelInvoke("splashPlay");
        GameDataManager.instance.isFirstLogin = false;
        mySplash.enabled = GameDataManager.instance.isFirstLogin;
        LobbyInit();
    }

    // Use this for initialization
    void Start()
    {
        mySplash.enabled = GameDataManager.instance.isFirstLogin;

        if (GameDataManager.instance.isFirstLogin)
        {

            // Only LobbyInit waits for the two-second splash; the rest of Start below runs at
            // once, during the splash.
            Invoke("splashPlay", 2f);
        }
        else
        {
            LobbyInit();
        }

        InitModeBtns();

        // 언어 데이터, 언어 라벨을 셋팅
        m_cLanguage_Loader.Initialize();
        m_cInAppManager.Initialize();
        m_cCashShopManager.Initialize();

        SetBackground_Gradient();

        // 배경음을 체크하고 재생시킴
        GameDataManager.instance.OnClickBGMPlay(false);

        // 광고를 셋팅
        m_cAdmobManager.InitAdmob();
        m_cAdmobManager.Req_Show_Banner();


        //최초 실행때 힌트, 퍼펙트 티켓 지급
        if (PlayerPrefsElite.GetInt("FirstGame") == 0)
        {
            // A saved FirstGame of 0 also makes LanguageData use the device language and
            // ClickModeBtn open the tutorial; here it passes 10 to each ticket setter.
            GameDataManager.instance.SetHintTicket(10);
            GameDataManager.instance.SetPerpectTicket(10);
        }
    }

    /// <summary>
    /// Opens every tutorial page from a mode button, but only while FirstGame is still 0.
    /// </summary>
    public void ClickModeBtn()
    {
        if (PlayerPrefsElite.GetInt("FirstGame") == 0)
        {
            m_cTutoPupManager.CallPopup_All();
        }
    }

    /// <summary>
    /// Indexes 1 and 2 must exist, and index 0 is never changed. An unlocked STANDARD enables
    /// button 1 only, HALF enables buttons 1 and 2, and any other value disables both.
    /// </summary>
    public void InitModeBtns()
    {
        if (GameDataManager.instance.getUnlockMode() == (int)Mode.STANDARD)
        {
            this.modeBtns[1].setData(true);
            this.modeBtns[2].setData(false);
        }
        else if (GameDataManager.instance.getUnlockMode() == (int)Mode.HALF)
        {
            this.modeBtns[1].setData(true);
            this.modeBtns[2].setData(true);
        }
        else
        {
            this.modeBtns[1].setData(false);
            this.modeBtns[2].setData(false);
        }
    }

    /// <summary>
    /// Scheduled 0.1 seconds ahead, so GameCountCheck runs on a later frame; the GPGS login is
    /// skipped in the editor.
    /// </summary>
    void LobbyInit()
    {
        Invoke("GameCountCheck", 0.1f);
        if (!Application.isEditor)
        {
            GPGSManager.instance.LoginGPGS();
        }
    }

    void GameCountCheck()
    {
        CancelInvoke("GameCountCheck");

        int gameover = GameDataManager.instance.getGameOverTotalCount();
        int standard = GameDataManager.instance.getMyModeAchiveStage((int)myGameType.pair);
        int measureStandard = GameDataManager.instance.getMyModeAchiveStage((int)myGameType.measure);

        // Loads an interstitial when the total game-over count is a multiple of 3, including 0:
        // counts 0, 3 and 6 load one, 4 does not.
        if (gameover % 3 == 0 && (!Application.isEditor))
        {
            AdsManager.instance.LoadIntersTitial();
        }

        if ((!Application.isEditor)
            && standard > 0)
        {
            // The else-if chain reports at most one pair-mode achievement per call: the lowest
            // reached threshold not yet earned. Stage 32 with L15 earned and L30 not reports L30,
            // while stage 32 with L15 unearned reports only L15.
            if (standard >= 15
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_L15))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_L15);
            }
            else if (standard >= 30
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_L30))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_L30);
            }
            else if (standard >= 50
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_L50))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_L50);
            }
            else if (standard >= 105
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_L105))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_L105);
            }
        }

        if ((!Application.isEditor)
            && measureStandard > 0)
        {
            // Same one-per-call rule for measure-mode stages, using the S achievements.
            if (measureStandard >= 15
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_S15))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_S15);
            }
            else if (measureStandard >= 30
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_S30))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_S30);
            }
            else if (measureStandard >= 50
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_S50))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_S50);
            }
            else if (measureStandard >= 105
                && !GameDataManager.instance.getAchieveSuccess((int)Achie.standard_S105))
            {
                GPGSManager.instance.setAchievements((int)Achie.standard_S105);
            }
        }
    }

    /// <summary>
    /// Back-key state from the previous physics step, used to detect the press edge.
    /// </summary>
    bool isBackKeyHeld = false;

    void FixedUpdate()
    {
        // GetKey is true for every physics step while the key is held, so a press acts only on the
        // step where the key goes down.
        bool isBackKeyDown = Input.GetKey(KeyCode.Escape) && !isBackKeyHeld;
        isBackKeyHeld = Input.GetKey(KeyCode.Escape);
        if (isBackKeyDown)
        {
            // Popups set myPopup when they open, so a non-null value means one is showing.
            if (myPopup != null)
            {
                if (isTuto)
                {
                    TutoPupManager.instance.isNextHelp = true;
                }

                myPopup.ClosePopup();
                // The reference stays set for 0.2 seconds, so a second press within that time
                // closes the same popup again instead of opening the pause popup.
                Invoke("myPopupRemove", 0.2f);
            }
            else
            {
                // With no popup registered, the back key opens the common popup with
                // GameDataManager's end-game text in pause mode.
                CommonPupManager.instance.CallPopup();
                CommonPupManager.instance.setPopupData(GameDataManager.instance.EndGameTxt, (int)myUseType.pausePup);
            }
        }
    }

    /// <summary>
    /// Clears the popup reference and the tutorial flag, so the next back press opens the pause
    /// popup.
    /// </summary>
    void myPopupRemove()
    {
        CancelInvoke("myPopupRemove");

        myPopup = null;
        isTuto = false;
    }


    /// <summary>
    /// Plays the click sound and opens an external page in the system browser.
    /// </summary>
    public void CallFaceBookPage()
    {
        GameDataManager.instance.OnClickSoundPlay(3);
        Application.OpenURL("https://www.facebook.com/samplestudio");
    }

    public void CallOption()
    {
        GameDataManager.instance.OnClickSoundPlay(3);

        myOption.CallPopup();
    }
    public void CallShop()
    {
        GameDataManager.instance.OnClickSoundPlay(3);
        myShop.CallPopup();
    }

    public void ClickShowLeaderBoard()
    {
        GameDataManager.instance.OnClickSoundPlay(3);
        GPGSManager.instance.showLeaderBoard();
    }

    public void ClickShowAchievements()
    {
        GameDataManager.instance.OnClickSoundPlay(3);
        GPGSManager.instance.showAchievements();
    }

	public void ClickCashShop()
    {
		// Opens the cash shop without the click sound the other lobby buttons play.
		m_cCashShopManager.Req_Activate_Ctrl();
    }

	void Update () {
		touchClick();
	}
	private void touchClick()
	{
		// Only the frame in which the left button goes down counts.
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);

			// The returned bool is ignored; on a miss, hit keeps its default null collider, so a
			// click on empty space leaves touchCnt unchanged.
			Physics.Raycast( ray, out hit  );
			if (hit.collider != null)
			{
				if(hit.collider.gameObject.name=="Title")
				{
					touchCnt++;


				}
				else
				{
					touchCnt=0;
				}
			}
		}
	}

 /// <summary>
 /// Shows the drink message: the position tween plays first and starts the scale tween when it
 /// finishes, the message closes after three seconds, and setHaveDrinks(2) is called.
 /// </summary>
 public void GetballInfoOn()
 {
  getDrink.ResetToBeginning();
  getDrink.PlayForward();

  getDrinks.ResetToBeginning();

  // Clearing first keeps repeated calls from stacking the scale handler.
  getDrink.onFinished.Clear();
  getDrink.onFinished.Add(new EventDelegate(getDrinks.PlayForward));

  myMsgTp = getDrink;
  myMsgTs = getDrinks;

  // Cancelling restarts the three-second close timer when the message is shown again.
  CancelInvoke("CloseMsgPopup");
  Invoke("CloseMsgPopup",3f);

  GameDataManager.instance.setHaveDrinks(2);
 }

 void CloseMsgPopup()
 {
  // Plays both tweens backwards, then drops the references; it relies on GetballInfoOn having set
  // them.
  myMsgTp.PlayReverse();
  myMsgTs.PlayReverse();

  myMsgTp=null;
  myMsgTs=null;
 }



    public void SetBackground_Gradient()
    {
        // The selected drink index picks both gradient colors, so it must be within both theme
        // color arrays.
        Background.gradientTop = GameDataManager.instance.arrThemeBackgroundColor_Up[GameDataManager.instance.getSelectDrink()];
        Background.gradientBottom = GameDataManager.instance.arrThemeBackgroundColor_Down[GameDataManager.instance.getSelectDrink()];
    }

    // 구글 리뷰
    public void GoogleReviewGo()
    {
        // Opens the store page stored in GameDataManager.googleStoreURL, then plays the click
        // sound.
        Application.OpenURL(GameDataManager.instance.googleStoreURL);
        GameDataManager.instance.OnClickSoundPlay(3);
    }
}
