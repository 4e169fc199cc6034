/*
 * Sets listener volume and the sound icon from the shared soundOff flag at start and on each
 * ChangeTexture call.
 */
using UnityEngine;

public class SoundTextureChanger : MonoBehaviour {
	
	public Texture _soundOFF;
	public Texture _soundON;
	public GUITexture _target;
	// Use this for initialization
	void Start () {
		// The negated flag converts to 1 or 0, so volume is full or muted.
		AudioListener.volume = System.Convert.ToInt32(!StaticVariables.soundOff);
		ChangeTexture();
	}
	public void ToggleSound()
	{
		StaticVariables.soundOff = !StaticVariables.soundOff;
		ChangeTexture();
	}
	public void ChangeTexture()
	{//if true is sound is ON
		if(!StaticVariables.soundOff)
		_target.texture = _soundOFF;
		else
		_target.texture = _soundON;
		AudioListener.volume = System.Convert.ToInt32(!StaticVariables.soundOff);
	}
}
