using Soomla.Store;

/// <summary>
/// The store's catalogue: the coins, each gate and livery of the airport as a lifetime item priced
/// in coins (the free gates and the default liveries, ids ending in "_0", at 0), and a coin pack
/// sold for real money.
/// </summary>
public class IAPAssets : IStoreAssets {
	public static VirtualCurrency COINS = new VirtualCurrency("Coins", string.Empty, "currency_coins");

	public int GetVersion() { return 1; }
	public VirtualCurrency[] GetCurrencies() { return new VirtualCurrency[] { COINS }; }
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {
			item("gate_01", 0), item("gate_02", 0), item("gate_03", 1500),
			item("e190_0", 0), item("e190_1", 400),
			item("a320_0", 0), item("a320_1", 600),
			item("b747_0", 0), item("b747_1", 900)
		};
	}
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] { new VirtualCurrencyPack("1000 Coins", string.Empty, "coins_1000", 1000, COINS.ID, new PurchaseWithMarket("coins_1000", 0.99)) };
	}
	public VirtualCategory[] GetCategories() { return new VirtualCategory[0]; }

	static VirtualGood item(string id, int price) {
		return new LifetimeVG(id, string.Empty, id, new PurchaseWithVirtualItem(COINS.ID, price));
	}
}
