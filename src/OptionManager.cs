/*
 * Option popup for sound, music, language, water speed and coupon settings, built on PopupUtil.
 * CallPopup registers the popup with LobbyManager so the back key can close it, then sets each
 * toggle from GameDataManager's saved values. Language buttons write
 * LanguageData.m_nSystemLanguage, relabel the lobby through Language_label_Manager_Lobby and save
 * the choice to GameDataManager, where LanguageData.Initialize reads it on later runs. The
 * water-speed buttons stay locked to normal until Get_Buy_GameSpeed reports a purchase.
 */
using UnityEngine;

public class OptionManager : PopupUtil
{
    /// <summary>
    /// Sound toggles: index 0 is on and index 1 is off.
    /// </summary>
    [SerializeField]
    private UIToggle[] mySoundBtns;

    /// <summary>
    /// Water-speed toggles: indexes 0, 1 and 2 are slow, normal and fast.
    /// </summary>
    [SerializeField]
    private UIToggle[] myGameSpeedBtn;

    public UIInput couponInput;

    public GameObject successCouponEffect;

    public UIToggle btn_Language_Korea;
    public UIToggle btn_Language_English;
    public UIToggle btn_Language_Rusia;
    public UIToggle btn_Language_Indonesia;
    public UIToggle btn_Language_Thai;

    public UISprite sp_WaterSpeed_Slow_Lock;
    public UISprite sp_WaterSpeed_Fast_Lock;

    public UIToggle btn_BGM_On;
    public UIToggle btn_BGM_Off;

    public Language_label_Manager_Lobby m_cLanguage_label_Manager_Lobby;

    public override void CallPopup()
    {
        base.CallPopup();
        // Registering as LobbyManager.myPopup lets the back key close this popup.
        LobbyManager.instance.myPopup = this;
        SoundBtnSet();
        GameSpeedBtnSet();
        SetLanguage();
        SetBGM();
    }

    public void SetBGM()
    {
        // Only the toggle that matches the saved BGM state is set true; the other toggle is not
        // written here.
        if (GameDataManager.instance.getBGMEnable())
        {
            btn_BGM_On.value = true;
        }
        else
        {
            btn_BGM_Off.value = true;
        }
    }

    public void SetLanguage()
    {
        // Any language other than Korean, Russian, Indonesian or Thai checks the English toggle,
        // matching LanguageData's English fallback; the labels are refreshed afterwards.
        switch (LanguageData.m_nSystemLanguage)
        {
            case SystemLanguage.Korean:
                btn_Language_Korea.value = true;
                break;

            case SystemLanguage.Russian:
                btn_Language_Rusia.value = true;
                break;

            case SystemLanguage.Indonesian:
                btn_Language_Indonesia.value = true;
                break;
                
            case SystemLanguage.Thai:
                btn_Language_Thai.value = true;
                break;

            default:
                btn_Language_English.value = true;
                break;
        }

        m_cLanguage_label_Manager_Lobby.Change_Label_Text();
    }

    public void Click_btn_English()
    {
        // Each language button sets the shared language, relabels the lobby at once and saves the
        // choice for later runs.
        LanguageData.m_nSystemLanguage = SystemLanguage.English;
        m_cLanguage_label_Manager_Lobby.Change_Label_Text();

        GameDataManager.instance.SetLanguage(LanguageData.m_nSystemLanguage);
    }
    public void Click_btn_Korea()
    {
        LanguageData.m_nSystemLanguage = SystemLanguage.Korean;
        m_cLanguage_label_Manager_Lobby.Change_Label_Text();

        GameDataManager.instance.SetLanguage(LanguageData.m_nSystemLanguage);
    }
    public void Click_btn_Russia()
    {
        LanguageData.m_nSystemLanguage = SystemLanguage.Russian;
        m_cLanguage_label_Manager_Lobby.Change_Label_Text();

        GameDataManager.instance.SetLanguage(LanguageData.m_nSystemLanguage);
    }
    public void Click_btn_Indonesia()
    {
        LanguageData.m_nSystemLanguage = SystemLanguage.Indonesian;
        m_cLanguage_label_Manager_Lobby.Change_Label_Text();

        GameDataManager.instance.SetLanguage(LanguageData.m_nSystemLanguage);
    }
    public void Click_btn_Thai()
    {
        LanguageData.m_nSystemLanguage = SystemLanguage.Thai;
        m_cLanguage_label_Manager_Lobby.Change_Label_Text();

        GameDataManager.instance.SetLanguage(LanguageData.m_nSystemLanguage);
    }

    /// <summary>
    /// 사운드 온오프버튼
    /// </summary>
    private void SoundBtnSet()
    {
        // The two toggles always get opposite values, both taken from the music setting.
        mySoundBtns[0].value = GameDataManager.instance.getMusicEnable();
        mySoundBtns[1].value = !GameDataManager.instance.getMusicEnable();
    }

    private void GameSpeedBtnSet()
    {
        // With no water-speed purchase (0 or less), only normal stays enabled and selected, and
        // both lock sprites show.
        if (GameDataManager.instance.Get_Buy_GameSpeed() <= 0)
        {
            myGameSpeedBtn[0].enabled = false;
            myGameSpeedBtn[1].enabled = true;
            myGameSpeedBtn[2].enabled = false;
            myGameSpeedBtn[0].value = false;
            myGameSpeedBtn[1].value = true;
            myGameSpeedBtn[2].value = false;
            sp_WaterSpeed_Slow_Lock.gameObject.SetActive(true);
            sp_WaterSpeed_Fast_Lock.gameObject.SetActive(true);
            return;
        }
        myGameSpeedBtn[0].enabled = true;
        myGameSpeedBtn[1].enabled = true;
        myGameSpeedBtn[2].enabled = true;
        sp_WaterSpeed_Slow_Lock.gameObject.SetActive(false);
        sp_WaterSpeed_Fast_Lock.gameObject.SetActive(false);

        // A speed outside the three cases leaves the toggle values as they were.
        switch (GameDataManager.instance.GetGameSpeed())
        {
            case Enum.WATER_SPEED.SLOW:
                myGameSpeedBtn[0].value = true;
                myGameSpeedBtn[1].value = false;
                myGameSpeedBtn[2].value = false;
                break;

            case Enum.WATER_SPEED.NORMAL:

                myGameSpeedBtn[0].value = false;
                myGameSpeedBtn[1].value = true;
                myGameSpeedBtn[2].value = false;
                break;

            case Enum.WATER_SPEED.FAST:

                myGameSpeedBtn[0].value = false;
                myGameSpeedBtn[1].value = false;
                myGameSpeedBtn[2].value = true;
                break;
        }
    }

    /// <summary>
    /// 사운드 오프
    /// </summary>
    public void ClickSoundOff()
    {
        GameDataManager.instance.setMusicEnable(false);
    }

    /// <summary>
    /// 사운드 온
    /// </summary>
    public void ClickSoundOn()
    {
        GameDataManager.instance.setMusicEnable(true);
        // Plays the click sound only after turning sound on; ClickSoundOff plays none.
        GameDataManager.instance.OnClickSoundPlay(3);
    }

    // BGM 온
    public void ClickBGMOn()
    {
        GameDataManager.instance.setBGMEnable(true);
        // Same call LobbyManager.Start makes, here restarting music under the new setting.
        GameDataManager.instance.OnClickBGMPlay(false);
    }
    // BGM 오프
    public void ClickBGMOff()
    {
        GameDataManager.instance.setBGMEnable(false);
        GameDataManager.instance.BGMSoundPause();
    }



    /// <summary>
    /// 쿠폰버튼
    /// </summary>
    public void ClickCoupon()
    {
        UnityEngine.Debug.Log("[Water2Glass]Click coupon");
        // The entered text must equal a fixed code exactly; any other text does nothing.
        if (couponInput.label.text == "Pickmelove")
        {
            // The saved coupon state limits the code to one payout: 100 coins are added and the
            // state is set, so later entries of the code are ignored.
            if (!GameDataManager.instance.getCouponState())
            {
                UnityEngine.Debug.Log("[Water2Glass]Send coupon");
                GameDataManager.instance.setMyCoin((GameDataManager.instance.getMyCoin() + 100));
                GameDataManager.instance.setCouponState(true);
                CoinEffect();
            }
        }
    }

    public void ClickGameSpeed_Slow()
    {
        // Stores the enum as an int; GameSpeedBtnSet reads it back through GetGameSpeed.
        GameDataManager.instance.SetGameSpeed((int)Enum.WATER_SPEED.SLOW);
    }
    public void ClickGameSpeed_Normal()
    {
        GameDataManager.instance.SetGameSpeed((int)Enum.WATER_SPEED.NORMAL);
    }
    public void ClickGameSpeed_Fast()
    {
        GameDataManager.instance.SetGameSpeed((int)Enum.WATER_SPEED.FAST);
    }

    private void CoinEffect()
    {
        // Plays a sound and shows the coupon effect, which CoinEffectoff hides after three
        // seconds.
        GameDataManager.instance.OnClickSoundPlay(4);
        successCouponEffect.gameObject.SetActive(true);
        Invoke("CoinEffectoff", 3);
    }

    private void CoinEffectoff()
    {
        CancelInvoke("CoinEffectoff");
        successCouponEffect.gameObject.SetActive(false);
    }

}
