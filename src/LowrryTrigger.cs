/*
 * Moves _lowrry forward at 10 units per second, starting at once on level 10 or when the first
 * Enemy-tagged collider enters this trigger.
 */
using UnityEngine;

public class LowrryTrigger : MonoBehaviour 
{
    public GameObject _lowrry;
    public bool moveLowry;

    void Start()
    {
        if(StaticVariables._levelNumber  == 10)
        {
            moveLowry = true;
        }
    }
        
	void Update ()
    {
        if(moveLowry)
        {
            _lowrry.transform.Translate(Vector3.forward * Time.deltaTime * 10);
        }
	}

    void OnTriggerEnter(Collider _obj)
    {
        if(_obj.tag == "Enemy")
        {
            // Disabling the collider lets only the first enemy trigger, and that enemy is
            // destroyed through the EnemyScript on it or a parent.
            collider.enabled = false;
            _obj.transform.GetComponentInParent<EnemyScript>().DestroyCharacter();
            moveLowry = true;
        }
    }
}
