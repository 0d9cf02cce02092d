// Stand-in for the Soomla store plug-in (Soomla.Store), a billing service that can't run here:
// it keeps the catalogue, and the market always answers unpaid (the purchase is cancelled).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store {

public interface IStoreAssets {
	int GetVersion();
	VirtualCurrency[] GetCurrencies();
	VirtualGood[] GetGoods();
	VirtualCurrencyPack[] GetCurrencyPacks();
	VirtualCategory[] GetCategories();
}

public class VirtualCurrency {
	/// <summary>
	/// This stub's item constructors drop every argument except the item id, which only the
	/// purchasable items keep. Soomla's own items keep the name, description, amounts and price.
	/// </summary>
	public VirtualCurrency(string name, string description, string itemId) {}
}

public class PurchaseWithMarket {
	public PurchaseWithMarket(string productId, double price) {}
}

public class PurchasableVirtualItem {
	public string ItemId;
	public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
}

public class VirtualCurrencyPack : PurchasableVirtualItem {
	public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType) : base(itemId) {}
}

public class VirtualGood : PurchasableVirtualItem {
	public VirtualGood(string itemId) : base(itemId) {}
}

public class LifetimeVG : VirtualGood {
	public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(itemId) {}
}

public class VirtualCategory {}

public static class StoreEvents {
	public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
	public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
	public static Action OnSoomlaStoreInitialized;
}

public static class SoomlaStore {
	internal static PurchasableVirtualItem[] catalogue;
	public static void Initialize(IStoreAssets assets) {
		catalogue = assets.GetGoods().Concat<PurchasableVirtualItem>(assets.GetCurrencyPacks()).ToArray();
		if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
	}
}

public static class StoreInventory {
	// No payment can be made here: the market cancels every purchase.
	public static void BuyItem(string itemId) {
		PurchasableVirtualItem item = SoomlaStore.catalogue.First(i => i.ItemId == itemId);
		Console.WriteLine("store: " + itemId + " not paid");
		if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(item);
	}
}

}
