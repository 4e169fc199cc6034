/*
 * Cycles the sprite every 1.2 seconds while an arrow loops its move toward x 0.9.
 */
using UnityEngine;

public class type1Script : MonoBehaviour {

	public GameObject arrowImg;
	public Sprite[] type1SpirteList;

	private int textureCount;

	// Use this for initialization
	void Start () {
		arrowMoveMent();
		textureCount = 1;
		Invoke("changeTexture", 1.2f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void changeTexture()
	{
		transform.gameObject.GetComponent<SpriteRenderer>().sprite = type1SpirteList[textureCount];

		// Start sets the index to 1, so the sprites show in the order 1, 2, 3, 0 and repeat, and
		// the list needs at least four entries.
		if(textureCount<3)
			textureCount++;
		else
			textureCount = 0;

		Invoke("changeTexture", 1.2f);
	}

	public void arrowMoveMent()
	{
		iTween.MoveTo(arrowImg, iTween.Hash("x", 0.9f, "time", 0.6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}

	public void arrowInitialPos()
	{
		// Snaps the arrow back to x 1.08, keeping y and z, then restarts the loop.
		arrowImg.transform.position = new Vector3(1.08f, arrowImg.transform.position.y, arrowImg.transform.position.z);
		arrowMoveMent();
	}

}
