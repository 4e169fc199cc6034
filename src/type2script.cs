/*
 * Flips the object vertically forever by tweening its y scale between 0 and 1.
 */
using UnityEngine;

public class type2script : MonoBehaviour {
	private float flipSpeed;

	// Use this for initialization
	void Start () {
		flipSpeed = 0.6f;
		scaleOut();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void scaleIn()
	{
		// The opposite step is scheduled 0.6 seconds ahead, longer than the 0.5-second tween, so
		// each flip finishes first.
		Invoke("scaleOut", flipSpeed);
		iTween.ScaleTo(transform.gameObject, iTween.Hash("y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	public void scaleOut()
	{
		Invoke("scaleIn", flipSpeed);
		iTween.ScaleTo(transform.gameObject, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
}
