/*
 * Persistent helper for the support mail and the Facebook share of the game's link.
 */
using UnityEngine;

public class GameConfigs2015 : MonoBehaviour {

	public static GameConfigs2015 Instance;

	static string gameLink = "http://game.example/";

	void Awake () {
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void sendGmailFeedback(string subject, string body)
	{
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(body));
	}

	public static void shareNew()
	{
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString(gameLink));
	}
}
