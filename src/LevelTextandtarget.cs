/*
 * When enabled, copies this level's target count into LevelManager and the target label, and
 * splits the description on '-'. "Find him-Stay hidden" becomes two lines, each ending in a
 * newline.
 */
using UnityEngine;

public class LevelTextandtarget : MonoBehaviour {

	public string _levelDescriptionText;
	public int _levelTargetCount;
	public int _fontSize;
	// Use this for initialization
	void OnEnable () {
		After();
	}
	
	void After()
	{
		// A font size of 0 keeps the label's current size.
		if(_fontSize != 0)
		{
			GameManager._manager._description.fontSize =_fontSize;	
		}
		string[] _text = { _levelDescriptionText };
		if(_levelDescriptionText.Contains("-"))
		{
			_text = _levelDescriptionText.Split('-');
		}
		
		
		GameManager._manager._levelManager.targetedCount = _levelTargetCount;
		GameManager._manager._targetVal.text = _levelTargetCount.ToString();
		string descriptionText = string.Empty;
		for (int i = 0; i < _text.Length; i++) 
		{
			descriptionText += _text[i] + "\n";
		}
		GameManager._manager._levelManager._text = descriptionText;
	}
}
