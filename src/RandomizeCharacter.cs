/*
 * Gives a character a random body texture and, unless dontRandomize is set, random cap and coat
 * visibility at Start; the nogun flag sets an Animator bool.
 */
using UnityEngine;

public class RandomizeCharacter : MonoBehaviour 
{
    public Texture[] _textures;
    public Texture[] _coatTextures;
    public bool cap1 = false;
    public bool cap2 = false;
    public bool coat = false;
    public bool dontRandomize = false;
    public bool nogun = false;
    public SkinnedMeshRenderer _mat;
    public MeshRenderer _coat;

    public GameObject cap1Obj;
    public GameObject coatObj;
    public GameObject cap2Obj;

	// Use this for initialization
	void Start () 
    {
        _mat.material.mainTexture = _textures[Random.Range(0, _textures.Length)];
        if (!dontRandomize)
        {
            if (coat)
            {
                // Picks only index 0 or 1, and only when coat was already set before the roll
                // below.
                _coat.material.mainTexture = _coatTextures[Random.Range(0, 2)];
            }
            // Range's upper bound is exclusive, so value runs from 1 to 9: 5 of 9 outcomes show
            // cap1, and 3 of 9 also show the coat.
            int value = Random.Range(1, 10);
            if (value > 4)
            {
                cap1 = true;
            }
            if (value > 6)
            {
                coat = true;
            }
        }
        // cap1Obj guards all three accessory objects, and cap2 is always hidden.
        if (cap1Obj != null)
        {
            cap1Obj.gameObject.SetActive(cap1);
            cap2Obj.gameObject.SetActive(false);
            coatObj.gameObject.SetActive(coat);
        }
        if (nogun)
        {
            GetComponent<Animator>().SetBool("NoGun", true);
        }
	}

	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.D))
        {
            GetComponent<Animator>().enabled = false;
        }
    }

    void SetIdleNumber()
    {
        // Picks an idle variant from 0 to 9 for the Animator's IdleNumber parameter.
        int number = Random.Range(0, 10);
        GetComponent<Animator>().SetInteger("IdleNumber" , number);
    }
}
