/*
 * Fills the in-game, popup and game-over labels with text looked up by id in LanguageData, sets a
 * fixed price label according to the system language, and copies two strings into GameDataManager
 * for other code to use. Initialize runs this once.
 */
using UnityEngine;

public class Language_label_Manager_InGame : MonoBehaviour {

    [Header("[IN GAME]")]
    public UILabel lb_SCREEN_TOUCH;
    public UILabel lb_PERPECT_UP;
    public UILabel lb_HINT;
    public UILabel lb_COIN;


    [Header("[POPUP]")]
    public UILabel lb_RETURN_TO_MAIN;
    public UILabel lb_YES;
    public UILabel lb_NO;



    [Header("[GAME OVER]")]
    public UILabel lb_STAGE;
    public UILabel lb_GET_COIN;
    public UILabel lb_REPLAY;
    public UILabel lb_CONTINUE;




//===============================================================================
    public void Change_Label_Text()
    {

		//=================[IN GAME]=================//
        lb_SCREEN_TOUCH.text = LanguageData.Req_Get_Language_GUI("ID_SCREEN_TOUCH");
        lb_PERPECT_UP.text   = LanguageData.Req_Get_Language_GUI("ID_PERPECT_UP");
		lb_HINT.text = LanguageData.Req_Get_Language_GUI ("ID_HINT");


		//==================[POPUP]==================//
		lb_RETURN_TO_MAIN.text = LanguageData.Req_Get_Language_GUI ("ID_RETURN_TO_MAIN");
		lb_YES.text = LanguageData.Req_Get_Language_GUI ("ID_YES");
		lb_NO.text = LanguageData.Req_Get_Language_GUI ("ID_NO");


		//==================[GAME OVER]==================//
		lb_STAGE.text = LanguageData.Req_Get_Language_GUI ("ID_STAGE");
		lb_GET_COIN.text = LanguageData.Req_Get_Language_GUI ("ID_GET_COIN");
		lb_REPLAY.text = LanguageData.Req_Get_Language_GUI ("ID_REPLAY");
		lb_CONTINUE.text = LanguageData.Req_Get_Language_GUI ("ID_CONTINUE");


	
		// Korean shows 1000 with group separators, for example ￦1,000 under a culture that uses
		// commas. Any other language shows the float 1.00f through {0}, which prints $1.
		if( LanguageData.m_nSystemLanguage == SystemLanguage.Korean )
		{
			lb_COIN.text = string.Format("￦{0:#,###}", 1000);
		}
		else
		{
			float fPrice = 1.00f;
			lb_COIN.text = string.Format( "${0}", fPrice );
		}	

		// Stored on GameDataManager so code without these labels can read the localized text.
		GameDataManager.instance.ReturnLobbyTxt = LanguageData.Req_Get_Language_GUI ("ID_RETURN_TO_MAIN");
		GameDataManager.instance.EndGameTxt = LanguageData.Req_Get_Language_GUI ("ID_END_GAME_TEXT");
    }


	public void Initialize()
	{
		Change_Label_Text();

	}
}
