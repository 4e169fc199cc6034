/*
 * Turns the aiming camera by one-finger drags that start outside the slider and shoot button,
 * eases its field of view toward a target value, and toggles GameManager's zoom mode together with
 * the scope texture; a touch that starts a drag also moves an idle gun to shooting.
 */
using UnityEngine;

public class CameraRotationController : MonoBehaviour {

	public Camera _targetCamera;
	public Animator _gunAnim;
	public GUITexture _pointerTexture;
	public GameObject fireEffect;
	public float _targetFieldOfView = 60f;
	public float _normalFieldOfView = 60f;
	public float _zoomFieldOfView = 15f;
	public float _rotateSpeed = 0.1f;
	bool _dragging;

	public void ZoomClicked()
	{
		GameManager._manager.zoomMode = !GameManager._manager.zoomMode;
		_pointerTexture.enabled = GameManager._manager.zoomMode;
		_targetFieldOfView = GameManager._manager.zoomMode ? _zoomFieldOfView : _normalFieldOfView;
	}

	public void SetTouchPosition()
	{
		_dragging = Input.touchCount == 1 && OnPlayArea(Input.GetTouch(0).position);
	}

	bool OnPlayArea(Vector2 point)
	{
		return !GameManager._manager._sliderBar.HitTest(point) && !GameManager._manager._shootButton.HitTest(point);
	}

	void Update () {
		// Each frame closes deltaTime × 8 of the gap: at 0.02 s that is 16%, so zooming from 60
		// toward 15 first reaches 52.8.
		_targetCamera.fieldOfView = Mathf.Lerp(_targetCamera.fieldOfView, _targetFieldOfView, Time.deltaTime * 8f);

		GameManager manager = GameManager._manager;
		if(manager == null || Time.timeScale <= 0 || manager.levelWin || manager.levelFail || Input.touchCount != 1)
		{
			return;
		}
		Touch touch = Input.GetTouch(0);
		if(touch.phase == TouchPhase.Began && OnPlayArea(touch.position))
		{
			if(manager._state == GunStateProp.idle)
			{
				manager._state = GunStateProp.shooting;
			}
			_dragging = true;
		}
		else if(touch.phase == TouchPhase.Moved && _dragging)
		{
			// Yaw turns about world up and pitch about the camera's own right, so drags never roll
			// the view; 100 pixels to the right turns 10 degrees.
			_targetCamera.transform.Rotate(Vector3.up, touch.deltaPosition.x * _rotateSpeed, Space.World);
			_targetCamera.transform.Rotate(Vector3.right, -touch.deltaPosition.y * _rotateSpeed, Space.Self);
		}
		else if(touch.phase == TouchPhase.Ended)
		{
			_dragging = false;
		}
	}
}
