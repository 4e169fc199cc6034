/*
 * Runs the menu page actions from gameConfigs on Android; on any other platform it only prints a
 * message.
 */
using UnityEngine;

public class MenuAd : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.Android)
        {
            gameConfigs.Instance.runActions(gameConfigs.MENU_page);
        }
        else
        {
            print("Menu Ad is Calling In PC");
        }
	
	}
}
