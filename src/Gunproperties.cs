/*
 * Per-gun stats, serializable so that the GameManager array can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Gunproperties {

	public int _bulletsCount;
	public int _totalBullets;
	public float _reloadTIme;
	public float _maxScopeVal;
	public float _statbility;
	public float _range;
}
