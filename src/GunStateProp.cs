/*
 * Three gun states: idle, shooting and reloading.
 */
using UnityEngine;

public enum GunStateProp
{
	idle,
	shooting,
	reloading
}
