using UnityEngine;

namespace Soomla.Store.Example
{
	/// <summary>
	/// Every pack below names "CurrencyGold" as its currency, which must stay equal to
	/// CurrencyGold's item id or the packs lose their currency.
	/// </summary>
	public class AndroidStoreAssets : IStoreAssets {
		
		/** Static Final Members **/
		public const string TURN_GREEN_NONCOINS_PRODUCT_ID = "turn_green";

		/** Static members **/
		public static VirtualCurrency CurrencyGold = new VirtualCurrency(
			"Gold",										// name
			"gold coins",									// description
			"CurrencyGold"										// item id
		);
		
		public static VirtualCurrencyPack badge10 = new VirtualCurrencyPack(
			"+10 Badges",									    // name
			"",         										// description
			"badge10",											// item id
			10,													// number of currencies in the pack
			"CurrencyGold",										// the currency associated with this pack
			new PurchaseWithMarket("android.zombiegunman.badge10", 0.99)	// the way this pack is purchased
		);

		public static VirtualCurrencyPack badge25 = new VirtualCurrencyPack(
			"+25 Badges",									    // name
			"", 		        							    // description
			"badge25",				            				// item id
			25,													// number of currencies in the pack
			"CurrencyGold",										// the currency associated with this pack
			new PurchaseWithMarket("android.zombiegunman.badge25", 1.99)	// the way this pack is purchased
		);

		public static VirtualCurrencyPack badge50 = new VirtualCurrencyPack(
			"+50 Badges",									    // name
			"",    							// description
			"badge50",											// item id
			50,													// number of currencies in the pack
			"CurrencyGold",										// the currency associated with this pack
			new PurchaseWithMarket("android.zombiegunman.badge50", 3.29)	// the way this pack is purchased
		);
		
		/** IStoreAssets implementation **/
		
		public int GetVersion() {
			return 1;
		}
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{CurrencyGold};
		}
		
		public VirtualGood[] GetGoods() {
			// Returns empty arrays rather than null when no goods or categories are defined.
			return new VirtualGood[]{};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			// Each pack listed here must refer to a currency returned by GetCurrencies.
			return new VirtualCurrencyPack[]{badge10, badge25, badge50};
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}
	}
}
