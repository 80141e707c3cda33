/*
 * Applies localized text to the lobby, help, setup, game-start and liquid-shop labels. It then
 * walks the cash shop's scroll items and sets each one's price, title, description and purchase
 * button text. Every string comes from LanguageData.Req_Get_Language_GUI by id, so the GUI table
 * has to be loaded before Initialize runs, as Language_Loader arranges. Several labels share one
 * id, such as the mode names reused on the help and start screens, and ON/OFF for both sound and
 * music.
 */
using UnityEngine;

public class Language_label_Manager_Lobby : MonoBehaviour {


	/// <summary>
	/// Supplies m_lstShop_ScrollItem for the price and title loop; if it is null, that loop throws
	/// after all other labels have already been set.
	/// </summary>
	public CashShopManager m_cCashShopManager;

    [Header("[LOBBY]")]
	public UILabel lb_NORMAl_MODE;
	public UILabel lb_MEASURE_MODE;
	public UILabel lb_HALF_MODE;
	public UILabel lb_NORMAL_MODE_XX_CLEAR;
	public UILabel lb_MEASURE_MODE_XX_CLEAR;

    [Header("[HELP-Standard]")]
	public UILabel lb_STANDARD_MODE_HOW_TO_PLAY;
	public UILabel lb_STANDARD_MODE_PRESS_SCREEN;
	public UILabel lb_STANDARD_HELP_MODE;
	public UILabel lb_STANDARD_MODE_MISS;
	public UILabel lb_STANDARD_MODE_GOOD;
	public UILabel lb_STANDARD_MODE_GREATE;
	public UILabel lb_STANDARD_MODE_PERFECT;

	[Header("[HELP-Half]")]
    public UILabel lb_HALF_MODE_HOW_TO_PLAY;
    public UILabel lb_HALF_MODE_PRESS_SCREEN;
    public UILabel lb_HALF_HELP_MODE;
    public UILabel lb_HALF_MODE_MISS;
    public UILabel lb_HALF_MODE_GOOD;
    public UILabel lb_HALF_MODE_GREATE;
    public UILabel lb_HALF_MODE_PERFECT;


    [Header("[HELP-Measure]")]
    public UILabel lb_MEASURE_MODE_HOW_TO_PLAY;
    public UILabel lb_MEASURE_MODE_PRESS_SCREEN;
    public UILabel lb_MEASURE_HELP_MODE;
    public UILabel lb_MEASURE_MODE_MISS;
    public UILabel lb_MEASURE_MODE_GOOD;
    public UILabel lb_MEASURE_MODE_GREATE;
    public UILabel lb_MEASURE_MODE_PERFECT;
    

	[Header("[HELP-PerpectUP]")]
    public UILabel lb_PERPECTUP_MODE_HOW_TO_PLAY;
	public UILabel lb_PERPECTUP_MODE_PRESS_SCREEN;
	public UILabel lb_PERPECTUP_MODE_STANDARD;
	public UILabel lb_PERPECTUP_MODE_HALF;
	public UILabel lb_PERPECTUP_MODE_MEASURE;

	[Header("[SETUP]")]
	public UILabel lb_BACK;
    public UILabel lb_LANGUAGE;
    public UILabel lb_SOUND;
    public UILabel lb_SOUND_ON;
    public UILabel lb_SOUND_OFF;
    public UILabel lb_BGM;
    public UILabel lb_BGM_ON;
    public UILabel lb_BGM_OFF;
    public UILabel lb_WATER_SPEED;

	public UILabel lb_COUPON;


	[Header("[GAME START]")]
	public UILabel lb_GAME_START_MODE_STANDARD;
	public UILabel lb_GAME_START_MODE_HALP;
	public UILabel lb_GAME_START_MODE_MEASURE;
	public UILabel lb_GAME_START_START;

	public UILabel lb_PERPECT_UP;

	[Header("[LIQUID SHOP]")]
	public UILabel lb_WATER;
	public UILabel lb_SELECT_BTN;


	

    public void Change_Label_Text()
    {
        // Each label field here has to be assigned in the Inspector; an unassigned one throws and
        // stops the assignments after it.
        lb_NORMAl_MODE.text = LanguageData.Req_Get_Language_GUI("ID_NORMAl_MODE");
		lb_MEASURE_MODE.text = LanguageData.Req_Get_Language_GUI("ID_MEASURE_MODE");
		lb_HALF_MODE.text = LanguageData.Req_Get_Language_GUI("ID_HALF_MODE");
		lb_NORMAL_MODE_XX_CLEAR.text = LanguageData.Req_Get_Language_GUI("ID_NORMAL_MODE_XX_CLEAR");
		lb_MEASURE_MODE_XX_CLEAR.text = LanguageData.Req_Get_Language_GUI("ID_HALF_MODE_XX_CLEAR");

		lb_STANDARD_MODE_HOW_TO_PLAY.text = LanguageData.Req_Get_Language_GUI("ID_PLAY_GUIDE");
		lb_STANDARD_MODE_PRESS_SCREEN.text = LanguageData.Req_Get_Language_GUI("ID_PRESS_SCREEN");
		// The three help panels reuse the mode-name ids as headings and share the guide and
		// judgment ids.
		lb_STANDARD_HELP_MODE.text = LanguageData.Req_Get_Language_GUI("ID_NORMAl_MODE");
		lb_STANDARD_MODE_MISS.text = LanguageData.Req_Get_Language_GUI("ID_MISS");
		lb_STANDARD_MODE_GOOD.text = LanguageData.Req_Get_Language_GUI("ID_GOOD");
		lb_STANDARD_MODE_GREATE.text = LanguageData.Req_Get_Language_GUI("ID_GREATE");
		lb_STANDARD_MODE_PERFECT.text = LanguageData.Req_Get_Language_GUI("ID_PERPECT");


		lb_HALF_MODE_HOW_TO_PLAY.text = LanguageData.Req_Get_Language_GUI("ID_PLAY_GUIDE");
		lb_HALF_MODE_PRESS_SCREEN.text = LanguageData.Req_Get_Language_GUI("ID_PRESS_SCREEN");
		lb_HALF_HELP_MODE.text = LanguageData.Req_Get_Language_GUI("ID_HALF_MODE");
		lb_HALF_MODE_MISS.text = LanguageData.Req_Get_Language_GUI("ID_MISS");
		lb_HALF_MODE_GOOD.text = LanguageData.Req_Get_Language_GUI("ID_GOOD");
		lb_HALF_MODE_GREATE.text = LanguageData.Req_Get_Language_GUI("ID_GREATE");
		lb_HALF_MODE_PERFECT.text = LanguageData.Req_Get_Language_GUI("ID_PERPECT");

		lb_MEASURE_MODE_HOW_TO_PLAY.text = LanguageData.Req_Get_Language_GUI("ID_PLAY_GUIDE");
        lb_MEASURE_MODE_PRESS_SCREEN.text = LanguageData.Req_Get_Language_GUI("ID_PRESS_SCREEN");
        lb_MEASURE_HELP_MODE.text = LanguageData.Req_Get_Language_GUI("ID_MEASURE_MODE");
        lb_MEASURE_MODE_MISS.text = LanguageData.Req_Get_Language_GUI("ID_MISS");
        lb_MEASURE_MODE_GOOD.text = LanguageData.Req_Get_Language_GUI("ID_GOOD");
        lb_MEASURE_MODE_GREATE.text = LanguageData.Req_Get_Language_GUI("ID_GREATE");
        lb_MEASURE_MODE_PERFECT.text = LanguageData.Req_Get_Language_GUI("ID_PERPECT");

		// The perfect-up help uses its own guide and press ids but the same three mode names.
		lb_PERPECTUP_MODE_HOW_TO_PLAY.text = LanguageData.Req_Get_Language_GUI ("ID_PERPECT_UP_GUIDE");
		lb_PERPECTUP_MODE_PRESS_SCREEN.text = LanguageData.Req_Get_Language_GUI ("ID_PRESS_PERPECT_UP");
		lb_PERPECTUP_MODE_STANDARD.text =  LanguageData.Req_Get_Language_GUI ("ID_NORMAl_MODE");
		lb_PERPECTUP_MODE_HALF.text =  LanguageData.Req_Get_Language_GUI ("ID_HALF_MODE");
		lb_PERPECTUP_MODE_MEASURE.text = LanguageData.Req_Get_Language_GUI("ID_MEASURE_MODE");

		lb_BACK.text = LanguageData.Req_Get_Language_GUI("ID_BACK");
		lb_LANGUAGE.text = LanguageData.Req_Get_Language_GUI("ID_LANGUAGE");
		lb_SOUND.text = LanguageData.Req_Get_Language_GUI("ID_SOUND");
		// The sound and BGM toggles share ID_ON and ID_OFF.
		lb_SOUND_ON.text = LanguageData.Req_Get_Language_GUI("ID_ON");
		lb_SOUND_OFF.text = LanguageData.Req_Get_Language_GUI("ID_OFF");
		lb_BGM.text = LanguageData.Req_Get_Language_GUI("ID_BGM");
		lb_BGM_ON.text = LanguageData.Req_Get_Language_GUI("ID_ON");
		lb_BGM_OFF.text = LanguageData.Req_Get_Language_GUI("ID_OFF");
		lb_WATER_SPEED.text = LanguageData.Req_Get_Language_GUI("ID_WATER_SPEED");
		lb_COUPON.text = LanguageData.Req_Get_Language_GUI("ID_COUPON");

		// The game-start screen repeats the three mode-name ids.
		lb_GAME_START_MODE_STANDARD.text = LanguageData.Req_Get_Language_GUI("ID_NORMAl_MODE");
		lb_GAME_START_MODE_HALP.text = LanguageData.Req_Get_Language_GUI("ID_HALF_MODE");
		lb_GAME_START_MODE_MEASURE.text = LanguageData.Req_Get_Language_GUI("ID_MEASURE_MODE");
		lb_GAME_START_START.text = LanguageData.Req_Get_Language_GUI("ID_START");

		// Because the left operand is a string, '\n' and 10 are appended as text, giving the
		// localized name, a line break, then " X 10".
		lb_PERPECT_UP.text = LanguageData.Req_Get_Language_GUI ("ID_PERPECT_UP") + '\n' + " X " + 10;
		lb_WATER.text = LanguageData.Req_Get_Language_GUI("ID_WATER");
		lb_SELECT_BTN.text = LanguageData.Req_Get_Language_GUI("ID_SELECT");

		// Language_label_Manager_InGame writes the same id to EndGameTxt, so whichever manager
		// runs last leaves the same text.
		GameDataManager.instance.EndGameTxt = LanguageData.Req_Get_Language_GUI ("ID_END_GAME_TEXT");

		// Each item's m_nShopItem selects its text. CashShop_Click_Cointinue and any other
		// unlisted value go to default and keep their previous price, title and description.
		foreach(Shop_ScrollItem item in m_cCashShopManager.m_lstShop_ScrollItem)
		{
			switch( item.m_nShopItem )
			{
			    case Enum.SHOP.CashShop_Remove_Ads:
			    	// Every listed item gets a price of 5500; only the title and description ids
			    	// differ between cases.
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_REMOVE_ADS");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_REMOVE_ADS_CONTENTS");

			        break;
			            
			    case Enum.SHOP.Starter_Package:
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_STARTER_PACK");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_STARTER_PACK_CONTENTS");
			        break;
			            
			    case Enum.SHOP.CashShop_Coin:
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_BUY_COIN");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_BUY_COIN_CONTENTS");
			        break;
			            
			    case Enum.SHOP.CashShop_Hint:
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_HINT_TICKET");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_HINT_TICKET_CONTENTS");
			        break;
			            
			    case Enum.SHOP.CashShop_Perpect_Up:
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_PERFECTUP_TICKET");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_PERFECTUP_TICKET_CONTENTS");
			        break;
			            
			    case Enum.SHOP.CashShop_Double_Coin:
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_DOUBLE_COIN");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_DOUBLE_COIN_CONTENTS");
			        break;
			            
			    case Enum.SHOP.CashShop_Water_Speed:
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_SHOP_WATER_SPEED");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_SHOP_WATER_SPEED_CONTENTS");
			        break;
			            
			    case Enum.SHOP.CashShop_Unlock_Mode:
			    	item.m_nPrice = 5500;
			        item.m_lb_Title.text = LanguageData.Req_Get_Language_GUI("ID_ALL_MODE");
			        item.m_lb_Script.text = LanguageData.Req_Get_Language_GUI("ID_ALL_MODE_CONTENTS");
			        break;
			            
			    default:
			        break;
			}

			// Runs for every item, including those that matched no case above.
			item.m_lbPurchase.text = LanguageData.Req_Get_Language_GUI("ID_SHOP_PURCHASE");
			item.m_lbPurchase.text = LanguageData.Req_Get_Language_GUI("ID_PURCHASE");

		}
    }


	/// <summary>
	/// Each call reapplies every label and shop item from the current table.
	/// </summary>
	public void Initialize()
	{
		Change_Label_Text();

	}
}
