using UnityEngine;

public class MenuLightParticle : MonoBehaviour 
{
	public GameObject _particle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void SetParticleOn()
	{
		_particle.SetActive(true);
	}

	void SetParticleOff()
	{
		_particle.SetActive(false);
	}
}
