/*
 * Keeps a camera 3 units behind GameManager's current bullet, looking at its target, until
 * SetBackValues clears the bullet and deactivates it.
 */
using UnityEngine;

public class BulletCamera : MonoBehaviour {

	Bullet _bullet;

	public void SetTheValues()
	{
		_bullet = GameManager._manager._currentBullet;
		Follow();
	}

	public void SetBackValues()
	{
		_bullet = null;
		gameObject.SetActive(false);
	}

	void Update () {
		Follow();
	}

	void Follow()
	{
		if(_bullet == null)
		{
			return;
		}
		Vector3 way = _bullet.target - _bullet.transform.position;
		if(way.magnitude < 0.01f)
		{
			return;
		}
		transform.position = _bullet.transform.position - way.normalized * 3f;
		transform.LookAt(_bullet.target);
	}
}
