/*
 * Flies a fired bullet straight to its Shoot point; on arrival it ends the bullet camera unless
 * fired without one, alerts nearby enemies, destroys itself and calls After.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public Vector3 target;
	public float _hearingDistance = 15f;
	float _speed;
	bool _flying;
	bool _withoutCamera;

	public void Shoot(Vector3 point, float speed, bool withoutCamera)
	{
		target = point;
		_speed = speed;
		_withoutCamera = withoutCamera;
		_flying = true;
	}

	void Update () {
		if(!_flying)
		{
			return;
		}
		float step = _speed * Time.deltaTime;
		float distance = Vector3.Distance(transform.position, target);
		if(distance > step)
		{
			// At speed 100 and 0.02 s a frame the step is 2 units, so a point 50 away is reached
			// on the 25th frame.
			transform.position = transform.position + (target - transform.position) * (step / distance);
			return;
		}
		transform.position = target;
		_flying = false;
		if(!_withoutCamera)
		{
			GameManager._manager.BulletCameraOff();
		}
		GameManager._manager.AlertAllEnemy(target, _hearingDistance);
		Destroy(gameObject);
		GameManager._manager.After();
	}
}
