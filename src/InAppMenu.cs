/*
 * Handles in-app purchases through OpenIAB. InappFtn stores the chosen item in the
 * "currentlyPurchasedItem" preference and starts the purchase, and the success event reads that
 * preference back to grant the item. A name containing "remove_ads" turns off ads through the
 * "bundlePurchase" flag. Other names are parsed for a number, and when they contain "coin", that
 * number times 1000 is added to the saved cash. A static flag limits store setup and event
 * subscription to the first instance, which is kept across scene loads.
 */
using UnityEngine;
using OnePF;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class InAppMenu : MonoBehaviour {
	private const string SKU = "sku";
	public string PublicKey;
	private Inventory _inventory;
	private string currentObjectName;
	private string getObject;
	private int noOfItemPurchased;
		
		// Use this for initialization
		void Start () {
	// OnEnable runs before Start, so the first instance subscribes to purchase events while this
	// flag is still true. Later copies find it false and neither subscribe nor initialise the
	// store.
	if (initializeOnce) {
			initializeOnce = false;
			DontDestroyOnLoad(this);

			OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);
			var options = new Options {
				verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
				prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
				availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
				storeKeys = new Dictionary<string, string> {
					{OpenIAB_Android.STORE_GOOGLE, PublicKey}
				},
				storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
			};
			OpenIAB.init(options);
		}
	}

	private void OnEnable() {
		if (initializeOnce) {
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		}
	}

	private void OnDisable() {
		if (initializeOnce) {
			OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		}
	}

	private void purchaseSucceededEvent(Purchase purchase) {
		Debug.Log("purchaseSucceededEvent: " + purchase);
		//verify the bought item
		verify();
		//update the inventory
		query();
	}
	
	private void purchaseFailedEvent(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}
	
	public void query(){
			OpenIAB.queryInventory(new[]{SKU});
	}
	
	private static bool initializeOnce = true;
	
	
	void verify()
	{
		if(PlayerPrefs.GetString("currentlyPurchasedItem").Contains("remove_ads"))
		{
			PlayerPrefs.SetString("bundlePurchase","true");
			AdsManager.Instance.hideBanner();
		}
		else
		{
			getObject = PlayerPrefs.GetString("currentlyPurchasedItem");
			// Takes the first run of digits in the item name. For example, a coin item named with
			// 5 gives 5 × 1000 = 5000 added cash.
			getObject =Regex.Match(getObject,@"\d+").Value;
			noOfItemPurchased = int.Parse(getObject );
				print ("cash:  " +PlayerPrefs.GetString("currentlyPurchasedItem")+"  "+ noOfItemPurchased);
			if(PlayerPrefs.GetString("currentlyPurchasedItem").Contains("coin"))
			{
				GameObject.Find("store/Coins video").GetComponent<storeControls>().coinsPurchased();
				noOfItemPurchased = noOfItemPurchased * 1000;
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+noOfItemPurchased);
				PlayerPrefs.Save();
			}
			Consume(PlayerPrefs.GetString("currentlyPurchasedItem"));	
		}
	}
	
	public void Consume(string sku) {
		// Nothing is consumed unless the inventory is set and holds a purchase for that item.
		if (_inventory != null && _inventory.HasPurchase(sku)) {
			OpenIAB.consumeProduct(_inventory.GetPurchase(sku));
		}
	}
	
	public void InappFtn(string objectName)
	{

		currentObjectName= objectName;
		// verify reads the item from this preference, not from the purchase passed to the success
		// event, so it is saved before the purchase starts.
		PlayerPrefs.SetString("currentlyPurchasedItem",currentObjectName);
		PlayerPrefs.Save();
		OpenIAB.purchaseProduct(currentObjectName, string.Empty);
	}
}
