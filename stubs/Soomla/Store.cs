// Stand-in for the Soomla store (namespace Soomla.Store): not Soomla, only what this game calls.
// It keeps the assets it is given and looks items up by id; the market answers unpaid
// (no purchase, no event) unless a test's own call makes it pay (Market.SetPaying).
using System;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		public VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) {}
	}

	public class PurchaseType {}

	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {}
	}

	public class VirtualCategory {}

	public static class SoomlaStore
	{
		public static bool Initialized;
		static IStoreAssets assets;

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			Initialized = true;
		}

		public static void StartIabServiceInBg() {}

		// the pack or good with that item id, null when unknown
		public static PurchasableVirtualItem GetItem(string itemId)
		{
			if (assets == null)
				return null;
			foreach (VirtualCurrencyPack pack in assets.GetCurrencyPacks())
				if (pack.ItemId == itemId)
					return pack;
			foreach (VirtualGood good in assets.GetGoods())
				if (good.ItemId == itemId)
					return good;
			return null;
		}
	}

	// the market: unpaid unless a test's own call makes it pay
	public static class Market
	{
		static bool isPaying;

		public static void SetPaying(bool paying)
		{
			isPaying = paying;
		}

		public static bool Pays()
		{
			return isPaying;
		}
	}

	public static class StoreEvents
	{
		public static event Action<PurchasableVirtualItem> OnMarketPurchase;

		internal static void FireMarketPurchase(PurchasableVirtualItem item)
		{
			if (OnMarketPurchase != null)
				OnMarketPurchase(item);
		}
	}

	public static class StoreInventory
	{
		// asks the market for the item; the purchase event follows only when it is paid
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = SoomlaStore.GetItem(itemId);
			if (item != null && Market.Pays())
				StoreEvents.FireMarketPurchase(item);
		}
	}
}
