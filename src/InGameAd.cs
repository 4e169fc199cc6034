/*
 * Runs the in-game page actions from gameConfigs on Android; on any other platform it only prints
 * a message.
 */
using UnityEngine;

public class InGameAd : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.Android)
        {
            gameConfigs.Instance.runActions(gameConfigs.INGAME_page);
        }
        else
        {
            print("InGame Ad is Calling In PC");
        }
	
	}
}
