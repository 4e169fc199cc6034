/*
 * Spins the object a fixed 3 degrees per frame, fades the background in, and animates trailing
 * dots on the label.
 */
using UnityEngine;

public class loadRotater : MonoBehaviour {
	public GameObject bg;
	public TextMesh loadingTxt;
	// Use this for initialization
	void Awake () {
		loadingTxt.text="Loading.";
		iTween.FadeFrom(bg,iTween.Hash("a",0,"time",2,"delay",1));
		InvokeRepeating("loadingprogress", 1, 0.5f);
	}

	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.back*3);
	}
	void loadingprogress(){
		loadingTxt.text=loadingTxt.text+".";
		// "Loading." has 8 characters, so the label grows to 10, then resets at 11 and cycles
		// through one to three dots.
		if (loadingTxt.text.Length>10){
			loadingTxt.text="Loading.";
		}
	}
}
