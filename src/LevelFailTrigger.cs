/*
 * Fails the level when a collider tagged Enemy or Girl enters this trigger, unless the level is
 * already won. CallLevelFail fails it on demand.
 */
using UnityEngine;

public class LevelFailTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider _obj)
	{
		Debug.Log("Triggeres Obj" + _obj.tag);
		if(GameManager._manager.levelWin)
		{
			return;
		}
		if( _obj.transform.tag == "Enemy" ||  _obj.transform.tag == "Girl")
		{
			StaticVariables.levelFailDetails = "You miss the shot";
			GameManager._manager.LevelFail();
		}
	}
	
	public void CallLevelFail()
	{
		StaticVariables.levelFailDetails = "You miss the shot";
		GameManager._manager.LevelFail();
	}
}
