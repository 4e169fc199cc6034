/*
 * Persistent object that opens the native popups: rate, share and the two unlock offers, each
 * through NativeRate1, and acts on the answer.
 */
using UnityEngine;
using Prime31;

public class NativePopUp : MonoBehaviour {

	public static NativePopUp Instance;

	/// <summary>
	/// A later copy destroys its own object and stops, so the first instance stays in Instance and
	/// survives scene loads.
	/// </summary>
	void Awake () {
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Show_Rate1()
	{
		NativeRate1 rate = new NativeRate1("Rate Us", "Enjoying the game? Please take a moment to rate it.");
		rate.OnComplete += OnRateComplete;
	}

	void OnRateComplete(MNDialogResult res)
	{
		// YES marks the rating as done and opens the store page. Any other answer adds one to
		// RATING_COUNT, which PlayerPrefs reads as 0 while unset, so the first refusal stores 1.
		if (res == MNDialogResult.YES)
		{
			PlayerPrefs.SetInt("RATING_STATUS", 1);
			Application.OpenURL("market://details?id=com.integer.americansniperassassin");
		}
		else
		{
			PlayerPrefs.SetInt("RATING_COUNT", PlayerPrefs.GetInt("RATING_COUNT") + 1);
		}
	}

	public void Show_Share()
	{
		NativeRate1 share = new NativeRate1("Share", "Share the game with your friends?", "Share", "Later");
		share.OnComplete += OnShareComplete;
	}

	void OnShareComplete(MNDialogResult res)
	{
		// Only YES shares. Unlike the rate dialog, nothing is stored for a refusal.
		if (res == MNDialogResult.YES)
		{
			GameConfigs2015.shareNew();
		}
	}

	public void UnLockAllLevels()
	{
		Offer("Unlock All Levels", "Unlock every level of both themes now?", "com.integer.americansniperassassin.unlockalllevels");
	}

	public void UnLockAllChar()
	{
		Offer("Unlock All Guns", "Unlock every gun now?", "com.integer.americansniperassassin.unlockallguns");
	}

	// Buy starts the purchase of the product.
	void Offer(string title, string message, string sku)
	{
		NativeRate1 offer = new NativeRate1(title, message, "Buy", "Later");
		// The lambda keeps its own sku, so each dialog buys the product it offered. Any answer
		// other than YES does nothing.
		offer.OnComplete += res => {
			if (res == MNDialogResult.YES)
			{
				GoogleIAB.purchaseProduct(sku, "payload that gets stored and returned");
			}
		};
	}
}
