namespace Enum
{
	// The lobby is named NORMAL, STOP and LOBBY by different callers; they are one value.
	public enum GAME_MODE { NORMAL = 0, STOP = NORMAL, LOBBY = NORMAL, INGAME }

	public enum SHOP
	{
		CashShop_None,
		CashShop_Remove_Ads,
		Starter_Package,
		CashShop_Coin,
		CashShop_Hint,
		CashShop_Perpect_Up,
		CashShop_Double_Coin,
		CashShop_Water_Speed,
		CashShop_Unlock_Mode,
		CashShop_Click_Cointinue,
	}

	public enum WATER_SPEED { SLOW, NORMAL, FAST }
}

public enum myGameType { half = 0, pair = 1, measure = 2 }

public enum myComboType { miss, good, greate, perpect }

public enum adsType { perfectUp, relay, getcoin }

public enum myUseType { pausePup, ApplyPup }

// Unlock levels: STANDARD opens the half mode button, HALF opens the measure mode button too.
public enum Mode { STANDARD = 1, HALF = 2 }

public enum Achie { standard_L15, standard_L30, standard_L50, standard_L105, standard_S15, standard_S30, standard_S50, standard_S105 }
