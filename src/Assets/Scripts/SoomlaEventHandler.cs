using Soomla.Store;

public class SoomlaEventHandler
{
	public SoomlaEventHandler()
	{
		// once, however many times the scene starts
		StoreEvents.OnMarketPurchase -= OnMarketPurchase;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
	}

	// a paid pack gives its badges
	public static void OnMarketPurchase(PurchasableVirtualItem item)
	{
		VirtualCurrencyPack pack = item as VirtualCurrencyPack;
		if (pack != null)
		{
			IAP.PurchaseBadge(pack.CurrencyAmount);
		}
	}
}
