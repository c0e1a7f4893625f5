// Stand-in for the OpenIAB billing plug-in (OnePF): there is no store here, so every purchase fails, unpaid.
// Only a test's own call to OpenIABEventManager.TestPurchaseSucceeded raises a success.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }
	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames, availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }

	public class Purchase
	{
		public string Sku;
		public override string ToString() => "purchase " + Sku;
	}

	public class Inventory
	{
		/// <summary>
		/// Nothing ever adds to this map here, so no sku is ever owned.
		/// </summary>
		readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();
		public bool HasPurchase(string sku) => purchases.ContainsKey(sku);
		public Purchase GetPurchase(string sku) => purchases[sku];
	}

	public static class OpenIABEventManager
	{
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		internal static void Fail(int code, string message) => purchaseFailedEvent?.Invoke(code, message);
		public static void TestPurchaseSucceeded(Purchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
		/// <summary>
		/// The store argument is ignored, so each sku keeps one mapping, where OpenIAB keeps a
		/// mapping per store.
		/// </summary>
		public static void mapSku(string sku, string store, string storeSku) => skus[sku] = storeSku;
		public static void init(Options o) => Console.WriteLine("billing: init " + string.Join(",", o.availableStoreNames));
		public static void queryInventory(string[] skus) => Console.WriteLine("billing: query " + string.Join(",", skus));
		public static void purchaseProduct(string sku, string payload)
		{
			Console.WriteLine("billing: buy " + sku);
			OpenIABEventManager.Fail(1, "no store on this device: " + sku + " not paid");
		}
		public static void consumeProduct(Purchase purchase) => Console.WriteLine("billing: consume " + purchase.Sku);
	}
}
