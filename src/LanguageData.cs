/*
 * Holds the game's localized text and returns it in the current display language. Initialize picks
 * that language and creates an empty dictionary and lists. If the saved "FirstGame" flag is 0 it
 * uses the device language, otherwise the language saved in GameDataManager. Initialize must run
 * before Req_Get_Language_GUI, which reads the dictionary. Each lookup takes the Korean, Russian,
 * Indonesian or Thai field of a record and falls back to English for every other language.
 * OptionManager rewrites m_nSystemLanguage when the player switches language, so later lookups
 * follow the change, and the two Req_Insert helpers fill "xx" markers in text with numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class LanguageData
{
    /// <summary>
    /// One text entry in all five supported languages; Req_Get_Language_GUI and the LANG_GUI
    /// overload of Req_Get_Language_Name read the one field chosen by m_nSystemLanguage.
    /// </summary>
    public struct LANG_GUI
    {
        public string strKor;
        public string strEng;
        public string strRusia;
        public string strIndonesia;
        public string strThai;
    }
    /// <summary>
    /// Same five language fields as LANG_GUI, read by the LANG_NAME overload of
    /// Req_Get_Language_Name and by Req_Get_Language_Scripts.
    /// </summary>
    public struct LANG_NAME
    {
        public string strKor;
        public string strEng;
        public string strRusia;
        public string strIndonesia;
        public string strThai;
    }
    // 상점
    public struct LANG_GUI_CASH_SHOP
    {
        public string RemoveADS;
        public string UnlockMode;
        public string DoubleCoin;
        public string StartPack1;
        public string StartPack2;
        public string StartPack3;
        public string Coin1;
        public string Coin2;
        public string Coin3;
        public string PerpectUPTicket;
        public string HintTicket;
        public string WaterSpeed;
    }
    // 게임오버 UI
    public struct LANG_GUI_GAMEOVER_SCREEN
    {
        public string Stage;
        public string GetCoin;
        public string Replay;
        public string Continue;
    }
    // 게임시작 UI
    public struct LANG_GUI_GAMESTART_SCREEN
    {
        public string Start;
        public string PerpectUP;
    }
    // 도움말 UI
    public struct LANG_GUI_HELP
    {
        public string PressTheScreen;
        public string PressThePerfectUP;
        public string PerfectUPEffect;
        public string Miss;
        public string Good;
        public string Great;
        public string Perfect;
        public string PlayGuide;
        public string PerfectUPGuide;
    }
    // 상점 UI
    public struct LANG_GUI_LIQUID_SHOP
    {
        public string Water;
        public string Juice;
        public string Milk;
        public string Soda;
        public string Wine;
        public string Cola;
        public string WaterBottle;
        public string Oil;
        public string MilkTea;
        public string ChineseTea;
        public string Beer;
        public string Sake;
        public string JapaneseDrink;
        public string Blood;
	
        public string Select;
        public string Selected;
        public string PlayXXTime;
        public string XXCoin;
    }
    // 로비 UI
    public struct LANG_GUI_LOBBY
    {
        public string strTitle;

        public string StandardMode;
        public string MeasureMode;
        public string HalfMode;
	    public string ClearStandardMode;
	    public string ClearHalfMode;
	    public string ClearMeasureMode;
    }
    // 설정 UI
    public struct LANG_GUI_SETUP
    {
        public string Back;
        public string Language;
        public string Sound;
        public string BGM;
        public string ON;
        public string OFF;
        public string Coupon;
        public string WaterSpeed;
    }
    // 인게임
    public struct LANG_INGAME
    {
        public string ScreenTouch;
        public string Coin;
        public string Hint;
        public string ReturnToMain;
        public string YES;
        public string NO;
    }

    // 1. 사전
    public static Dictionary<string, LANG_GUI> m_dicLanguage_GUI;


    // 2. 번역(한글OO, 영어XX)
    public static List<LANG_GUI_LOBBY> m_lstLobby;
    /// <summary>
    /// Initialize replaces this list, m_lstLobby and the other per-screen lists with new empty
    /// lists.
    /// </summary>
    public static List<LANG_GUI_HELP> m_lstHelp;
    public static List<LANG_GUI_LIQUID_SHOP> m_lstLiquidShop;
    public static List<LANG_GUI_CASH_SHOP> m_lstCashShop;
    public static List<LANG_GUI_SETUP> m_lstSetup;
    public static List<LANG_GUI_GAMESTART_SCREEN> m_lstGameStartScreen;
    public static List<LANG_INGAME> m_lstIngame;
    public static List<LANG_GUI_GAMEOVER_SCREEN> m_lstGameOverScreen;


    /// <summary>
    /// Current display language, rewritten by OptionManager's language buttons; every lookup switch
    /// reads it at call time, so a change takes effect on the next lookup.
    /// </summary>
    public static SystemLanguage m_nSystemLanguage;

    public static void Initialize()
    {
        // A saved FirstGame of 0 takes the device language; any other value reads the stored
        // choice, which OptionManager's language buttons save.
        if (PlayerPrefsElite.GetInt("FirstGame") == 0)
        {
            m_nSystemLanguage = Application.systemLanguage;
        }
        else
        {
            m_nSystemLanguage = GameDataManager.instance.GetLanguage();
        }

        // Calling Initialize again replaces the dictionary and every list with new empty ones,
        // dropping all entries added before.
        m_dicLanguage_GUI = new Dictionary<string, LANG_GUI>();


        m_lstLobby = new List<LANG_GUI_LOBBY>();
        m_lstHelp = new List<LANG_GUI_HELP>();
        m_lstLiquidShop = new List<LANG_GUI_LIQUID_SHOP>();
        m_lstCashShop = new List<LANG_GUI_CASH_SHOP>();
        m_lstSetup = new List<LANG_GUI_SETUP>();
        m_lstGameStartScreen = new List<LANG_GUI_GAMESTART_SCREEN>();
        m_lstIngame = new List<LANG_INGAME>();
        m_lstGameOverScreen = new List<LANG_GUI_GAMEOVER_SCREEN>();

    }

    // String ID로 각 언어에 맞는 Data를 반환해줌
    public static string Req_Get_Language_GUI(string strID)
    {
        // Returns the text for strID in the current language, with each literal backslash-n pair
        // turned into a newline.
        string str = string.Empty;
        LANG_GUI cLanguage_GUI;
        
        // An unknown ID leaves cLanguage_GUI at its default with every field null, so the method
        // returns null rather than the empty string; before Initialize the dictionary is null and
        // this call throws.
        m_dicLanguage_GUI.TryGetValue(strID, out cLanguage_GUI);

        switch (m_nSystemLanguage)
        {
            case SystemLanguage.Korean:
                str = cLanguage_GUI.strKor;
                break;
            case SystemLanguage.Russian:
                str = cLanguage_GUI.strRusia;
                break;
            case SystemLanguage.Indonesian:
                str = cLanguage_GUI.strIndonesia;
                break;
            case SystemLanguage.Thai:
                str = cLanguage_GUI.strThai;
                break;
            // Every language other than the four above, English included, falls back to the
            // English field.
            default:
                str = cLanguage_GUI.strEng;
                break;
        }

        if (str != null && str != string.Empty)
        {
            // Text stored with the two characters backslash and n, such as "Line1\nLine2" written
            // with a literal backslash, comes back as two lines; the null check keeps a missing
            // field from throwing.
            str = str.Replace("\\n", "\n");
        }

        return str;
    }
    /// <summary>
    /// Returns the field of the entry at nIDX for the current language; an nIDX at or past Count
    /// returns the empty string without touching the list, and a null field comes back as null with
    /// no newline conversion.
    /// </summary>
    public static string Req_Get_Language_Name(int nIDX, ref List<LANG_NAME> LangList)
    {
        string str = string.Empty;
        if (nIDX < LangList.Count)
        {
            switch (m_nSystemLanguage)
            {
                case SystemLanguage.Korean:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strKor;
                    }
                    break;
                case SystemLanguage.Russian:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strRusia;
                    }
                    break;
                case SystemLanguage.Indonesian:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strIndonesia;
                    }
                    break;

                case SystemLanguage.Thai:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strThai;
                    }
                    break;
                default:
                    {
                        str = LangList[nIDX].strEng;
                    }
                    break;
            }
        }

        return str;
    }
    /// <summary>
    /// Same index check and language selection as the LANG_NAME overload, for a list of LANG_GUI
    /// entries.
    /// </summary>
    public static string Req_Get_Language_Name(int nIDX, ref List<LANG_GUI> LangList)
    {
        string str = string.Empty;
        if (nIDX < LangList.Count)
        {
            switch (m_nSystemLanguage)
            {
                case SystemLanguage.Korean:
                    {
                        LANG_GUI cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strKor;
                    }
                    break;
                case SystemLanguage.Russian:
                    {
                        LANG_GUI cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strRusia;
                    }
                    break;
                case SystemLanguage.Indonesian:
                    {
                        LANG_GUI cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strIndonesia;
                    }
                    break;
                    
                case SystemLanguage.Thai:
                    {
                        LANG_GUI cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strThai;
                    }
                    break;
                default:
                    {
                        str = LangList[nIDX].strEng;
                    }
                    break;
            }
        }

        return str;
    }
    /// <summary>
    /// Same index check and language selection as the LANG_NAME overload of Req_Get_Language_Name.
    /// </summary>
    public static string Req_Get_Language_Scripts(int nIDX, ref List<LANG_NAME> LangList)
    {
        string str = string.Empty;
        if (nIDX < LangList.Count)
        {
            switch (m_nSystemLanguage)
            {
                case SystemLanguage.Korean:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strKor;
                    }
                    break;
                case SystemLanguage.Russian:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strRusia;
                    }
                    break;
                case SystemLanguage.Indonesian:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strIndonesia;
                    }
                    break;
                    
                case SystemLanguage.Thai:
                    {
                        LANG_NAME cLanguage_GUI_ITEM = LangList[nIDX];
                        str = cLanguage_GUI_ITEM.strThai;
                    }
                    break;
                default:
                    {
                        str = LangList[nIDX].strEng;
                    }
                    break;
            }
        }

        return str;
    }
    /// <summary>
    /// Replaces every "xx" in strOrg with strNum, so "Play xx times" with "3" gives "Play 3 times";
    /// the match is case-sensitive, so "XX" is left as it is.
    /// </summary>
    public static string Req_Insert_Numver(string strOrg, string strNum)
    {
        string strDest = strOrg;

        strDest = strDest.Replace("xx", strNum);

        return strDest;
    }
    public static string Req_Insert_NumverArray(string strOrg, string[] arrstrNum)
    {
        // arrstrNum을 순서대로 strOrg에 xx부분에 집어넣어준다.
        string strDest = string.Empty;

        // Splitting on the marker gives one more piece than there are markers: "a xx b xx c"
        // yields "a ", " b " and " c".
        string[] arrstrCutOff = strOrg.Split(new string[] { "xx" }, StringSplitOptions.None);

        // Number i is appended to piece i, so with "1" and "2" the pieces become "a 1", " b 2" and
        // " c" and join to "a 1 b 2 c". With fewer numbers than markers, a marker's place stays
        // empty. With as many numbers as pieces, the last number lands after the final piece, and
        // the bounds check drops any further numbers.
        for (int i = 0; i < arrstrNum.Length; i++)
        {
            if (i < arrstrCutOff.Length)
            {
                arrstrCutOff[i] = arrstrCutOff[i] + arrstrNum[i];
            }
        }

        // Rejoins the pieces without the marker; input with no marker and no numbers comes back
        // unchanged.
        for (int i = 0; i < arrstrCutOff.Length; i++)
        {
            strDest = strDest + arrstrCutOff[i];
        }

        return strDest;
    }
}
