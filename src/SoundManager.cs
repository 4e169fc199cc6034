/*
 * Holds the level result sounds and a static instance that other scripts use to reach them. At
 * start it applies the sound setting as a global volume of 0 or 1 and destroys every object tagged
 * AudioSource.
 */
using UnityEngine;
using System;

public class SoundManager : MonoBehaviour 
{
    public static SoundManager _soundManager;
    public AudioClip _levelFail;
    public AudioClip _levelWin;
    public AudioClip _shoot;
    public AudioClip _reload;
    public AudioClip _shellFall;
    public AudioClip _characterFall;
	void OnEnable()
    {
        if (_soundManager == null)
        {
            _soundManager = this;
        }
    }

    void OnDisable()
    {
        if (_soundManager != null)
        {
            _soundManager = null;
        }
    }

	// Use this for initialization
	void Start ()
    {
        // soundOff true gives volume 0, and false gives 1.
        AudioListener.volume = Convert.ToInt32(!StaticVariables.soundOff);

        GameObject[] audioObjects = GameObject.FindGameObjectsWithTag("AudioSource");

        for (int i = 0; i < audioObjects.Length; i++)
        {
            Destroy(audioObjects[i].gameObject);
        }
	}

    public void OnLevelFail()
    {
        // Both result handlers replace whatever clip this source was playing.
        audio.clip = _levelFail;
        audio.Play();
        audio.loop = false;
    }

    public void OnLevelComplete()
    {
        audio.clip = _levelWin;
        audio.Play();
        audio.loop = false;
    }
}
