// Stand-in for the Soomla Store billing plug-in (Soomla.Store): the item types keep what their
// constructors are given, and SoomlaStore keeps the assets that it is handed. There is no market here:
// nothing can be bought, and nothing ever answers paid.
namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public static class SoomlaStore {
		public static IStoreAssets StoreAssets { get; private set; }

		public static void Initialize (IStoreAssets storeAssets) {
			StoreAssets = storeAssets;
		}
	}

	public abstract class PurchaseType {
	}

	public class PurchaseWithMarket : PurchaseType {
		public readonly string ProductId;
		public readonly double Price;

		public PurchaseWithMarket (string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public abstract class VirtualItem {
		public readonly string Name, Description, ItemId;

		protected VirtualItem (string name, string description, string itemId) {
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId) {
		}
	}

	public abstract class VirtualGood : VirtualItem {
		public readonly PurchaseType PurchaseType;

		protected VirtualGood (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	/// <summary>A good bought once and kept.</summary>
	public class LifetimeVG : VirtualGood {
		public LifetimeVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) {
		}
	}

	public class VirtualCurrencyPack : VirtualItem {
		public readonly int CurrencyAmount;
		public readonly string CurrencyItemId;
		public readonly PurchaseType PurchaseType;

		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base (name, description, itemId) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCategory {
	}
}
