/*
 * Runs the in-app store through the Prime31 Google Play billing plugin. Start initializes billing,
 * subscribes four handlers to the plugin's static events and queries the inventory for eleven
 * product IDs. Clicks reach MovementControl from Update, and OnButtonClick takes numeric IDs; both
 * start purchases for product IDs. Completed purchases and owned items returned by an inventory
 * query apply rewards to the shared StaticVariables fields and save them in PlayerPrefs.
 * checkLocks then hides the buttons for what is already owned. OnDestroy removes the handlers that
 * Start added.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using AppodealAds.Unity.Api;

public class Store_RS : MonoBehaviour {
/// <summary>
/// MovementControl and checkLocks use these pack and no-ads buttons without a null check, so they
/// must be assigned.
/// </summary>
public GUITexture Btn_Buy_NoAds;
public GUITexture Btn_Buy_MiniPack;
public GUITexture Btn_Buy_BoosterPack;
public GUITexture Btn_Buy_ProPack;
public GUITexture Btn_Buy_SuperPack;
public GUITexture Btn_Buy_MegaPack;
public GUITexture Btn_Buy_UltraPack;
public GUITexture Btn_Buy_SuperSurplusPack;

/// <summary>
/// MovementControl checks these unlock buttons for null. checkLocks uses the three _Shop fields
/// directly.
/// </summary>
public GUITexture Btn_Buy_UnlockAllLevels;
public GUITexture Btn_Buy_UnlockAllSidePopUpLevels;

public GUITexture Btn_Buy_UnlockAllLevels_Shop;
public GUITexture Btn_Buy_UnlockAllGuns_Shop;
public GUITexture Btn_Buy_UnlockAllLevelsAndGuns_Shop;

	// Use this for initialization
	void Start () {
		// Hides buttons for products already owned, using saved state, before any billing result
		// arrives.
		checkLocks();
        string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init( key );

		// The events belong to the type GoogleIABManager, so these subscriptions stay in place
		// until OnDestroy removes them.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		// purchaseFailedEvent repeats this list, so a product added here must also be added there.
		string[] skus = new string[ 11 ] {
			"com.integer.americansniperassassin.noads",
            "com.integer.americansniperassassin.boosterpack",
            "com.integer.americansniperassassin.megapack",
            "com.integer.americansniperassassin.minipack",
            "com.integer.americansniperassassin.propack",
            "com.integer.americansniperassassin.superpack",
            "com.integer.americansniperassassin.supersurpluspack",
            "com.integer.americansniperassassin.ultrapack",
			"com.integer.americansniperassassin.unlockalllevels",
			"com.integer.americansniperassassin.unlockallguns",
			"com.integer.americansniperassassin.unlockalllevelsandguns"
		};
		// Owned items come back through queryInventorySucceededEvent, which applies them.
		GoogleIAB.queryInventory( skus );
		
		checkLocks();
	}
	private void Update()
	{

		// Only a left-button press counts. Presses are ignored while WebViewTest reports its
		// more-games view as showing, so they don't reach the store buttons.
		if (Input.GetMouseButtonDown(0) &&!WebViewTest.ismoreGamesShowing)
		{

			
			// Input.mousePosition is in screen pixels. The conversion to Vector2 drops z, which
			// matches the screen-space rects that GetScreenRect returns.
			MovementControl(Input.mousePosition);
			
		}
	}
	
		/// <summary>
		/// ID 100 calls DisableShopUI. IDs 1 to 7 buy the packs in order from minipack to
		/// supersurpluspack. Any other ID does nothing.
		/// </summary>
		public void OnButtonClick(int ButotnID)
	{
			if(ButotnID==100)
			{
				GunSelection.Instance.DisableShopUI();
			}
	if (ButotnID == 1) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.minipack", "payload that gets stored and returned");
		}
		if (ButotnID == 2) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.boosterpack", "payload that gets stored and returned");
		}
		if (ButotnID == 3) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.propack", "payload that gets stored and returned");
		}
		if (ButotnID == 4) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.superpack", "payload that gets stored and returned");
		}
		if (ButotnID == 5) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.megapack", "payload that gets stored and returned");
		}
		if (ButotnID == 6) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.ultrapack", "payload that gets stored and returned");
		}
		if (ButotnID == 7) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.supersurpluspack", "payload that gets stored and returned");
		}

	}
	/// <summary>
	/// Tests the screen position against every buy button. Each button that contains the position
	/// and is active in the hierarchy starts its own purchase, because the checks are independent
	/// ifs.
	/// </summary>
	private void MovementControl(Vector2 position)
	{
	


		// No store button reacts while the GunSelection scene is loaded.
		if(Application.loadedLevelName=="GunSelection")
		{
			return;
		}
	
		
		// activeInHierarchy is false once checkLocks or a purchase hides the button, so an owned
		// no-ads button no longer buys.
		if (Btn_Buy_NoAds.GetScreenRect().Contains(position)&&Btn_Buy_NoAds.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.noads", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		if (Btn_Buy_MiniPack.GetScreenRect().Contains(position)&&Btn_Buy_MiniPack.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.minipack", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		if (Btn_Buy_BoosterPack.GetScreenRect().Contains(position)&&Btn_Buy_BoosterPack.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.boosterpack", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		if (Btn_Buy_ProPack.GetScreenRect().Contains(position)&&Btn_Buy_ProPack.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.propack", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		if (Btn_Buy_SuperPack.GetScreenRect().Contains(position)&&Btn_Buy_SuperPack.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.superpack", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		if (Btn_Buy_MegaPack.GetScreenRect().Contains(position)&&Btn_Buy_MegaPack.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.megapack", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		if (Btn_Buy_UltraPack.GetScreenRect().Contains(position)&&Btn_Buy_UltraPack.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.ultrapack", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		if (Btn_Buy_SuperSurplusPack.GetScreenRect().Contains(position)&&Btn_Buy_SuperSurplusPack.gameObject.activeInHierarchy) {
			GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.supersurpluspack", "payload that gets stored and returned");
			print("Btn_Buy_NoAdds Is Released");
			
		}
		// These optional buttons also need the GUITexture component to be enabled, not only an
		// active GameObject.
		if (Btn_Buy_UnlockAllLevels!=null) {
			if (Btn_Buy_UnlockAllLevels.GetScreenRect().Contains(position)&&Btn_Buy_UnlockAllLevels.gameObject.activeInHierarchy&&Btn_Buy_UnlockAllLevels.enabled) {
				GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.unlockalllevels", "payload that gets stored and returned");
				print("Btn_Buy_unlockalllevels Is Released");
				
			}
		}
		if (Btn_Buy_UnlockAllSidePopUpLevels!=null) {
			if (Btn_Buy_UnlockAllSidePopUpLevels.GetScreenRect().Contains(position)&&Btn_Buy_UnlockAllSidePopUpLevels.gameObject.activeInHierarchy&&Btn_Buy_UnlockAllSidePopUpLevels.enabled) {
				// The side pop-up and the shop button buy the same unlockalllevels product as
				// Btn_Buy_UnlockAllLevels.
				GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.unlockalllevels", "payload that gets stored and returned");
				print("Btn_Buy_unlockalllevels Is Released");
				
			}
		}
		if (Btn_Buy_UnlockAllLevels_Shop!=null) {
			if (Btn_Buy_UnlockAllLevels_Shop.GetScreenRect().Contains(position)&&Btn_Buy_UnlockAllLevels_Shop.gameObject.activeInHierarchy&&Btn_Buy_UnlockAllLevels_Shop.enabled) {
				GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.unlockalllevels", "payload that gets stored and returned");
				print("Btn_Buy_unlockalllevels Is Released");
				
			}
		}
		
		
		// Buys the combined product. checkLocks hides this button only when the levels and the
		// guns are all unlocked.
		if (Btn_Buy_UnlockAllLevelsAndGuns_Shop!=null) {
			if (Btn_Buy_UnlockAllLevelsAndGuns_Shop.GetScreenRect().Contains(position)&&Btn_Buy_UnlockAllLevelsAndGuns_Shop.gameObject.activeInHierarchy&&Btn_Buy_UnlockAllLevelsAndGuns_Shop.enabled) {
				GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.unlockalllevelsandguns", "payload that gets stored and returned");
				print("Btn_Buy_unlockalllevels Is Released");
				
			}
		}
		
		if (Btn_Buy_UnlockAllGuns_Shop!=null) {
			if (Btn_Buy_UnlockAllGuns_Shop.GetScreenRect().Contains(position)&&Btn_Buy_UnlockAllGuns_Shop.gameObject.activeInHierarchy&&Btn_Buy_UnlockAllGuns_Shop.enabled) {
				GoogleIAB.purchaseProduct ("com.integer.americansniperassassin.unlockallguns", "payload that gets stored and returned");
				print("Btn_Buy_unlockalllevels Is Released");
				
			}
		}
		
	}
	

	/// <summary>
	/// Applies a completed purchase by its product ID. No-ads saves "true" under
	/// gameConfigs.NoAdsDone and hides its button, packs add score, and the unlock products set the
	/// level and gun state. Each reward is written to PlayerPrefs right after its static field
	/// changes.
	/// </summary>
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Check if its No Ads Done
			if (purchase.productId == "com.integer.americansniperassassin.noads") {
						PlayerPrefs.SetString (gameConfigs.NoAdsDone, "true");		
				
						Btn_Buy_NoAds.gameObject.SetActive (false);
						
				}

		if (purchase.productId == "com.integer.americansniperassassin.minipack") {
			// Pack amounts: minipack 10000, booster 20000, pro 30000, super 50000, mega 100000,
			// ultra 150000, supersurplus 200000. For example, a _scoreVal of 5000 plus a megapack
			// becomes 105000, which is saved under ScoreVal.
			StaticVariables._scoreVal += 10000;
			PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
			
		}
		if (purchase.productId == "com.integer.americansniperassassin.boosterpack") {
			StaticVariables._scoreVal += 20000;
			PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
			
		}
		if (purchase.productId == "com.integer.americansniperassassin.propack") {
			StaticVariables._scoreVal += 30000;
			PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
			
		}
		if (purchase.productId == "com.integer.americansniperassassin.superpack") {
			StaticVariables._scoreVal += 50000;
			PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
			
		}
		if (purchase.productId == "com.integer.americansniperassassin.megapack") {
			StaticVariables._scoreVal += 100000;
			PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
			
		}
		if (purchase.productId == "com.integer.americansniperassassin.ultrapack") {
			StaticVariables._scoreVal += 150000;
			PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
			
		}
		if (purchase.productId == "com.integer.americansniperassassin.supersurpluspack") {
			StaticVariables._scoreVal += 200000;
			PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
			
		}
	
		// Check if its unlockAllLevels
		if (purchase.productId == "com.integer.americansniperassassin.unlockalllevels")
		{
			// 15 meets the >= 15 test in checkLocks. Both level counters must reach it before the
			// unlock-levels shop button hides.
			StaticVariables._unlockedLevels =15;
			PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
			StaticVariables._unlockedLevels1 =15;
			PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
		}
		if (purchase.productId == "com.integer.americansniperassassin.unlockalllevelsandguns")
		{
			StaticVariables._unlockedLevels =15;
			PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
			StaticVariables._unlockedLevels1 =15;
			PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
			
			// Six fields of 1 separated by underscores. checkLocks compares the saved string to
			// this exact value, so any other format keeps the gun buttons visible.
			StaticVariables._unlockedGuns = "1_1_1_1_1_1";
			PlayerPrefs.SetString ("UnlockedGuns", StaticVariables._unlockedGuns);
			
		}

		
		// Check if its UnlockAllGuns
		if (purchase.productId == "com.integer.americansniperassassin.unlockallguns") {
			
			StaticVariables._unlockedGuns = "1_1_1_1_1_1";
			PlayerPrefs.SetString ("UnlockedGuns", StaticVariables._unlockedGuns);
			
		}
		
		// Hides the buttons for the products just granted.
		checkLocks ();
	}
	
	/// <summary>
	/// Without these removals, the static events would still call this destroyed instance, for
	/// example after a scene change.
	/// </summary>
	void OnDestroy()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}

	/// <summary>
	/// Any failure starts a new inventory query, and queryInventorySucceededEvent then applies the
	/// owned products in its result. The error text and code are not used.
	/// </summary>
	private void purchaseFailedEvent( string error, int errorcode )
	{
		string[] skus2 = new string[11] {
			"com.integer.americansniperassassin.noads",
			"com.integer.americansniperassassin.boosterpack",
			"com.integer.americansniperassassin.megapack",
			"com.integer.americansniperassassin.minipack",
			"com.integer.americansniperassassin.propack",
			"com.integer.americansniperassassin.superpack",
			"com.integer.americansniperassassin.supersurpluspack",
			"com.integer.americansniperassassin.ultrapack",
			"com.integer.americansniperassassin.unlockalllevels",
			"com.integer.americansniperassassin.unlockallguns",
			"com.integer.americansniperassassin.unlockalllevelsandguns"
		};
		GoogleIAB.queryInventory( skus2 );
	}
	
	/// <summary>
	/// Query failures are ignored, and the buttons keep the state that checkLocks last set.
	/// </summary>
	private void queryInventoryFailedEvent( string error )
	{

	}
	
	
	/// <summary>
	/// Logs the owned purchases and SKU details, then applies each owned product with the same
	/// rewards as purchaseSucceededEvent. Each time this runs, every returned pack adds its amount
	/// to _scoreVal.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		foreach (GooglePurchase p in purchases) {

			// Check if its No Ads Done
			if (p.productId == "com.integer.americansniperassassin.noads") {
				PlayerPrefs.SetString (gameConfigs.NoAdsDone, "true");		
				
				Btn_Buy_NoAds.gameObject.SetActive (false);
				
			}

			if (p.productId == "com.integer.americansniperassassin.minipack") {
				StaticVariables._scoreVal += 10000;
				PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
				
			}
			if (p.productId == "com.integer.americansniperassassin.boosterpack") {
				StaticVariables._scoreVal += 20000;
				PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
				
			}
			if (p.productId == "com.integer.americansniperassassin.propack") {
				StaticVariables._scoreVal += 30000;
				PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
				
			}
			if (p.productId == "com.integer.americansniperassassin.superpack") {
				StaticVariables._scoreVal += 50000;
				PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
				
			}
			if (p.productId == "com.integer.americansniperassassin.megapack") {
				StaticVariables._scoreVal += 100000;
				PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
				
			}
			if (p.productId == "com.integer.americansniperassassin.ultrapack") {
				StaticVariables._scoreVal += 150000;
				PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
				
			}
			if (p.productId == "com.integer.americansniperassassin.supersurpluspack") {
				StaticVariables._scoreVal += 200000;
				PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
				
			}
			
			
			
			
			// Check if its unlockAllLevels
			if (p.productId == "com.integer.americansniperassassin.unlockalllevels")
			{
				StaticVariables._unlockedLevels =15;
				PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
				StaticVariables._unlockedLevels1 =15;
				PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
				
				// Unlike purchaseSucceededEvent, this branch also updates the menu. It disables
				// unlockAllLevels, calls Reverse on the side pop-up and clears
				// unlockAllLevelsShowing. MenuManager._menuManager must exist whenever this
				// product is owned.
				MenuManager._menuManager.unlockAllLevels.enabled = false;
				MenuManager._menuManager._sideUnlockLevelsPopup.Reverse();
				StaticVariables.unlockAllLevelsShowing=false;
				
			}
			

			// Sets the same level and gun state as the two single unlocks together, without the
			// menu updates.
			if (p.productId == "com.integer.americansniperassassin.unlockalllevelsandguns")
			{
				StaticVariables._unlockedLevels =15;
				PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
				StaticVariables._unlockedLevels1 =15;
				PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
				StaticVariables._unlockedGuns = "1_1_1_1_1_1";
				PlayerPrefs.SetString ("UnlockedGuns", StaticVariables._unlockedGuns);

			}

			
			// Check if its UnlockAllGuns
			if (p.productId == "com.integer.americansniperassassin.unlockallguns") {
				
				StaticVariables._unlockedGuns = "1_1_1_1_1_1";
				PlayerPrefs.SetString ("UnlockedGuns", StaticVariables._unlockedGuns);
				
			}
			
		}
		// Runs after the loop, including when purchases is empty.
		checkLocks ();
		
	}
	
	/// <summary>
	/// Only ever hides buttons, never shows them. No-ads hides when NoAdsDone is exactly "true".
	/// Unlock-levels hides when both counters are at least 15, levels-and-guns when that holds and
	/// the full gun string is saved, and guns when that string is saved. For example,
	/// _unlockedLevels 15 with _unlockedLevels1 10 leaves both level buttons visible.
	/// </summary>
	private void checkLocks()
	{
		if (PlayerPrefs.GetString (gameConfigs.NoAdsDone)=="true") {
			Btn_Buy_NoAds.gameObject.SetActive (false);
		}
		if (StaticVariables._unlockedLevels>=15&&StaticVariables._unlockedLevels1>=15) {
			Btn_Buy_UnlockAllLevels_Shop.gameObject.SetActive (false);
		}
		// Gun state is read from PlayerPrefs, not from StaticVariables._unlockedGuns. The handlers
		// write both, so the two agree after a purchase.
		if (StaticVariables._unlockedLevels>=15&&StaticVariables._unlockedLevels1>=15&&PlayerPrefs.GetString ("UnlockedGuns") == "1_1_1_1_1_1") {
			Btn_Buy_UnlockAllLevelsAndGuns_Shop.gameObject.SetActive (false);
		}
		if(PlayerPrefs.GetString ("UnlockedGuns") == "1_1_1_1_1_1")
			{
			Btn_Buy_UnlockAllGuns_Shop.gameObject.SetActive (false);
		}
	}


}
