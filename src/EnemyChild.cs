/*
 * Passes a hit on a hit box to the nearest EnemyScript above it.
 */
using UnityEngine;

public class EnemyChild : MonoBehaviour {

	public void BulletHit(bool headShot)
	{
		GetComponentInParent<EnemyScript>().BulletHit(headShot);
	}
}
