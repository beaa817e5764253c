using UnityEngine;
using Soomla.Store;

public class SoomlaIAPScript : MonoBehaviour, IStoreAssets
{

	/// <summary>
	/// Hands the store its items once a run; the flag outlives scene reloads.
	/// </summary>
	void Start () {
		if (!GameConstants.soomlaInit) {
			SoomlaStore.Initialize (this);
			GameConstants.soomlaInit = true;
		}
	}

	/// <summary>
	/// Soomla compares this number to detect changed store assets, so raise it whenever the item
	/// definitions change.
	/// </summary>
	public int GetVersion() {
		return 0;
	}


	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{COINS};
	}

	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{NO_ADS_LTVG};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{COINS10};
	}

	public VirtualCategory[] GetCategories() {
		// No categories are defined, so an empty array is returned rather than null.
		return new VirtualCategory[]{};
	}


	/** static data definition **/
	public static string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
	public static string COINS_ID = "coins_id";

	public static string COINS_PACK10_ID = "coins10_ID";

	/// <summary>
	/// Lifetime good: bought once and kept. The market product id must match the one registered in
	/// the app store listing; 2.99 is only the displayed price.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"Unlock All Cars",
		"Lets unlock everything and have more fun with this game!",
		NO_ADS_LIFETIME_PRODUCT_ID,           // product id
		new PurchaseWithMarket("com.games.edge.car.drivingschool2017.unlockall", 2.99));

	public static VirtualCurrency COINS = new VirtualCurrency(
		"Coins",
		"My Coins",
		COINS_ID
	);

	/// <summary>
	/// One purchase of this pack credits 10 units of the COINS currency, linked through COINS_ID.
	/// </summary>
	public static VirtualCurrencyPack COINS10 = new VirtualCurrencyPack(
		"10 Pack",                                   // name
		"10 coins",                                  // description
		COINS_PACK10_ID,                           // item id
		10,                                         // number of currency units
		COINS_ID,                                  // the currency associated with this pack
		new PurchaseWithMarket("com.game.pack10", 0.99));
}
