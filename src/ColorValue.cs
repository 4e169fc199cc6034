/*
 * Drives the main camera background colour from three channels. Each frame, a blinking channel
 * oscillates and an idle channel fades toward zero.
 */
using UnityEngine;

public class ColorValue : MonoBehaviour {
	private Vector3 _startPos;

	// Use this for initialization
	void Start () {
		_startPos = this.transform.position;
	}
	public ColorValues _red;
	public ColorValues _blue;
	public ColorValues _green;

	public bool blinkBlue = false;
	public bool blinkRed = false;
	public bool blinkGreen = false;

	private bool swapBlue;
	private bool swapRed;
	private bool swapGreen;
	
	// Update is called once per frame
	void Update () {

		// Runs before the channel updates, so the camera shows last frame's values.
		BlinkBackGround();

		if(blinkBlue)
		{
			// With speed 3 and colorMax 1, the value rises from 0 to 1 over three seconds, then
			// falls back.
			_blue.colorVal = Mathf.PingPong(Time.time / _blue.speed ,_blue.colorMax);
		}
		else
		{
			// The factor is deltaTime times speed, which is about 0.05 at 60 fps with speed 3, so
			// the value loses roughly five percent per frame.
			_blue.colorVal = Mathf.Lerp(_blue.colorVal,0,Time.deltaTime * _blue.speed);
		}
		
		if(blinkRed)
		{
			_red.colorVal = Mathf.PingPong(Time.time / _red.speed,_red.colorMax);
		}
		else
		{
			_red.colorVal = Mathf.Lerp(_red.colorVal,0,Time.deltaTime * _red.speed);
		}
		if(blinkGreen)
		{
			_green.colorVal = Mathf.PingPong(Time.time / _green.speed,_green.colorMax);
		}
		else
		{
			_green.colorVal = Mathf.Lerp(_green.colorVal,0,Time.deltaTime * _green.speed);
		}
	}
	private void BlinkBackGround()
	{
		Camera.main.backgroundColor = new Color(_red.colorVal,_green.colorVal,_blue.colorVal);
	}
}
/// <summary>
/// Serializable so each channel's limits and speed can be set in the inspector.
/// </summary>
[System.Serializable]
public class ColorValues
{
	public float colorVal = 0;
	
	public colorName _color;

	public float colorMax = 1f;
	
	public float speed = 3f;
}
