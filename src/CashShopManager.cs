/*
 * Builds and runs the cash shop popup. Initialize clones the Shop_ScrollItem template once for a
 * header row and once per shop entry, parents the clones to the grid, records the entries in
 * m_lstShop_ScrollItem, then hides the template and the popup. Opening refreshes every recorded
 * item, springs the scroll view back to its start and shows the coin total. Refresh, restore and
 * purchase signals reach the items through the same list, so Initialize has to run before any of
 * them.
 */
using UnityEngine;
using System;
using System.Collections.Generic; 

public class CashShopManager : MonoBehaviour {
	[Header ("Scroll Object")]
	public GameObject m_Shop_Scroll_View;
	public GameObject m_Shop_Scroll_Grid;
	public Shop_ScrollItem m_Shop_ScrollItem;
	public InAppManager m_cInAppManager;
	public UIGrid m_gridScroll;
	public UILabel CoinLabel;
	public ResultPupManager m_cResultPupManager;

	// 캐시 아이템 리스트
	public List<Shop_ScrollItem> m_lstShop_ScrollItem;

	// Use this for initialization
	public void Initialize() {
		// 리스트 초기화
		m_lstShop_ScrollItem = new List<Shop_ScrollItem>();

		Init_Equipment_Scroll();
		// Deactivating the template after cloning leaves only the clones visible, because each
		// clone is activated as it is made.
		m_Shop_ScrollItem.gameObject.SetActive(false);
		gameObject.SetActive(false);

		UpdateCoinLabel ();
	}


	public void UpdateCoinLabel(){
		CoinLabel.text = GameDataManager.instance.getMyCoin ().ToString ();
	}

	// ----------------------------------------------------------------------
	//		장비소지 팝업창 컨트롤 관련
	// ----------------------------------------------------------------------
	// 팝업 컨트롤 활성화
	public void Req_Activate_Ctrl() {


		Update_ScrollItem();
		Reset_Position_Rally_Scroll();
		gameObject.SetActive(true);

		UpdateCoinLabel ();

	}
	
	// 팝업 컨트롤 비활성화
	public void Req_Deactivate_Ctrl() {

		// Closing the shop during INGAME brings the result popup back; in every other mode only
		// the shop is hidden.
		if (GameDataManager.instance.cur_mode == Enum.GAME_MODE.INGAME)
			m_cResultPupManager.gameObject.SetActive (true);
		gameObject.SetActive(false);
	}

	// 재구매 타이머 갱신 신호
	public void Req_Update_RePuchase_Time() {
		Update_ScrollItem();
	}

	/// <summary>
	/// Only entries in the list receive this, so the header row from Instantiate_SplitItem never
	/// does.
	/// </summary>
	public void Req_SetRestore(Enum.SHOP nShopItem) {
		for(int i = 0; i < m_lstShop_ScrollItem.Count; ++i) {
			m_lstShop_ScrollItem[i].Req_SetRestore(nShopItem);
		}
	}

	public void Evt_Purchase_Success(){
		Debug.Log ("[water2glass!]Enum mode : " + GameDataManager.instance.cur_mode.ToString ());
		
		// Only the lobby refreshes the item list; both play the gold effect and update the coin label.
		if (GameDataManager.instance.cur_mode == Enum.GAME_MODE.STOP) {
			Update_ScrollItem();
			m_cInAppManager.ShowGoldEffect();
			UpdateCoinLabel ();
			Debug.Log ("[water2glass!]purchase in lobby");
		} else {
			if(m_cInAppManager == null){
				Debug.Log ("[water2glass!]Inappmanager is null!");
			}
			m_cInAppManager.ShowGoldEffect();



			UpdateCoinLabel ();
			Debug.Log ("[water2glass!]purchase in ingame");
		}
	}

	// ScrollItem 초기화
	public void Init_Equipment_Scroll() {
		// 그리드 활성화
		m_Shop_Scroll_Grid.SetActive(true);
		Debug.Log ("[water2glass!]m_shopscrollgrid : " + m_Shop_Scroll_Grid.ToString());
		// split
		Instantiate_SplitItem("ID_CAHS_SHOP");

		// 장비 항목 생성
		Instantiate_ScrollItem(Enum.SHOP.CashShop_Remove_Ads);
		Instantiate_ScrollItem(Enum.SHOP.Starter_Package);
		Instantiate_ScrollItem(Enum.SHOP.CashShop_Coin);
		Instantiate_ScrollItem(Enum.SHOP.CashShop_Hint);
		Instantiate_ScrollItem(Enum.SHOP.CashShop_Perpect_Up);
		Instantiate_ScrollItem(Enum.SHOP.CashShop_Double_Coin);
		Instantiate_ScrollItem(Enum.SHOP.CashShop_Water_Speed);
		Instantiate_ScrollItem(Enum.SHOP.CashShop_Unlock_Mode);
		// 스크롤 초기화
		Reset_Position_Rally_Scroll();
	}
	
	// 항목 Instantiate
	public void Instantiate_ScrollItem(Enum.SHOP nItemKind) {
		Shop_ScrollItem item = Instantiate(m_Shop_ScrollItem);
		item.Initialize(nItemKind);
		// Assigning transform.parent keeps the world pose, so the local position and scale are
		// reset right after to place the clone at the grid origin at unit scale.
		item.transform.parent = m_Shop_Scroll_Grid.transform;
		item.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		item.gameObject.SetActive(true);
		
		m_lstShop_ScrollItem.Add(item);
	}
	// Scroll의 Instantiate
	void Instantiate_SplitItem(string Lang_ID) {
		Shop_ScrollItem item = Instantiate(m_Shop_ScrollItem);
		item.Initialize_Split(Lang_ID);
		item.transform.parent = m_Shop_Scroll_Grid.transform;
		item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.x, 0.0f);
		item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		item.gameObject.SetActive(true);
	}
	// 스크롤 초기화
	void Reset_Position_Rally_Scroll() {
		UIPanel panel = m_Shop_Scroll_View.GetComponent<UIPanel>();
		// Animates the panel toward the fixed offset with spring strength 6 instead of snapping,
		// so reopening the shop starts from the same scroll place.
		SpringPanel.Begin(panel.cachedGameObject, new Vector3(0, 368, 0), 6);
	}
	// 스크롤 아이템 갱신
	void Update_ScrollItem() {
		for (int i = 0; i < m_lstShop_ScrollItem.Count; ++i) {
			m_lstShop_ScrollItem[i].Req_Update_GUI();
		}
	}
}
