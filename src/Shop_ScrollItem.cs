/*
 * Drives one row of the cash shop list. Initialize takes a SHOP item and fills the row's title,
 * description, price and icon, while Initialize_Split turns the row into a header that shows only
 * a localized label. The purchase button hands the item and its amounts to InAppManager, either as
 * a purchase or, once Req_SetRestore has matched this item, as a restore. Req_Update_GUI
 * re-enables the button and rewrites the price text.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Enum;


/// <summary>
/// [ Shop ] Shopping List Item
/// </summary>
public class Shop_ScrollItem : MonoBehaviour {

	[Header( "Reference Class" )]
	public InAppManager					m_cInAppManager;			// InApp Manager Class Instance

	[Header( "Common" )]
	public GameObject					m_objShop_GUI;
	public UITexture					m_texIcon;
	public UILabel						m_lb_Title;					// Labguage Title
	public UILabel						m_lb_Script;				// Labguage Script

	public UILabel						m_lb_Price;					// Price Text
	public UIButton						m_btnPurchase;				// Purchase Button

	[Header( "Split GUI" )]
	public GameObject					m_objSplit_GUI;

	[Header( "Language Label" )]
	public UILabel						m_lbPurchase;
	public UILabel						m_lbSplit;

	//---------------------------------------------------------------------
	// Local Variable
	//---------------------------------------------------------------------
	public SHOP							m_nShopItem;				// SHOP Enum

	private int							m_nGold;					// Gold
	private int							m_nGold_Bonus;
	private int							m_nAbresive;				// Abresive
	private int							m_nAbresive_Bonus;
	public int							m_nPrice;					// Price

	private bool						m_bRestore;					// Restore Contens

	//---------------------------------------------------------------------
	// Functon
	//---------------------------------------------------------------------
	public void Initialize( SHOP nShopItem )
	{
		
		// The amounts and price are reset so a reused row keeps nothing from its previous item.
		m_nGold				= 0;
		m_nGold_Bonus		= 0;
		m_nAbresive			= 0;
		m_nAbresive_Bonus	= 0;

		m_nPrice			= 0;

		m_objShop_GUI.SetActive( true );
		m_objSplit_GUI.SetActive( false );

		m_nShopItem			= nShopItem;

		// Init_GUI reads m_nShopItem, so the item must be assigned before it runs.
		Init_GUI();
		Init_Language();
		Load_Icon();
	}

	public void Initialize_Split( string Lang_ID )
	{
		m_objShop_GUI.SetActive( false );
		m_objSplit_GUI.SetActive( true );

		// Only the split label is set; the shop fields stay as they were.
		m_lbSplit.text = LanguageData.Req_Get_Language_GUI(Lang_ID);

	}
	private void Init_Language()
	{
		m_lbPurchase.text = LanguageData.Req_Get_Language_GUI("ID_PURCHASE");
	}

	// 결제 상품 UI 업데이트
	public void Req_Update_GUI() {
		Update_Once_PurchaseBtn();
		Update_Re_PurchaseBtn();
	}

	//========================================
	// Restore 추가
	//========================================
	// 결제 상품 Restore 버튼으로 변경
	public void Req_SetRestore(SHOP nShopItem) {
		// Rows for other items ignore the call, so it can be sent to every row.
		if ( nShopItem == m_nShopItem ) {
			m_bRestore = true;
			m_lbPurchase.text	= LanguageData.Req_Get_Language_GUI( "ID_BTN_RESTORE_PURCHASE" );
			// The price text is cleared because a restore has no price.
			m_lb_Price.text		= string.Empty;
		}
	}

	//---------------------------------------------------------------------
	// Event Function
	//---------------------------------------------------------------------
	// 결제 상품 일괄 구매 이벤트
	public void Evt_Btn_Purchase()
	{
		if ( m_bRestore ) {
			// Both calls pass the abrasive total and then the gold total, each being the base plus
			// the bonus.
			m_cInAppManager.Req_InApp_RestorePurchase( m_nShopItem, m_nAbresive + m_nAbresive_Bonus, m_nGold + m_nGold_Bonus );
		} else {
			m_cInAppManager.Req_InApp_Purchase( m_nShopItem, m_nAbresive + m_nAbresive_Bonus, m_nGold + m_nGold_Bonus, true );
		}
	}

	// 결제 상품 UI 초기화
	private void Init_GUI() {
		// Every listed item costs 1100. An item not listed keeps price 0 and its previous title
		// and description.
		switch (m_nShopItem)
		{
		case SHOP.CashShop_Remove_Ads:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_REMOVE_ADS");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_REMOVE_ADS_CONTENTS");
			break;
		case SHOP.Starter_Package:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_STARTER_PACK");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_STARTER_PACK_CONTENTS");
			break;
		case SHOP.CashShop_Coin:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_BUY_COIN");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_BUY_COIN_CONTENTS");
			break;
		case SHOP.CashShop_Hint:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_HINT_TICKET");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_HINT_TICKET_CONTENTS");
			break;	
		case SHOP.CashShop_Perpect_Up:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_PERFECTUP_TICKET");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_PERFECTUP_TICKET_CONTENTS");
			break;
		case SHOP.CashShop_Double_Coin:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_DOUBLE_COIN");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_DOUBLE_COIN_CONTENTS");
			break;
		case SHOP.CashShop_Water_Speed:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_SHOP_WATER_SPEED");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_SHOP_WATER_SPEED_CONTENTS");
			break;
		case SHOP.CashShop_Unlock_Mode:
			m_nPrice			= 1100;
			m_lb_Title.text		= LanguageData.Req_Get_Language_GUI("ID_ALL_MODE");
			m_lb_Script.text	= LanguageData.Req_Get_Language_GUI("ID_ALL_MODE_CONTENTS");
			break;
		}

		// Korean shows won with grouping, so 1100 gives "￦1,100" and 0 gives a bare "￦". Other
		// languages divide by 1000 and show dollars, so 1100 gives "$1.1".
		if (LanguageData.m_nSystemLanguage == UnityEngine.SystemLanguage.Korean) {
			m_lb_Price.text		= string.Format( "￦{0:#,###}", m_nPrice );
		} else {
			float price = (float)m_nPrice / 1000;
			m_lb_Price.text		= string.Format( "${0}", price);
		}

		Update_Once_PurchaseBtn();
		Update_Re_PurchaseBtn();
	}

	// 결제 상품 UI - 구매 버튼 최초 셋팅
	private void Update_Once_PurchaseBtn() {
		m_btnPurchase.isEnabled = true;
	}

	// 결제 상품 UI - 구매 버튼 업데이트
	private void Update_Re_PurchaseBtn() {
		// Rewrites the price text in the same format as Init_GUI.
		m_btnPurchase.isEnabled = true;

		if ( m_btnPurchase.isEnabled ) {
			if (LanguageData.m_nSystemLanguage == UnityEngine.SystemLanguage.Korean) {
				m_lb_Price.text		= string.Format( "￦{0:#,###}", m_nPrice );
			} else {
				float price = (float)m_nPrice / 1000;
				m_lb_Price.text		= string.Format( "${0}", price);
			}
		} else {
			m_lb_Price.text		= Get_RestTime();
		}
	}

	/// <summary>
	/// Splits timer seconds into two-digit hours, minutes and seconds; with timer at 0 this returns
	/// "00:00:00".
	/// </summary>
	public string Get_RestTime() {
		int				timer = 0;

		string			strHour;
		string			strMinute;
		string			strSecond;

		strHour			= ( timer / 3600 ).ToString( "00" );
		strMinute		= ( ( timer % 3600 ) / 60 ).ToString( "00" );
		strSecond		= ( ( timer % 3600 ) % 60 ).ToString( "00" );

		return strHour + ":" + strMinute + ":" + strSecond;
	}

	private void Load_Icon() {
		// The resource path ends in the enum member's name, so CashShop_Coin loads
		// "Image/CashShop_Icon/CashShop_Coin".
		m_texIcon.mainTexture = Resources.Load< Texture2D >( "Image/CashShop_Icon/" + m_nShopItem );		
	}
}
