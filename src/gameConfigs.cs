/*
 * Persistent settings object: shows each page's interstitial ad (none once no-ads was bought)
 * and opens the share addresses of the social apps.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class gameConfigs : MonoBehaviour {

	public static gameConfigs Instance;

	// The ad placements, one a page.
	public static string MENU_page = "menu";
	public static string INGAME_page = "ingame";
	public static string LEVELCOMPLETE_page = "levelcomplete";
	public static string LEVELFAIL_page = "levelfail";

	// The PlayerPrefs key Store_RS sets to "true" when no-ads is bought.
	public static string NoAdsDone = "NoAdsDone";

	void Awake () {
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void runActions(string page)
	{
		if (PlayerPrefs.GetString(NoAdsDone) == "true")
		{
			return;
		}
		Appodeal.showInterstitial(page);
	}

	public void shareWhatsapp(string text)
	{
		Application.OpenURL("whatsapp://send?text=" + System.Uri.EscapeDataString(text));
	}

	public void shareTwitter(string text)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(text));
	}

	public void shareFBMessenger(string text)
	{
		Application.OpenURL("fb-messenger://share?link=" + System.Uri.EscapeDataString(text));
	}
}
