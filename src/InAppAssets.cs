using UnityEngine;
using Soomla;
using Soomla.Store;

public class InAppAssets : IStoreAssets
{
	public const string TYCOON_CURRENCY_ITEM_ID = "currency_gems";
	//############ virtual currency ################
	public static VirtualCurrency GEM_CURRENCY = new VirtualCurrency (
		"Gem",									  // name
		"",										   // description
		TYCOON_CURRENCY_ITEM_ID					         // item id
		);
	
	//############ virtual currency packs ################
	public static string REMOVE_ADS_PRODUCT_ID = "kingpoppuzzle.removead";
	public static string THREE_MAGIC_HATS = "kingpoppuzzle.3_magic_hats";
	/// <summary>
	/// Buying this pack adds 3 gems, at 0.99. The item id is also the market product id.
	/// </summary>
	public static VirtualCurrencyPack THREE_MAGIC_HATS_PACK = new VirtualCurrencyPack (
		"3 Magic Hats",                                   // name
		"3 Magic Hats",    // description
		THREE_MAGIC_HATS,                          // item id
		3,                                          // number of currencies in the pack
		TYCOON_CURRENCY_ITEM_ID,                    // the currency associated with this pack
		new PurchaseWithMarket(THREE_MAGIC_HATS, 0.99));             // purchase type
	/// <summary>
	/// A lifetime good is bought once and kept. Its id is also the market product id that
	/// ButtonNoAds buys.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"Remove All Ads",    								 // name
		"Remove All Ads!",  								        // description
		REMOVE_ADS_PRODUCT_ID,							          // item id
		new PurchaseWithMarket(REMOVE_ADS_PRODUCT_ID, 1.99));	    // the way this virtual good is purchased
	/** IStoreAssets **/
	
	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] { 
			GEM_CURRENCY
		};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] { 
			NO_ADS_LTVG,
		};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {
			THREE_MAGIC_HATS_PACK,
		};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] {
		};
	}
}
