/*
 * Pulses an icon between 0.7 and full scale every half second, while two sparks trace mirrored
 * rectangles around the object. The four move methods chain through Invoke, 1 to 4 and back to 1.
 */
using UnityEngine;

public class type3Script : MonoBehaviour {
public GameObject type3Spark1;
public GameObject type3Spark2;
public GameObject MGIcon;


	private float sparkMoveSpeed;
	private float posX,posY;

// Use this for initialization
	void Start () {
	posX = transform.position.x;
	// The spark y stops are posY+0.48 and posY+1.25, which puts them 0.42 below and 0.35 above the
	// object.
	posY = transform.position.y-0.9f;
	print ("pos::"+ posX+"::"+posY);
		scaleOut ();
		// This must be set before moveTo1, which reads it for both the delay and the tween time.
		sparkMoveSpeed = 1f;
		moveTo1();
	}
	
	// Update is called once per frame
	void Update () {
	}

	//-----------MG icon anim
	public void scaleIn()
	{
		Invoke("scaleOut", 0.5f);
		iTween.ScaleTo(MGIcon, iTween.Hash("x", 1,"y",1, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	public void scaleOut()
	{
		Invoke("scaleIn", 0.5f);
		iTween.ScaleTo(MGIcon, iTween.Hash("x", 0.7f,"y",0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	//---------Spark Anim

public void moveTo1()
	{
		// Horizontal sides take sparkMoveSpeed (1 s) and vertical sides half of that, so one lap
		// takes 3 seconds.
		Invoke("moveTo2", sparkMoveSpeed);
		// The sparks head in opposite directions, and moveTo3 swaps their targets.
		iTween.MoveTo(type3Spark1, iTween.Hash("x",posX-1.18f, "time", sparkMoveSpeed, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2, iTween.Hash("x",posX+1.13f, "time", sparkMoveSpeed, "easetype", iTween.EaseType.linear));
	}
	public void moveTo2()
	{
		Invoke("moveTo3", sparkMoveSpeed/2);
		iTween.MoveTo(type3Spark1, iTween.Hash("y", posY+0.48f, "time", sparkMoveSpeed/2, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2, iTween.Hash("y", posY+0.48f, "time", sparkMoveSpeed/2, "easetype", iTween.EaseType.linear));
	}
	public void moveTo3()
	{
		Invoke("moveTo4", sparkMoveSpeed);
		iTween.MoveTo(type3Spark1, iTween.Hash("x",posX+1.13f, "time", sparkMoveSpeed, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2, iTween.Hash("x",posX-1.18f, "time", sparkMoveSpeed, "easetype", iTween.EaseType.linear));
	}
	public void moveTo4()
	{
		Invoke("moveTo1", sparkMoveSpeed/2);
		iTween.MoveTo(type3Spark1, iTween.Hash("y", posY+1.25f, "time", sparkMoveSpeed/2, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2, iTween.Hash("y", posY+1.25f, "time", sparkMoveSpeed/2, "easetype", iTween.EaseType.linear));
	}
	


}
