/*
 * Spins a displayed model. A helper object's rotation follows touch or mouse drags, or turns on
 * its own otherwise, and this transform eases toward it each frame.
 */
using UnityEngine;

public class GunRotate : MonoBehaviour {

	public float speed;
	GameObject _obj;
	void Start () {
		_obj = new GameObject();
		// A zero speed defaults to 2000 degrees per second for idle touch spinning.
		if(speed == 0)
		{
			speed = 2000f;
		}
		_obj.transform.rotation = transform.rotation;
	}
	
	// Update is called once per frame
	 void Update () {
		 	if(StaticVariables.forMobile)
			{
				Touch[] tapTouch = Input.touches; 
				if(tapTouch.Length > 0 && tapTouch[0].phase == TouchPhase.Moved)
				{
					 _obj.transform.RotateAround(_obj.transform.position,-Vector3.up, tapTouch[0].deltaPosition.x);	
				}
			 	else
				{
					_obj.transform.Rotate(Vector3.up, Time.deltaTime * speed);
				}
			}
			else
			{
				if(Input.GetMouseButton(0))
				{
					_obj.transform.RotateAround(_obj.transform.position,-Vector3.up,Input.GetAxis("Mouse X") * 2f);
				}
				else
				{
					_obj.transform.RotateAround(_obj.transform.position,-Vector3.up, Time.deltaTime * -5f);
				}
			}
			// Slerp by deltaTime * 4 closes part of the gap each frame, smoothing sudden drags.
			transform.rotation = Quaternion.Slerp(transform.rotation , _obj.transform.rotation , Time.deltaTime * 4f);
	}
}
