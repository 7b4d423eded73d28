using Soomla.Store;

public class MyStoreAssets : IStoreAssets {

	/// <summary>
	/// Soomla compares this number with the one it stored to decide whether to reload the
	/// catalogue, so raise it whenever any item below changes.
	/// </summary>
	public int GetVersion() {
		return 1;
	}

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{coinVC};
    }

	public VirtualGood[] GetGoods() {
		return new VirtualGood[] { continueVG, noAdsVG };
	}


	/** Virtual Currency Packs **/

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		// The order here is the order the packs are listed in.
		return new VirtualCurrencyPack[]  { coinPackage1VCP, coinPackage2VCP, coinPackage3VCP, coinPackage4VCP, coinPackage5VCP };
	}

	/// <summary>
	/// No categories are defined, so an empty array is returned rather than null.
	/// </summary>
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}

	/** Static Final Members **/
	public static VirtualCurrency coinVC = new VirtualCurrency(
		"Coin",												// Name
		"Coin",									            // Description
		"Coin"												// Item ID
	);

	/// <summary>
	/// Static fields initialise in text order, so coinVC must stay above the packs that read its
	/// ItemId.
	/// </summary>
	public static VirtualCurrencyPack coinPackage1VCP = new VirtualCurrencyPack(
		"Coin Package 1",                                // Name
		"Coin Package 1",                                // Description
		"coin_package_1",                              // Item ID
        10000,                                                // Number of units
		coinVC.ItemId,                                       // The currency associated with this pack
		new PurchaseWithMarket("shootyplane_xs_coin_package", .99)  // Purchase type of this pack: 0.99 USD
		);
    public static VirtualCurrencyPack coinPackage2VCP = new VirtualCurrencyPack(
		"Coin Package 2",                                // Name
		"Coin Package 2",                                // Description
		"coin_package_2",                              // Item ID
		22000,                                                 // Number of units
		coinVC.ItemId,                                       // The currency associated with this pack
		new PurchaseWithMarket("shootyplane_s_coin_package", 1.99)  // Purchase type of this pack: 1.99 USD
		);
    public static VirtualCurrencyPack coinPackage3VCP = new VirtualCurrencyPack(
		"Coin Package 3",                                // Name
		"Coin Package 3",                                // Description
		"coin_package_3",                              // Item ID
		55000,                                                // Number of units
		coinVC.ItemId,                                       // The currency associated with this pack
		 new PurchaseWithMarket("shootyplane_m_coin_package", 4.99)  // Purchase type of this pack: 4.99 USD
		);
    public static VirtualCurrencyPack coinPackage4VCP = new VirtualCurrencyPack(
		"Coin Package 4",                                // Name
		"Coin Package 4",                                // Description
		"coin_package_4",                              // Item ID
		120000,                                                // Number of units
		coinVC.ItemId,                                       // The currency associated with this pack
		 new PurchaseWithMarket("shootyplane_l_coin_package", 9.99)  // Purchase type of this pack: 9.99 USD
		);
    /// <summary>
    /// Coins per dollar rise with size: 10000 for 0.99 is about 10100 a dollar, 250000 for 19.99
    /// about 12500.
    /// </summary>
    public static VirtualCurrencyPack coinPackage5VCP = new VirtualCurrencyPack(
		"Coin Package 5",                                // Name
		"Coin Package 5",                                // Description
		"coin_package_5",                              // Item ID
		250000,                                                // Number of units
		coinVC.ItemId,                                       // The currency associated with this pack
		 new PurchaseWithMarket("shootyplane_xl_coin_package", 19.99)  // Purchase type of this pack: 19.99 USD
		);

	/// <summary>
	/// The market product code matches the item ID here, unlike the coin packs, and must match the
	/// code registered in the app store.
	/// </summary>
	public static VirtualGood continueVG = new SingleUseVG(
		"Continue",                                // Name
		"Continue", // Description
		"continue",								// Item ID
		new PurchaseWithMarket("continue", .99f)  // Purchase type of this good: 0.99 USD
		);

	/// <summary>
	/// Declared as SingleUseVG, so each purchase adds a balance unit rather than a lasting flag;
	/// code checking for ads has to read that balance.
	/// </summary>
	public static VirtualGood noAdsVG = new SingleUseVG(
		"No Ads",                                // Name
		"No Ads", // Description
		"no_ads",								// Item ID
		new PurchaseWithMarket("no_ads", 1.99f)  // Purchase type of this good: 1.99 USD
		);
}
