/*
 * Draws the main menu as fixed-pixel GUI buttons and handles clicks: it loads the store scene,
 * passes invitation text to the shared config for each social app, opens a native promo-code
 * popup, or calls a static share method.
 */
using UnityEngine;

public class Menu1 : MonoBehaviour {
	
	
	// Use this for initialization
	private void Start () {

		gameConfigs.Instance.runActions (gameConfigs.MENU_page);
		print ("this");



	}


	// Update is called once per frame
	private void Update () {



	}
	public GUIStyle username_style;


	void  OnGUI (){
	// GUI.Button returns true only on the event that completes a click, so each action runs once
	// per click even though OnGUI runs several times a frame.
	if (GUI.Button(new Rect(400,470,200,100), "Go Store"))
	{ 
	Application.LoadLevel("store");
	}
if (GUI.Button(new Rect(200,600,200,100), "Whatsapp"))
	{ 
	gameConfigs.Instance.shareWhatsapp("I am Playing this game http://game.example/mt/wa/");
}
		if (GUI.Button (new Rect (10, 600, 150, 100), "Twitter")) {
			gameConfigs.Instance.shareTwitter ("I am Playing this game http://game.example/mt/tw/");
		}
		if (GUI.Button (new Rect (10, 700, 150, 100), "FB Messenger")) {
			gameConfigs.Instance.shareFBMessenger ("I am Playing this game http://game.example/mt/fm/");
		}

		if (GUI.Button(new Rect(100,470,200,100), "PromoCode"))
		{ 
		AndroidJavaClass nativePopUP= new AndroidJavaClass("com.example.passmsg.MainActivity");
			nativePopUP.CallStatic("showPromoCode","Enter Promo code to Unlock All Levels..","2015");
			
			Debug.Log("Game showPromo clicked.");
		}
		if (GUI.Button(new Rect(100,200,200,100), "FB Share"))
		{ 
			GameConfigs2015.shareNew();
			
		}
	}
	
}
