/*
 * Knocks the body backward with a single impulse of 500 when it starts.
 */
using UnityEngine;

public class HeadShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		rigidbody.AddForce(Vector3.back*500f,ForceMode.Impulse);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
