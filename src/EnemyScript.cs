/*
 * Registers each enemy with GameManager at Start. A hit or DestroyCharacter kills it once:
 * colliders off, the fall sound, HeadShot on the Rigidbody's object for head shots, then CheckWin
 * with its name. ShootPlayer fails the level after _aimTime unless the enemy is dead or the level
 * has ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyScript : MonoBehaviour {

	public float _aimTime = 2f;
	bool _dead;
	bool _aiming;

	void Start () {
		if(GameManager._manager._enemys == null)
		{
			GameManager._manager._enemys = new List<EnemyScript>();
		}
		GameManager._manager._enemys.Add(this);
	}

	public void BulletHit(bool headShot)
	{
		Die(headShot);
	}

	public void DestroyCharacter()
	{
		Die(false);
	}

	public void ShootPlayer()
	{
		if(_dead || _aiming)
		{
			return;
		}
		_aiming = true;
		Invoke("Fire", _aimTime);
	}

	void Fire()
	{
		if(_dead || GameManager._manager.levelWin || GameManager._manager.levelFail)
		{
			return;
		}
		StaticVariables.levelFailDetails = "The enemy shot you";
		GameManager._manager.LevelFail();
	}

	void Die(bool headShot)
	{
		if(_dead)
		{
			return;
		}
		_dead = true;
		foreach(Collider part in GetComponentsInChildren<Collider>())
		{
			part.enabled = false;
		}
		AudioSource.PlayClipAtPoint(SoundManager._soundManager._characterFall, transform.position);
		if(headShot)
		{
			GetComponentInChildren<Rigidbody>().gameObject.AddComponent<HeadShot>();
		}
		GameManager._manager._levelManager.CheckWin(name);
	}
}
