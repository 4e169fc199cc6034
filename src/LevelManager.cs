/*
 * Holds the level objects and spawn points indexed by 0-based level, plus a target counter.
 * LevelTextandtarget sets that counter and CheckWin counts it toward a delayed win.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour 
{	
	public GameObject[] _levels;
	public GameObject[] _playerPos;
	public GameObject _spotLights;
	public GameObject _LightsParent;
	public int targetedCount;
	public string _text;
	
	void Awake () 
	{
	}
	
	// Use this for initialization
	void Start () {
	
	}

	public void SetLevel(int levelNumber)
	{
        if (levelNumber == -1)
        {
            levelNumber = 0;
        }
        // -1 is mapped to 0, so both level 0 and level 1 activate the first entry.
        _levels[levelNumber].SetActive(true);
		GameManager._manager._description.text = _text;
		GameManager._manager._description1.text = string.Empty;
	}

	public void CheckWin(string name)
	{
		// Only hits named Target count down. Every call made at a count of 0 or below schedules
		// another LevelWinCall 3 s later.
		if(name == "Target")
		{
			targetedCount--;
		}
		if(targetedCount <= 0)
		{
			Invoke("LevelWinCall" , 3f);
		}
		GameManager._manager._targetVal.text = targetedCount.ToString();

	}
	
	public void LevelWinCall()
	{
		GameManager._manager.LevelWin();
	}
}
