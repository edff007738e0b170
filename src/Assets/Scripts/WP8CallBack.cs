using System;

// the game's side of the platform bridge
public static class WP8CallBack
{
	// raised for the platform host
	public static event Action<string> OnPurchase;
	public static event Action<string> OnQueryPrice;
	public static event Action<string> OnOpenUrlRate;

	public static void Purchase(string productID)
	{
		if (ManagerGeneral.isAndroid)
		{
			Soomla.Store.StoreInventory.BuyItem(productID);
		}
		else if (OnPurchase != null)
		{
			OnPurchase(productID);
		}
	}

	// the price comes back through PanelShop.ObtainPriceInfo
	public static void QueryPrice(string productID)
	{
		if (OnQueryPrice != null)
		{
			OnQueryPrice(productID);
		}
	}

	public static void FireOpenUrlRate(string url)
	{
		if (OnOpenUrlRate != null)
		{
			OnOpenUrlRate(url);
		}
	}
}
