/*
 * Opens the first level when the new-game key is absent, otherwise the menu.
 */
using UnityEngine;

public class LoadGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey(MyGamePrefs.Is_NewGame))
			Application.LoadLevel("Theme1Level1");
		else
			Application.LoadLevel("Menu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
