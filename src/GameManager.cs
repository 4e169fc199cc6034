/*
 * Runs one level of a zoom-and-shoot game and links the scene's other scripts through the static
 * _manager handle. Start places the player at the level's spawn point, enables that level, hides
 * the play controls and freezes time until OFFLevelDetails closes the briefing. Each frame, Update
 * reads the zoom slider from mouse or touch into the shared StaticVariables._sliderValue and
 * toggles zoom. BulletShoot raycasts from the target camera, spawns a bullet, tells the enemy part
 * that was hit and spends a round. The _state field gates this input and firing, and delayed
 * Invoke calls sequence reloads and bullet-camera effects. LevelWin and LevelFail end the level,
 * save progress and counters in PlayerPrefs, and schedule prompts, ad-page actions and animated
 * score counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;




public class GameManager : MonoBehaviour {

	/// <summary>
	/// Static handle set in OnEnable and cleared in OnDisable. LevelManager, LevelFailTrigger and
	/// LevelTextandtarget reach this instance through it, so it is null whenever no enabled
	/// GameManager has claimed it.
	/// </summary>
	public static GameManager _manager;
	/// <summary>
	/// Shoot reads the slider only while this is neither idle nor reloading, and BulletShoot
	/// returns while it is idle. BulletShoot, Reload, AfterReload, After, BulletCameraOff, LevelWin
	/// and OFFLevelDetails all assign it.
	/// </summary>
	public GunStateProp _state;
    public GameObject _gun;
	public GameObject _gunEndPos;
	public GameObject _gunEndPos2;
	public GameObject _player;
	public GameObject _levelDetailsUI;
	public GameObject _levelFail;
	public GameObject _levelPause;
	
	public GameObject[] _bulletPrefabs ;
	public Bullet _currentBullet;
	public CameraRotationController _cameraController;
	public BulletCamera[] _camerasForBulltes;
	/// <summary>
	/// Index into _camerasForBulltes picked by SetBulletCamera. BulletCameraOff and After reuse it,
	/// so it has to stay valid for that array.
	/// </summary>
	public int selectedCam;
	float _downTime;
	/// <summary>
	/// Running value shared by the three score-count coroutines. Each one resets it to 0 before
	/// starting the next, so they work only when run one after another.
	/// </summary>
	float tempScoreVal;
	public bool slideBarTouch;
	public bool forMobile;
	public bool acclometer;
	public bool zoomMode;
	public bool levelWin;
	public bool levelFail;

	
	public GUITexture _zoomButton;
	public GUITexture _accelButton;
	public GUITexture _sliderBar;
	public GUITexture _slider;
	public GUITexture _shootButton;
	public GUITexture _pause;
	public GUITexture _nextMission;
	
	public GUITexture _targetBG;
	public List<EnemyScript> _enemys;
	public LevelManager _levelManager;
	
	public GUIText _details;
	public GUIText _description;
	public GUIText _description1;
	public GUIText _levelNumber;//Level Details
	
	public GUIText _totalScore;//LevelComplete
	public GUIText _headShots;
	public GUIText _missionReward;
	
	
	public GUIText _scopeValText;
	public Gunproperties[] _GunsPropertie;
	public ButtonAnims _levelComplete;

	string _scopeText;

	bool levelPaused;
	float prevTimeScale;
	/// <summary>
	/// Incremented once per head hit in BulletShoot. LevelWin scores 5000 plus 5000 per head shot,
	/// so 2 head shots give 15000.
	/// </summary>
	float headShotCount ;
    /// <summary>
    /// Rounds left in the magazine. It is filled from the selected gun's _bulletsCount in Start and
    /// AfterReload and decremented once per raycast hit in BulletShoot. Reaching 0 leads to Reload.
    /// </summary>
    float bulletsCount;
	/// <summary>
	/// Slider position saved by Reload so that AfterReload can restore the zoom the player had
	/// before reloading.
	/// </summary>
	float tempSliderVal;
	/// <summary>
	/// Pixel range of the zoom slider, set in Start to 18.75% and 75% of screen height. On an
	/// 800-pixel screen that is 150 to 600.
	/// </summary>
	public float sliderMinHeight;
	public float sliderMaxHeight;
	public float sliderMaxValue;
	public int tempLevelNumber;
	public GameObject _spotLights;
	public GameObject _normalLights;
	public Texture _scope1;
	public Texture _scope2;
	public GUIText _targetVal;
	public GUIText _reload;
	public GUIText introHeadShot;
	public GUIText introTotal;
	public AudioSource _shellFall;
	public AudioSource _shoot;
	public GameObject RatePopUp;
	public GameObject introLevlComplete;
	public GameObject introLevelFail;
    public GameObject exitPopUp;

    /// <summary>
    /// Only the first enabled instance claims _manager. forMobile is forced to true and copied to
    /// StaticVariables, where GunRotate reads it to choose touch input.
    /// </summary>
    void OnEnable()
    {
        if (_manager == null)
        {
            _manager = this;
        }
        forMobile = true;
        StaticVariables.forMobile = forMobile;
    }

    /// <summary>
    /// Clears the static handle whenever this instance is disabled, without checking which instance
    /// is stored.
    /// </summary>
    void OnDisable()
    {
        if (_manager != null)
        {
            _manager = null;
        }
    }

	void Start () 
	{
        if (introLevlComplete != null)
        {
            introLevlComplete.SetActive(false);
        }
        if (introLevelFail != null)
        {
            introLevelFail.SetActive(false);
        }
        if (exitPopUp != null)
        {
            exitPopUp.SetActive(false);
        }
        // With no Is_NewGame key saved, theme and level reset to Theme1 level 1 and the menu-page
        // action runs. LevelWin and LevelFail write that key later.
        if (!PlayerPrefs.HasKey(MyGamePrefs.Is_NewGame))
        {
            StaticVariables.ThemeName = "Theme1";           
            StaticVariables._levelNumber = 1;
            gameConfigs.Instance.runActions(gameConfigs.MENU_page);
        }
        _reload.text = string.Empty;
        Screen.lockCursor = true;
        // Level numbers are 1-based, so 0 would become index -1 below. It is raised to 1 here.
        if (StaticVariables._levelNumber == 0)
        {
            StaticVariables._levelNumber = 1;
        }
		_player =  GameObject.FindGameObjectWithTag("Player");
		_levelManager = GetComponent<LevelManager>();
        if (StaticVariables.ThemeName == "Theme1")
        {
            // Arrays are 0-based, so level N uses index N-1. SetLevel and SetPlayerCamera also map
            // -1 to 0, which covers a zero _levelNumber1 in the other branch.
            _levelManager.SetLevel(StaticVariables._levelNumber - 1);
            SetPlayerCamera(StaticVariables._levelNumber - 1);
            if (_spotLights != null)
            {
                // Random.Range with int arguments returns 0 to 9. So 6 to 9 (four chances in ten)
                // switch on the spot lights, and 0 to 5 the normal lights.
                float t = UnityEngine.Random.Range(0, 10);
                if (t > 5f)
                {
                    _spotLights.SetActive(true);
                    _normalLights.SetActive(false);
                }
                else
                {
                    _spotLights.SetActive(false);
                    _normalLights.SetActive(true);
                }
            }
        }
        else
        {
            _levelManager.SetLevel(StaticVariables._levelNumber1 - 1);
            SetPlayerCamera(StaticVariables._levelNumber1 - 1);
        }
        
		// Every bullet camera starts off. SetBulletCamera turns one on for a head shot.
		for (int i = 0; i < _camerasForBulltes.Length; i++)
		{
			_camerasForBulltes[i].gameObject.SetActive(false);
		}
		zoomMode = false;
        if (StaticVariables.ThemeName == "Theme1")
        {
            if (StaticVariables._levelNumber != 0)
            {
                _levelNumber.text = StaticVariables._levelNumber + "/15";
            }
            else
            {
                _levelNumber.text = "1/15";
            }

        }
        else
        {
            if (StaticVariables._levelNumber1 != 0)
            {
                _levelNumber.text = StaticVariables._levelNumber1 + "/15";
            }
            else
            {
                _levelNumber.text = "1/15";
            }
        }
		_details.text = "TARGET";

		// Play controls stay hidden and time stays frozen until OFFLevelDetails closes the
		// briefing.
		SetPlayAreaUI(false);
		Time.timeScale = 0;
		_state = GunStateProp.shooting;
        _levelPause.SetActive(false);
        _levelFail.SetActive(false);
        // On a 1080-pixel-tall screen this gives 202.5 to 810. The slider starts at the minimum,
        // which Update treats as not zoomed.
        sliderMinHeight = Screen.height * 0.1875f;
        sliderMaxHeight = Screen.height * 0.75f;
        StaticVariables._sliderValue = sliderMinHeight;
		headShotCount = 0;
		levelWin = false;
		levelFail = false;
		// The magazine size comes from the selected gun, so _GunsPropertie needs an entry for
		// every gun number.
		bulletsCount = _GunsPropertie[StaticVariables._selectedGunNumber]._bulletsCount;
		RatePopUp.SetActive(false);	
	}

	void Update () 
	{
		Shoot();
		// ZoomClicked is called only when slider position and zoomMode disagree, with a 5-pixel
		// band above the minimum counted as not zoomed.
		if (StaticVariables._sliderValue > sliderMinHeight + 5 && !zoomMode)
		{
			_cameraController.ZoomClicked();
		}
		else if(StaticVariables._sliderValue <= sliderMinHeight + 5 && zoomMode)
		{
			_cameraController.ZoomClicked();
		}
		// Maps the slider to a magnification as (value - min) / (max - min) * sliderMaxValue. With
		// min 150, max 600, value 375 and sliderMaxValue 10, this gives 0.5 * 10 = 5, shown as "5
		// X".
		float _scopeVal = ((StaticVariables._sliderValue - (sliderMinHeight))/(sliderMaxHeight - sliderMinHeight)) * (sliderMaxValue);
		_scopeText =  Math.Round(_scopeVal,2) + " X";

		if(Input.GetKeyDown(KeyCode.A))
		{
			Screen.lockCursor = true;
		}
		// Keyboard F fires the same shot as the on-screen control.
		if(Input.GetKeyDown(KeyCode.F))
		{
			BulletShoot();
		}
	}
	
	void Shoot()
	{
		// Slider input is read only while _state is neither idle nor reloading.
		if(_state != GunStateProp.idle && _manager._state != GunStateProp.reloading)
		{
			if(!forMobile)
			{
				// A drag counts only if it starts on the slider bar. slideBarTouch then keeps
				// tracking until the button is released, even if the pointer leaves the bar.
				if( Input.GetMouseButtonDown(0) && _sliderBar.HitTest(Input.mousePosition))
				{
					slideBarTouch = true;
				}
					
				if(Input.GetMouseButton(0))
				{
					Debug.Log(_state);
					if( slideBarTouch && _state != GunStateProp.reloading)
					{
						_scopeValText.text = _scopeText;
						Rect sliderRect = _sliderBar.pixelInset;
						StaticVariables._sliderValue = Mathf.Clamp(Input.mousePosition.y , sliderMinHeight , sliderMaxHeight);
                        // Places the bar from the clamped value v as y = v - (min - H/10) * (v /
                        // min), where H/10 is integer division. With H 800 and min 150: v 150
                        // gives y 80, and v 600 gives 600 - 70*4 = 320.
                        sliderRect.y = StaticVariables._sliderValue - (sliderMinHeight - Screen.height / 10) * (StaticVariables._sliderValue / sliderMinHeight); 
						_sliderBar.pixelInset = sliderRect;
					}
				}
				
				if(Input.GetMouseButtonUp(0))
				{
					slideBarTouch = false;
				}
				
			}
			else
			{
                // Only a single-finger touch drives the slider. No touch or a second finger ends
                // any drag.
                if (Input.touchCount == 1 && _state != GunStateProp.reloading)
                {
                    Touch _touch = Input.GetTouch(0);
                    if (_touch.phase == TouchPhase.Began)
                    {
                        _downTime = Time.time;
                        if (_sliderBar.HitTest(_touch.position))
                        {
                            slideBarTouch = true;
                        }
                    }

                    if (_touch.phase == TouchPhase.Stationary || _touch.phase == TouchPhase.Moved)
                    {
                        if (slideBarTouch)
                        {
                            _scopeValText.text = _scopeText;
                            Rect sliderRect = _sliderBar.pixelInset;
                            StaticVariables._sliderValue = Mathf.Clamp(_touch.position.y, sliderMinHeight, sliderMaxHeight);
                            sliderRect.y = StaticVariables._sliderValue - (sliderMinHeight - Screen.height / 10) * (StaticVariables._sliderValue / sliderMinHeight); 
                            _sliderBar.pixelInset = sliderRect;
                        }
                    }

                    if (_touch.phase == TouchPhase.Ended)
                    {
                        slideBarTouch = false;
                        // Clamped again on release so the stored value always stays inside the
                        // slider range.
                        StaticVariables._sliderValue = Mathf.Clamp(StaticVariables._sliderValue, sliderMinHeight, sliderMaxHeight);
                    }
                }
                else
                {
                    slideBarTouch = false;
                }
			}
		}
			
	}

    public void BulletShoot()
	{
		// Firing needs zoom on and _state not idle. A ray that hits no collider within 10000 units
		// returns without spending a round or playing anything.
		if(_state == GunStateProp.idle ||  !zoomMode  )
        {
            return;
        }
		RaycastHit hit;
		
		if (Physics.Raycast(_cameraController._targetCamera.transform.position, _cameraController._targetCamera.transform.forward, out hit , 10000 )) 
		{
			bool enemyHeadShot = false;
			bulletsCount--;
			Vector3 _endPos = Vector3.zero;
			_state = GunStateProp.shooting;
			// Head shots start the bullet from _gunEndPos, and all other hits from _gunEndPos2.
			if(hit.transform.tag == "Enemy" && hit.transform.name == "head")
			{
				_endPos = _gunEndPos.transform.position;
			}
			else
			{
                _endPos = _gunEndPos2.transform.position;
			}
			
			_gun.GetComponent<Animator>().SetTrigger("Shoot");
			// The bullet prefab is chosen by gun number, so _bulletPrefabs must line up with
			// _GunsPropertie.
			GameObject _obj = Instantiate(_bulletPrefabs[StaticVariables._selectedGunNumber] ,_endPos, Quaternion.identity) as GameObject;
			_currentBullet = _obj.GetComponent<Bullet>();
			_currentBullet.target = hit.point;
			if(hit.transform.tag == "Enemy")
			{
				if(hit.transform.name == "head")
				{
					_shoot.pitch = 0.4f;
					_shoot.Play();
					
					enemyHeadShot = true;
					headShotCount++;
					// Head shots pass 200 and false to Bullet.Shoot and start the bullet camera.
					// The empty-magazine check for this path runs later, in BulletCameraOff or
					// After.
					_currentBullet.Shoot(hit.point, 200 , false);
					SetBulletCamera();
				}
				else
				{
					_shoot.pitch = 1f;
					_shoot.Play();
					
					_shellFall.pitch = 1f;
					_shellFall.Play();
					_currentBullet.Shoot(hit.point, 1000 , true);
                    // An empty magazine schedules Reload after 1 second. The reloading test stops
                    // it being scheduled twice.
                    if (bulletsCount == 0 && _state != GunStateProp.reloading)
					{
						_state = GunStateProp.reloading;
						Invoke("Reload" , 1f);
					}
				}
				// Every collider tagged Enemy must carry an EnemyChild, which is told whether the
				// hit was a head shot.
				hit.transform.GetComponent<EnemyChild>().BulletHit(enemyHeadShot);	
			}
			else
			{
				_shoot.pitch = 1f;
				_shoot.Play();
				
				_shellFall.pitch = 1f;
				_shellFall.Play();
				_currentBullet.Shoot(hit.point, 1200 , true);
				// Hits on anything but an enemy call After one second later, which puts _state
				// back to idle.
				Invoke("After" , 1f);
                if (bulletsCount == 0 && _state != GunStateProp.reloading)
				{
					_state = GunStateProp.reloading;
					Invoke("Reload" , 1f);
				}
			}

			// The main camera starts 4 units higher and eases back down to where it was.
			float _pos = Camera.main.transform.position.y;
			iTween.MoveFrom(Camera.main.gameObject , iTween.Hash("y", _pos + 4 ,  "easetype", iTween.EaseType.linear , "local", false));
		}
	}
	
	/// <summary>
	/// Shows the typed text and saves the slider before dropping it to the minimum, which makes
	/// Update unzoom. The reload sound plays at half the gun's reload time and AfterReload runs at
	/// the full time, so a _reloadTIme of 2 gives sound at 1 s and refill at 2 s.
	/// </summary>
	void Reload()
	{
		StartCoroutine("SetText", "Reloading...");
		_state = GunStateProp.reloading;
		tempSliderVal = StaticVariables._sliderValue;
		StaticVariables._sliderValue = sliderMinHeight;

        _cameraController._gunAnim.SetBool("ReloadGun", true);
		Invoke("ReloadSound", _GunsPropertie[StaticVariables._selectedGunNumber]._reloadTIme/2.0f);
		Invoke("AfterReload" , _GunsPropertie[StaticVariables._selectedGunNumber]._reloadTIme);
	}
	
	/// <summary>
	/// Types _text onto the reload label one character every 0.2 seconds. Inserting at i appends,
	/// because temp already holds i characters, so "Reloading..." is complete after 11 waits, 2.2
	/// s.
	/// </summary>
	IEnumerator SetText(string _text)
	{
		string temp = string.Empty;
		for (int i = 0; i < _text.Length; i++) 
		{
			temp = temp.Insert(i , _text[i] +"");
			_reload.text = temp;
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	void ReloadSound()
	{
		AudioSource.PlayClipAtPoint(SoundManager._soundManager._reload , Vector3.zero);
	}
	
	/// <summary>
	/// Refills the magazine, restores the slider position saved by Reload and returns _state to
	/// idle.
	/// </summary>
	void AfterReload()
	{
		_reload.text = string.Empty;
        _state = GunStateProp.idle;
		bulletsCount = _GunsPropertie[StaticVariables._selectedGunNumber]._bulletsCount;
		StaticVariables._sliderValue = tempSliderVal;
        _cameraController._gunAnim.SetBool("ReloadGun", false);
	}

	/// <summary>
	/// Every non-null enemy strictly closer than _dis to _pos is told to shoot the player.
	/// Destroyed entries compare equal to null and are skipped.
	/// </summary>
	public void AlertAllEnemy(Vector3 _pos , float _dis)
	{
		foreach (EnemyScript _script in _enemys)
		{
			if(_script != null && Vector3.Distance(_script.gameObject.transform.position ,_pos) < _dis) 
			{
				_script.ShootPlayer();
			} 
		}
	}

	public void SetBulletCamera()
	{
		// Levels 1 to 8 of the current theme use bullet camera 0 and later levels use camera 1, so
		// _camerasForBulltes needs at least two entries.
		if((StaticVariables._levelNumber <= 8 && StaticVariables.ThemeName == "Theme1") || (StaticVariables._levelNumber1 <= 8 && StaticVariables.ThemeName == "Theme2"))
		{
			selectedCam = 0;
		}
		else
		{
			selectedCam = 1;
		}
		_camerasForBulltes[selectedCam].gameObject.SetActive(true);
		// SendMessage calls SetTheValues by name on that camera object. OffEffect hides the fire
		// effect again after 2 seconds.
		_camerasForBulltes[selectedCam].SendMessage("SetTheValues");
		_cameraController._pointerTexture.enabled = false;
		_cameraController.fireEffect.SetActive(true);
        iTween.ScaleFrom(_cameraController.fireEffect.gameObject , iTween.Hash("x" ,0.01 , "y" ,0.01  , "time" , 0.8f, "local",true));
		Invoke("OffEffect" , 2f);
	}	

	void OffEffect()
	{
		_cameraController.fireEffect.SetActive(false);
	}

	/// <summary>
	/// Ends the bullet camera. Its magazine check covers head shots, whose branch in BulletShoot
	/// does not do that check.
	/// </summary>
	public void BulletCameraOff()
	{
		Debug.Log("Bullet Camera Called");
		_camerasForBulltes[selectedCam].SendMessage("SetBackValues");
		_cameraController.fireEffect.SetActive(false);
		
		if(bulletsCount == 0 && _state != GunStateProp.reloading)
		{
			_state = GunStateProp.reloading;
			Invoke("Reload" , 1f);
		}
	}

	/// <summary>
	/// Parents the player under the 0-based level's spawn point and zeroes its local position and
	/// rotation, so the player takes that point's pose. An index of -1 is mapped to 0.
	/// </summary>
	private void SetPlayerCamera(int number)
	{
        if (number == -1)
        {
            number = 0;
        }
		_levelManager._playerPos[number].SetActive(true);
		_player.transform.parent = _levelManager._playerPos[number].transform;
		_player.transform.localPosition =  Vector3.zero;
		_player.transform.localRotation  = Quaternion.Euler(Vector3.zero);
	}

	public void After()
	{
		// Repeated calls do nothing while _state is idle. _state is set to idle first, so the
		// reloading test below always passes and an empty magazine schedules Reload.
		if(_state != GunStateProp.idle)
		{
			_state = GunStateProp.idle;
			if(_camerasForBulltes[selectedCam].gameObject.activeInHierarchy)
			{
				_camerasForBulltes[selectedCam].SendMessage("SetBackValues");
				if(bulletsCount == 0 && _state != GunStateProp.reloading)
				{
					_state = GunStateProp.reloading;
					Invoke("Reload" , 1f);
				}
			}
			_cameraController.SetTouchPosition();
			if(zoomMode)
            {
                _cameraController._pointerTexture.enabled = true;
            }
		}
	}

    /// <summary>
    /// Does nothing once the level is won or failed, so the pause toggle cannot bring the controls
    /// back after that. Otherwise it clamps the slider, places the bar with the same formula as
    /// Shoot and fills or clears the zoom and target labels.
    /// </summary>
    public void SetPlayAreaUI(bool on)
    {
        if (levelWin || levelFail)
            return;
        
        _slider.gameObject.SetActive(on);
        _sliderBar     		.gameObject.SetActive(on);
        _pause              .gameObject.SetActive(on);
        _shootButton        .gameObject.SetActive(on);
        _targetBG           .gameObject.SetActive(on);

		Rect sliderRect = _sliderBar.pixelInset;
		
		StaticVariables._sliderValue = Mathf.Clamp(StaticVariables._sliderValue , sliderMinHeight , sliderMaxHeight);
		sliderRect.y = StaticVariables._sliderValue - (sliderMinHeight - Screen.height / 10) * (StaticVariables._sliderValue / sliderMinHeight); 
		_sliderBar.pixelInset = sliderRect;
		
		
		if(!on)
		{
			_scopeValText.text = string.Empty;
			_targetVal.text = string.Empty;	
		}
		else
		{
			_scopeValText.text = _scopeText;
			_targetVal.text = _levelManager.targetedCount.ToString();
		}
    }
	

	/// <summary>
	/// A failed level never turns into a win, but the reload label is hidden either way.
	/// </summary>
	public void LevelWin()
	{
		_reload.enabled = false;
		if(levelFail)
		{
			return;
		}
		_state = GunStateProp.shooting;
		// Controls are hidden before levelWin is set below, because SetPlayAreaUI returns early
		// once it is true.
		SetPlayAreaUI(false);
        if (!PlayerPrefs.HasKey(MyGamePrefs.Is_NewGame))
        {
            PlayerPrefs.SetString(MyGamePrefs.Is_NewGame, "false");
            introHeadShot.text = headShotCount.ToString();
            // The reward is 5000 plus 5000 per head shot, so 3 head shots show 20000.
            introTotal.text = (5000 + 5000 * headShotCount).ToString();
            introLevlComplete.SetActive(true);
        }
        else
        {
            _levelComplete.CallAllAnims();
        }		
		levelWin = true;
		SoundManager._soundManager.OnLevelComplete();
		StartCoroutine("SetScoreOfMissionReward", 5000);

        if (StaticVariables.ThemeName == "Theme1")
        {
            // The next level unlocks only when the won level is the highest unlocked one, so
            // replaying an earlier level changes nothing.
            if (StaticVariables._levelNumber == StaticVariables._unlockedLevels)
            {
                StaticVariables._unlockedLevels++;
                PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
            }
            // Level 15 is the last, so the next-mission button is disabled.
            if (StaticVariables._levelNumber == 15)
            {
                _nextMission.enabled = false;
            }
        }
        else if (StaticVariables.ThemeName == "Theme2")
        {
            if (StaticVariables._levelNumber1 == StaticVariables._unlockedLevels1)
            {
                StaticVariables._unlockedLevels1++;
                PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
            }
            if (StaticVariables._levelNumber1 == 15)
            {
                _nextMission.enabled = false;
            }
        }

		// Adds the same reward to the saved running score.
		StaticVariables._scoreVal = StaticVariables._scoreVal + (int)(5000 + 5000 * headShotCount);
		PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);

		// The rating/share check and the level-complete ad action both run 1 second after the win.
		Invoke("CheckRate" , 1f);   
        Invoke("AdLevelWin" , 1f);
	}

    public void UnlockNativePopUpforLevels()
    {
        print("UnlockALlLevelsNATIVE");

        NativePopUp.Instance.UnLockAllLevels();
    }

    public void UnlockNativePopUpforGuns()
    {
        print("UnlockALlGunsNATIVE");

        NativePopUp.Instance.UnLockAllChar();
    }

    public void AdLevelWin()
    {
        // The page action runs only on Windows Phone 8 players. Elsewhere only a log line is
        // printed.
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            gameConfigs.Instance.runActions(gameConfigs.LEVELCOMPLETE_page);
        }
        else
        {
            print("AdLevelWin is Calling In PC");
        }
    }

    public void AdLevelFail()
    {
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            gameConfigs.Instance.runActions(gameConfigs.LEVELFAIL_page);
        }
        else
        {
            print("AdLevelFail is Calling In PC");
        }
        // Time is frozen on every platform once the fail ad step runs.
        Time.timeScale = 0;
    }

    void CheckRate()
    {
        // GetInt returns 0 for a missing key, so an unset status counts as not rated. Every third
        // level of the current theme then shows the rating prompt and skips the share check.
        // Levels 7, 10 and 14 otherwise show the share prompt.
        if (PlayerPrefs.GetInt("RATING_STATUS") == 0)
        {
            if ((StaticVariables._levelNumber % 3 == 0 && StaticVariables.ThemeName == "Theme1") || (StaticVariables._levelNumber1 % 3 == 0 && StaticVariables.ThemeName == "Theme2"))
            {
                NativePopUp.Instance.Show_Rate1();
                return;
            }
        }
        int level = StaticVariables.ThemeName == "Theme2" ? StaticVariables._levelNumber1 : StaticVariables._levelNumber;
        if (level == 7 || level == 10 || level == 14)
        {
            NativePopUp.Instance.Show_Share();
        }
    }
	
	public void NextMission()
	{
        if (StaticVariables.ThemeName == "Theme1")
        {
            // Advances the current theme's level, capped at 15. It then sets LoadingGame.levelname
            // to GunSelection before loading LoadingScene.
            if (StaticVariables._levelNumber < 15)
            {
                StaticVariables._levelNumber++;
            }
        }
        else
        {
            if (StaticVariables._levelNumber1 < 15)
            {
                StaticVariables._levelNumber1++;
            }
        }
		LoadingGame.levelname = "GunSelection";
		Application.LoadLevel("LoadingScene");
	}
	
	public void LevelFail()
	{
		_reload.gameObject.SetActive(false);
		SetPlayAreaUI(false);
        if (!PlayerPrefs.HasKey(MyGamePrefs.Is_NewGame))
        {
            PlayerPrefs.SetString(MyGamePrefs.Is_NewGame, "false");
            introLevelFail.SetActive(true);
        }
        else
        {
            _levelFail.SetActive(true);
        }
		// The fail count persists across sessions. Every third fail offers to unlock levels while
		// either theme has fewer than 15 unlocked; otherwise every fifth offers guns unless
		// UnlockedGuns equals 1_1_1_1_1_1. At fail 15 both tests pass, and the levels offer wins.
		int _failTimes = PlayerPrefs.GetInt("GAME_LEVELFAIL") + 1;
		PlayerPrefs.SetInt("GAME_LEVELFAIL", _failTimes);
		if (_failTimes % 3 == 0 && (StaticVariables._unlockedLevels < 15 || StaticVariables._unlockedLevels1 < 15))
			{
					// The ad action follows one second after a popup, or runs alone after 0.75 s.
					Invoke("UnlockNativePopUpforLevels", 0.75f);	
                    Invoke("AdLevelFail", 1.75f);	
			}
			else if ((_failTimes % 5 == 0) && (PlayerPrefs.GetString("UnlockedGuns") != "1_1_1_1_1_1"))
			{
				Invoke("UnlockNativePopUpforGuns", 0.75f);
                Invoke("AdLevelFail", 1.75f);	
			}
            else
            {
                 Invoke("AdLevelFail", 0.75f);		
            }

        // Set after SetPlayAreaUI, which would otherwise return early and leave the controls
        // visible.
        levelFail = true;
		SoundManager._soundManager.OnLevelFail();
	}

	public void LevelPause()
	{
		// Pausing stores the current time scale and freezes time, and hides controls. Resuming
		// shows them again and ends with timeScale 1.
		if(!levelPaused)
		{
			levelPaused = true;
			_levelPause.SetActive(true);
			SetPlayAreaUI(false);
			
			prevTimeScale = Time.timeScale;
			Time.timeScale = 0;
		}
		else
		{
			levelPaused = false;
			_levelPause.SetActive(false);
			SetPlayAreaUI(true);
			Time.timeScale = prevTimeScale;
			Time.timeScale = 1;
		}
		
	}
	
	
	// Level Details
	public void OFFLevelDetails()
	{
		// Closes the briefing from Start: enables the shoot button, unfreezes time, shows the play
		// controls and sets _state to idle.
		_shootButton.enabled = true;
		Time.timeScale = 1;
		_levelDetailsUI.SetActive(false);
		SetPlayAreaUI(true);
		_state = GunStateProp.idle;
	}

	/// <summary>
	/// The first of three chained counters. After 1 s it adds deltaTime * val each step with about
	/// 0.01 s waits, so counting takes about one second whatever val is. It then prints the exact
	/// value and starts the head-shot counter.
	/// </summary>
	IEnumerator SetScoreOfMissionReward(int val)
	{
		yield return new WaitForSeconds(1f);
		while (val > tempScoreVal)
		{
			tempScoreVal += Time.deltaTime * val;
			_missionReward.text = ((int)tempScoreVal) + "";
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVal = 0;
		_missionReward.text = val + "";
		StartCoroutine("SetScoreOfHeadShots", (int)(headShotCount * 5000));
	}
	
	/// <summary>
	/// With 0 head shots, val is 0, the loop is skipped and 0 shows after the half-second wait. The
	/// total counter starts next.
	/// </summary>
	IEnumerator SetScoreOfHeadShots(int val)
	{
		yield return new WaitForSeconds(0.5f);
		while (val > tempScoreVal)
		{
			tempScoreVal += Time.deltaTime * val;
			_headShots.text = ((int)tempScoreVal) + "";
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVal = 0;
		_headShots.text = val + "";
		StartCoroutine("SetScoreOfTotal", (int)(5000 + 5000 * headShotCount));
	}
	
	/// <summary>
	/// Counts up to the same 5000 plus 5000 per head shot that LevelWin added to the score.
	/// </summary>
	IEnumerator SetScoreOfTotal(int val)
	{
		yield return new WaitForSeconds(0.5f);
		while (val > tempScoreVal)
		{
			tempScoreVal += Time.deltaTime * val;
			_totalScore.text = ((int)tempScoreVal) + "";
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVal = 0;
		_totalScore.text = val + "";
	}
}
