/*
 * Sells the unlock-all-guns product from two buttons, using the same Prime31 billing flow as
 * Store_RS but querying and handling only that one product ID. Start takes the GunSelection on the
 * same GameObject and then subscribes to the static billing events. A purchase, or an owned item
 * from the inventory, sets the full gun string, saves it and calls CheckGunsStatus on
 * GunSelection. OnDestroy removes the subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using AppodealAds.Unity.Api;

public class UnlockALLLevelsAndGuns : MonoBehaviour {
public GUITexture Btn_Buy_UnlockAllSidePopUp;
public GUITexture Btn_Buy_UnlockAll;
	public GunSelection _guns;
	// Use this for initialization
	void Start () {
		// Replaces any value set in the inspector. GunSelection must be on this GameObject,
		// because both success handlers call CheckGunsStatus on it.
		_guns=GetComponent<GunSelection>();
		checkLocks();
		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init( key );
		
		// The sources are static, so if a Store_RS is also live, both objects receive every event.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		string[] skus = new string[ 1 ] {
		
			"com.integer.americansniperassassin.unlockallguns"
		};
		// Only the unlockallguns product is queried, so the inventory result holds at most that
		// product.
		GoogleIAB.queryInventory( skus );
		
		checkLocks();
	}
	private void Update()
	{
		
		// Only a left-button press counts, and presses are ignored while the more-games view is
		// showing.
		if (Input.GetMouseButtonDown(0) &&!WebViewTest.ismoreGamesShowing)
		{
			
			
			MovementControl(Input.mousePosition);
			
		}
	}

	/// <summary>
	/// Both buttons buy unlockallguns. Unlike Store_RS, only activeInHierarchy is checked, not the
	/// enabled flag.
	/// </summary>
	private void MovementControl(Vector2 position)
	{
	
		
		
		if (Btn_Buy_UnlockAll!=null) {
			if (Btn_Buy_UnlockAll.GetScreenRect().Contains(position)&&Btn_Buy_UnlockAll.gameObject.activeInHierarchy) {
				GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.unlockallguns", "payload that gets stored and returned");
				print("Btn_Buy_unlockalllevels Is Released");
				
			}
		}
		if (Btn_Buy_UnlockAllSidePopUp!=null) {
			if (Btn_Buy_UnlockAllSidePopUp.GetScreenRect().Contains(position)&&Btn_Buy_UnlockAllSidePopUp.gameObject.activeInHierarchy) {
				GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.unlockallguns", "payload that gets stored and returned");
				print("Btn_Buy_unlockalllevels Is Released");
				
			}
		}

	}
	

	
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Check if its UnlockAllGuns
		if (purchase.productId == "com.integer.americansniperassassin.unlockallguns") {
			
			StaticVariables._unlockedGuns = "1_1_1_1_1_1";
			PlayerPrefs.SetString ("UnlockedGuns", StaticVariables._unlockedGuns);
			// Lets GunSelection refresh its guns from the new state.
			_guns.CheckGunsStatus();

			
		}
		
		checkLocks ();
	}
	
	void OnDestroy()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}

	/// <summary>
	/// Queries the single product again after any failure.
	/// </summary>
	private void purchaseFailedEvent( string error, int errorcode )
	{
		string[] skus2 = new string[1] {
			"com.integer.americansniperassassin.unlockallguns"
		};
		GoogleIAB.queryInventory( skus2 );
	}
	
	/// <summary>
	/// Query failures are ignored.
	/// </summary>
	private void queryInventoryFailedEvent( string error )
	{
		
	}
	
	
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		// Logs both lists, then applies unlockallguns if it is among the owned purchases.
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		foreach (GooglePurchase p in purchases) {
			
			// Check if its UnlockAllGuns
			if (p.productId == "com.integer.americansniperassassin.unlockallguns") {
				
				StaticVariables._unlockedGuns = "1_1_1_1_1_1";
				PlayerPrefs.SetString ("UnlockedGuns", StaticVariables._unlockedGuns);
				_guns.CheckGunsStatus();
				
			}
			
		}
		checkLocks ();
		
	}
	
	/// <summary>
	/// The body is empty, so the calls in Start and in the handlers change nothing.
	/// </summary>
	private void checkLocks()
	{
	}

}
