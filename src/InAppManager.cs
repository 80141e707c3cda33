/*
 * Connects the game's shop to Unity IAP. Initialize registers nine consumable product ids with the
 * store. Req_InApp_Purchase maps a shop enum to one of those ids and starts a store purchase. The
 * store later calls ProcessPurchase, which hands off to Evt_Purchase_Success to grant the reward.
 * The item being bought is not carried by the store callback; it waits in
 * GameDataManager.instance.m_nShopItem between the request and the grant, so only one purchase can
 * be pending at a time. After a grant the pending item goes back to CashShop_None and the cash
 * shop is told. A restore path skips the store and grants directly.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Implements IStoreListener, so Unity IAP calls OnInitialized, OnInitializeFailed, ProcessPurchase
/// and OnPurchaseFailed on this instance once InitializePurchasing passes it to
/// UnityPurchasing.Initialize.
/// </summary>
public class InAppManager : MonoBehaviour, IStoreListener{

    [Header("Reference Class")]
    public CashShopManager m_cShop_Ctrl;
    public LobbyManager m_cLobbyManager;
    /// <summary>
    /// May be null; it is used only after a null check, to hide the banner when ads are removed in
    /// NORMAL mode.
    /// </summary>
    public AdmobManager m_cAdmobManager;
	/// <summary>
	/// Refreshes the coin display after a coin purchase made outside NORMAL mode.
	/// </summary>
	public ResultPupManager m_cResultPupManager;
	/// <summary>
	/// Its result popup is refreshed after a starter pack is bought outside NORMAL mode.
	/// </summary>
	public GameController m_cGameController;


	/// <summary>
	/// Holds the gold amount passed with the last request; Initialize and each completed grant set
	/// it back to 0.
	/// </summary>
	private int m_nGold;
	private bool m_bIsRestore = false;

//================Auto inapp================
	public IStoreController m_StoreController;
    
    // Returns purchasing extension for unique purchasing systems.
    public IExtensionProvider m_StoreExtensionProvider;
//================Auto inapp================

    [Header("const")]
//==================itme=====================
    const string buy_coin      = "buy_coin";
    /// <summary>
    /// Each id has to match a product id set up in the store; the same strings are registered in
    /// InitializePurchasing and accepted in ProcessPurchase.
    /// </summary>
    const string click_continue = "click_continue";
    const string double_coin  = "double_coin";
    const string hint_ticket  = "hint_ticket";
    const string perfectup_ticket = "perfectup_ticket";
    const string all_mode = "all_mode";
    const string water_speed  = "water_speed";
    const string remove_ads   = "remove_ads";
    const string starter_pack = "starter_pack";

    /// <summary>
    /// Shown for three seconds by ShowGoldEffect.
    /// </summary>
    public GameObject m_GoldEffect;
//==================itme=====================


	// Use this for initialization
	public void Initialize () {
        // With the pending item at CashShop_None, a later ProcessPurchase callback grants nothing,
        // because no case in Evt_Purchase_Success matches it.
        GameDataManager.instance.m_nShopItem = Enum.SHOP.CashShop_None;
        Debug.Log("[water2glass!]m_nshop5 : " + GameDataManager.instance.m_nShopItem.ToString());
		m_nGold = 0;
        // Store setup runs only while no controller exists; once OnInitialized has run, calling
        // this again only resets the pending state.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
            
	}

//////////////////////////////////////////////////
	public void Req_InApp_Purchase(Enum.SHOP nShopItem, int nAbresive, int nGold, bool isRestore = false) {
        Debug.Log("[water2glass!]req_inapp_purchase : " + nShopItem.ToString());
		m_bIsRestore = isRestore;
        // Stored globally because ProcessPurchase picks the reward from this value, not from the
        // product the store reports.
        GameDataManager.instance.m_nShopItem = nShopItem;
        Debug.Log("[water2glass!]m_nshop1 : " + GameDataManager.instance.m_nShopItem.ToString());
        m_nGold = nGold;


        // An enum value with no case here, such as CashShop_None, starts no purchase but still
        // stays in m_nShopItem.
        switch (GameDataManager.instance.m_nShopItem)
        {
            case Enum.SHOP.CashShop_Remove_Ads:
                Req_BuyItem(remove_ads);
                break;

            case Enum.SHOP.Starter_Package:
                Req_BuyItem(starter_pack);
                break;

            case Enum.SHOP.CashShop_Coin:
                Req_BuyItem(buy_coin);
                break;

            case Enum.SHOP.CashShop_Hint:
                Req_BuyItem(hint_ticket);
                break;

            case Enum.SHOP.CashShop_Perpect_Up:
                Req_BuyItem(perfectup_ticket);
                break;

            case Enum.SHOP.CashShop_Double_Coin:
                Req_BuyItem(double_coin);
                break;

            case Enum.SHOP.CashShop_Water_Speed:
                Req_BuyItem(water_speed);
                break;

            case Enum.SHOP.CashShop_Unlock_Mode:
                Req_BuyItem(all_mode);
                break;
            case Enum.SHOP.CashShop_Click_Cointinue:
                Req_BuyItem(click_continue);
                break;


            default:
                break;
        }
	}

	/// <summary>
	/// Grants at once through the same Evt_Purchase_Success path, without contacting the store.
	/// </summary>
	public void Req_InApp_RestorePurchase(Enum.SHOP nShopItem, int nAbresive, int nGold)
	{
        GameDataManager.instance.m_nShopItem = nShopItem;
        Debug.Log("[water2glass!]m_nshop2 : " + GameDataManager.instance.m_nShopItem.ToString());
		m_nGold = nGold;
		Evt_Purchase_Success ();
	}
//////////////////////////////////////////////////////
	public void StopBuyWaterEffect()
	{
        // ShowGoldEffect's Invoke calls this by its string name, so renaming the method breaks
        // that timer.
        m_GoldEffect.SetActive(false);
	}

    public void ShowGoldEffect()
    {
		m_GoldEffect.SetActive (true);

        // Invoke finds the method by name and runs it after 3 seconds; calling again before then
        // schedules a second hide.
        Invoke("StopBuyWaterEffect", 3.0f);
	}

    public void Evt_Purchase_Success()
    {
        Debug.Log("[water2glass!]success purchase");


        // Any exception while granting is only logged. The reset of m_nShopItem and the shop
        // notification below are then skipped.
        try
        {
            Debug.Log("[water2glass!]success purchase mitem : " + GameDataManager.instance.m_nShopItem);

			// The reward comes from the pending item set by Req_InApp_Purchase or
			// Req_InApp_RestorePurchase.
			switch (GameDataManager.instance.m_nShopItem)
			{
				case Enum.SHOP.CashShop_Remove_Ads:
                    // Records the removal as a ticket value of 1; the banner is hidden at once
                    // only in NORMAL mode.
                    GameDataManager.instance.SetAdsTicket(1);
					if( GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL &&
						m_cAdmobManager != null)
					{
						m_cAdmobManager.Req_Hide_Banner();
					}
					break;

				case Enum.SHOP.Starter_Package:
					if( GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL )
					{
						// Adds 500 coins, 20 hint tickets and 20 perfect-up tickets; for example,
						// 100 coins and 3 hint tickets become 600 and 23.
						GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + 500 );
                        GameDataManager.instance.SetHintTicket(GameDataManager.instance.GetHintTicket() + 20);
					   	GameDataManager.instance.SetPerpectTicket(GameDataManager.instance.GetPerpectTicket() + 20);
                    }
					else
					{
						GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + 500 );
                        GameDataManager.instance.SetHintTicket(GameDataManager.instance.GetHintTicket() + 20);
                        GameDataManager.instance.SetPerpectTicket(GameDataManager.instance.GetPerpectTicket() + 20);
						// Outside NORMAL mode the result popup's coin text is refreshed so it
						// shows the new balance.
						m_cGameController.m_cResultPupManager.SetCurCoin ();
                    }
					break;

				case Enum.SHOP.CashShop_Coin:
					if( GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL )
					{
						// Adds 1500 coins; for example, a balance of 200 becomes 1700.
						GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + 1500 );
                    }
					else
					{   
						if(m_cGameController == null)
						{
							Debug.Log("[water2glass!]m_cResultPupManager is null!!");
						}

						GameDataManager.instance.setMyCoin( GameDataManager.instance.getMyCoin() + 1500 );
						// Refreshes the result popup so the added coins show outside NORMAL mode.
						m_cResultPupManager.SetCurCoin ();
					}
					break;

				case Enum.SHOP.CashShop_Hint:
					if( GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL )
					{
                        // Hint and perfect-up packs add 50 tickets in either mode; for example, 5
                        // hints become 55.
                        GameDataManager.instance.SetHintTicket(GameDataManager.instance.GetHintTicket() + 50);
                    }
					else 
					{
                        GameDataManager.instance.SetHintTicket(GameDataManager.instance.GetHintTicket() + 50);
					}
					break;

				case Enum.SHOP.CashShop_Perpect_Up:
					if( GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL )
					{
                        GameDataManager.instance.SetPerpectTicket(GameDataManager.instance.GetPerpectTicket() + 50);
					}
					else 
					{
                        GameDataManager.instance.SetPerpectTicket(GameDataManager.instance.GetPerpectTicket() + 50);
                    }

					break;

                case Enum.SHOP.CashShop_Double_Coin:
                    if( GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL )
                    {
	                    // Double coin and water speed are both stored as a value of 1 in either
	                    // mode.
	                    GameDataManager.instance.SetDoubleCoin(1);
                    }
                    else 
                    {
                        GameDataManager.instance.SetDoubleCoin(1);
                    }
                    break;

				case Enum.SHOP.CashShop_Water_Speed:
					if (GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL)
					{
                        GameDataManager.instance.Set_Buy_GameSpeed(1);
					}
					else 
					{
                        GameDataManager.instance.Set_Buy_GameSpeed(1);
					}


					break;


				case Enum.SHOP.CashShop_Unlock_Mode:
					if (GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL)
					{
						// Unlocks modes 1 and 2; in NORMAL mode the lobby's mode buttons are then
						// re-initialized if a lobby is attached.
						GameDataManager.instance.setUnlockMode(1);
						GameDataManager.instance.setUnlockMode(2);


	                    if( m_cLobbyManager != null )
	                    {
							m_cLobbyManager.InitModeBtns ();
	                    }
					}
					else 
					{
						GameDataManager.instance.setUnlockMode(1);
                        GameDataManager.instance.setUnlockMode(2);
					}

					break;

				case Enum.SHOP.CashShop_Click_Cointinue:
					if (GameDataManager.instance.cur_mode == Enum.GAME_MODE.NORMAL)
					{
						// Starts the continue through the GameController singleton, not the
						// m_cGameController field, in either mode.
						GameController.instance.Start_Rellay();
					}
					else 
					{
						GameController.instance.Start_Rellay();
					}

					break;
			}

			// Clearing the pending item means a repeated callback finds no matching case and
			// grants nothing.
			GameDataManager.instance.m_nShopItem = Enum.SHOP.CashShop_None;
            Debug.Log("[water2glass!]m_nshop4 : " + GameDataManager.instance.m_nShopItem.ToString());

			m_nGold = 0;
            // Lets the cash shop react after the reward has been applied.
            m_cShop_Ctrl.Evt_Purchase_Success();

        }
        catch (System.Exception bubu)
        {
            Debug.Log("[water2glass!]purchase exetion : " + bubu);
        }


    }



//===================================new inapp==============================
    public void InitializePurchasing()
    {
        // Returns early once both store objects are set, so the product list is registered only
        // once.
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // AddProduct() 두번째 Param은 ProductType
        // Consumable: 소모품, NonConsumable: 비소모품 Subscription: 일정기간 구독 아이템
        builder.AddProduct(remove_ads, ProductType.Consumable);
        // All nine ids are registered as Consumable, so each can be bought again after its
        // purchase completes.
        builder.AddProduct(starter_pack, ProductType.Consumable);
        builder.AddProduct(buy_coin, ProductType.Consumable);
        builder.AddProduct(hint_ticket, ProductType.Consumable);
        builder.AddProduct(perfectup_ticket, ProductType.Consumable);
        builder.AddProduct(double_coin, ProductType.Consumable);
        builder.AddProduct(water_speed, ProductType.Consumable);
        builder.AddProduct(all_mode, ProductType.Consumable);
		builder.AddProduct(click_continue, ProductType.Consumable);


        // Initialization is asynchronous. The store later calls OnInitialized or
        // OnInitializeFailed on this object, and BuyProductID ignores requests made before then.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references come from OnInitialized; until it runs, every purchase request is
        // dropped.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

//===============================================================================

    public void Req_BuyItem(string id)
    {
        // An id that is not one of the registered constants finds no product, so nothing is
        // bought.
        BuyProductID(id);
    }

    void BuyProductID(string productId)
    {
        Debug.Log("[water2glass!]BuyProductID productId : " + (productId));

        try
        {
            // If the store is not ready, the request ends with no purchase and no log beyond the
            // id line above.
            if (IsInitialized())
            {
                // 특정 Product id에 대한 포찾 작업
                Product currentProduct = m_StoreController.products.WithID(productId);
                Debug.Log("[water2glass!]product : " + (currentProduct));

                //IAP 납부를 할 수 있는 상태인가 체크
                if (currentProduct != null && currentProduct.availableToPurchase)
                {
                    // Valid라면 해당 프로덕트에 대한 구매 진행
                    m_StoreController.InitiatePurchase(currentProduct);

                }

            }
        }
        catch (System.Exception bubu)
        {
            // Only the product id is logged, not the exception itself.
            Debug.Log("[water2glass!]BuyProductID Exeption productId : " + productId);
        }

    }


//===========================inapp delegate===========================//
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Storing both makes IsInitialized true, which lets BuyProductID proceed.
        this.m_StoreController = controller;
        this.m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Leaves both store references null, so IsInitialized stays false and purchases do nothing;
    /// Initialize can then try InitializePurchasing again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The product id only decides whether a grant happens. What is granted comes from
        // m_nShopItem, so it depends on Req_InApp_Purchase having set that item for this purchase.
        if (string.Equals(args.purchasedProduct.definition.id, remove_ads, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, starter_pack, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, buy_coin, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, hint_ticket, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, perfectup_ticket, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, double_coin, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, water_speed, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, all_mode, System.StringComparison.Ordinal) ||
            string.Equals(args.purchasedProduct.definition.id, click_continue, System.StringComparison.Ordinal) 
            )
        {
            Debug.Log("[water2glass!]before success mitem : " + GameDataManager.instance.m_nShopItem.ToString());
            Evt_Purchase_Success();

        }

        // Returning Complete tells Unity IAP the purchase is finished, even for unknown ids that
        // granted nothing, so the store does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    // 구매 실패시, 실패 사유와 함께 호출되는 delegate
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
		// A failure only logs; m_nShopItem keeps the requested item until the next request or
		// Initialize.
		Debug.Log("[water2glass!]OnPurchaseFailed Excetion Product : " + product);
	    Debug.Log("[water2glass!]OnPurchaseFailed Excetion : " + failureReason);
    }
}
//===========================inapp delegate===========================//
