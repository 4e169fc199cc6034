/*
 * Runs the main menu. This object glides toward a target transform chosen by the button handlers,
 * each page's ButtonAnims play or reverse as pages swap, and particle emission marks the active
 * page. A moving flag, cleared one second later by MovingFalse, makes every page handler ignore
 * clicks while a transition runs. Two level tracks of 15 levels each are browsed through the
 * static level numbers and limited by the unlocked counts. Start schedules the intro, decides on
 * the rate popup and hides unneeded buttons, and OnStartMission records the chosen theme before
 * loading gun selection.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour 
{
	public ButtonAnims homePage;
	public ButtonAnims settingsPage;
	public ButtonAnims storePage;
    public ButtonAnims themePage;
    public ButtonAnims dailyBonus;
    public static MenuManager _menuManager;
    public GameObject _playClickPos;
    public GameObject _startPos;
    public GameObject _settingsPos;
	public GameObject _storePos;
	/// <summary>
	/// Pose that Update eases toward; it starts as this object's own transform, so nothing moves
	/// until a handler changes it.
	/// </summary>
	private Transform _targetPos;
	public GUIText _levlNumber;
	public GUIText _levlNumber1;
	public GUITexture _next;
	public GUITexture _pre;
	public GameObject _storeParent;
	public ParticleSystem _settingsParticle;
	public ParticleSystem _storeParticle;
	public ParticleSystem _playParticel;
    private bool moving;
	public GUITexture unlockAllLevels;
    public GUITexture cliamButton;
    public GUITexture dailyBonusBtn;
	public MoveUIBase _sideUnlockLevelsPopup;
    /// <summary>
    /// Static counter persisted as UnlockLEvelsPopUPCount that spaces out the unlock-levels popup.
    /// </summary>
    static int levelSelLoadedNumber;
	/// <summary>
	/// Set 1.5 s after the popup opens, so the click that opened it cannot close it at once.
	/// </summary>
	bool canTouch;
	public GameObject ratePopUpGameObject;
	public	GameObject exitPopupGameObject;
    void OnEnable()
    {
        if (_menuManager == null)
        {
            _menuManager = this;
        }
        // Resets time scale whenever the menu is enabled, so the delays in this scene run
        // normally.
        Time.timeScale = 1;
    }

    void OnDisable()
    {
        if (_menuManager != null)
        {
            _menuManager = null;
        }
    }

	// Use this for initialization
	void Start () 
    {
		_targetPos = transform;
        themePage.ReverseAll();
		// The selected level on both tracks is reset to 1 each time the menu starts.
		_levlNumber.text = "1" + "/" + "15"; 
        _levlNumber1.text = "1" + "/" + "15"; 
        StaticVariables._levelNumber = 1;
        StaticVariables._levelNumber1 = 1;
		_pre.enabled = false;
		Invoke("After", 4);
		_settingsParticle.enableEmission = false;
		_storeParticle.enableEmission = false;
		_playParticel.enableEmission = false;

		if (StaticVariables._unlockedLevels == 15 && StaticVariables._unlockedLevels1 == 15)
        {
            unlockAllLevels.enabled = false;
		}
		else
		{
			iTween.ScaleFrom(unlockAllLevels.gameObject,iTween.Hash("x", -0.01f,"y",-0.01f,"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.spring));
		}


		ratePopUpGameObject.SetActive(false);
		
		exitPopupGameObject.SetActive(false);
		
		// The rate popup shows when the stored count is a multiple of three (including 0 when
		// unset), the rating status is 0, and more than two levels are unlocked.
		if(PlayerPrefs.GetInt("RATING_COUNT") % 3 == 0 && PlayerPrefs.GetInt("RATING_STATUS") == 0 && StaticVariables._unlockedLevels > 2)
		{
			Debug.Log("RATE --- ");
			NativePopUp.Instance.Show_Rate1();
		}

        // _dailyBonusClaimed holds a PlayerPrefs key name; a stored 1 hides the daily bonus
        // button.
        if (PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed) == 1)
        {
            dailyBonusBtn.enabled = false;
        }
	}

	void After()
	{
        homePage.CallAllAnims();
		// Runs 4 s after Start: it brings in the home buttons and stops the main camera's
		// Animator.
		Camera.main.GetComponent<Animator>().enabled = false;
	}

	// Update is called once per frame
	void Update () 
    {
		// Frame-rate-scaled smoothing: each frame covers deltaTime*5 of the remaining distance,
		// about 8% at 60 fps, so the motion slows as it nears the target.
		transform.position = Vector3.Lerp(transform.position,_targetPos.position,Time.deltaTime*5.0f);
		transform.rotation = Quaternion.Slerp(transform.rotation,_targetPos.rotation,Time.deltaTime*5.0f);

		// Closes the levels popup on a click release once canTouch allows it, then locks touch
		// again.
		if (StaticVariables.unlockAllLevelsShowing && Input.GetMouseButtonUp(0) && canTouch)
		{
			Debug.Log ("Caleed MouseUp");
			_sideUnlockLevelsPopup.Reverse();
			StaticVariables.unlockAllLevelsShowing = false;
			canTouch = false;
		}
	}
	public void OnPlayClick()
	{
        if (!moving)
        {
            // Clears moving after one second; until then this and the other page handlers do
            // nothing.
            Invoke("MovingFalse", 1);
            homePage.ReverseAll();

            _targetPos = _playClickPos.transform;
            themePage.CallAllAnims();
			_settingsParticle.enableEmission = false;
			_storeParticle.enableEmission = false;
			_playParticel.enableEmission = true;
			moving = true;

			if (StaticVariables._unlockedLevels == 15 && StaticVariables._unlockedLevels1 == 15)
            {
				unlockAllLevels.enabled = false;
			}
			else
			{   
				levelSelLoadedNumber= PlayerPrefs.GetInt("UnlockLEvelsPopUPCount");
				// Same three-step cycle as the gun screen: a stored 0 or 1 is incremented, and a
				// stored 2 shows the popup and resets, so it opens on every third Play click while
				// levels remain locked.
				if (levelSelLoadedNumber < 2)
				{
					levelSelLoadedNumber++;
				}
				else
				{
					levelSelLoadedNumber = 0;
					_sideUnlockLevelsPopup.CallStart();
					StaticVariables.unlockAllLevelsShowing = true;
					Invoke("AfterTouch", 1.5f);
				}
				PlayerPrefs.SetInt("UnlockLEvelsPopUPCount", levelSelLoadedNumber);
			}
        }
	}

	void AfterTouch()
	{
		canTouch = true;
	}

	public void OnHomeClick()
	{
        if (!moving)
        {
            Invoke("MovingFalse", 1);
            _targetPos = _startPos.transform;
            homePage.CallAllAnims();
            themePage.ReverseAll();
			moving = true;
        }
	}

    public void OnThemeHomeClick()
    {
        if (!moving)
        {
            Invoke("MovingFalse", 1);
            _targetPos = _startPos.transform;
            homePage.CallAllAnims();
            themePage.ReverseAll();
			moving = true;
        }
    }

	public void OnSettingsClick()
	{
        if (!moving)
        {
            Invoke("MovingFalse", 1);
            _targetPos = _settingsPos.transform;
            homePage.ReverseAll();
            settingsPage.CallAllAnims();
			_settingsParticle.enableEmission = true;
			_storeParticle.enableEmission = false;
			_playParticel.enableEmission = false;
			moving = true;
        }
	}
	
	public void OnSettingsHome()
	{
        if (!moving)
        {
            // Reloads the unlock counts from PlayerPrefs before returning home, so the level
            // browsers use the stored values.
            StaticVariables._unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
            StaticVariables._unlockedLevels1 = PlayerPrefs.GetInt("UnlockedLevels1");
            Invoke("MovingFalse", 1);
            _targetPos = _startPos.transform;
            homePage.CallAllAnims();
            settingsPage.ReverseAll();
			moving = true;
        }
	}

	public void OnStoreClick()
	{
        if (!moving)
        {
            Invoke("MovingFalse", 1);
            _targetPos = _storePos.transform;
            homePage.ReverseAll();
            storePage.CallAllAnims();
			_settingsParticle.enableEmission = false;
			_storeParticle.enableEmission = true;
			_playParticel.enableEmission = false;
			moving = true;
        }
	}
	
	public void ONStoreHomeClick()
	{
        if (!moving)
        {
            Invoke("MovingFalse", 1);
            _targetPos = _startPos.transform;
            storePage.ReverseAll();
            homePage.CallAllAnims();
			moving = true;
        }
	}

	public bool LevelUnlockCheck(int number)
	{
        // True when number is at or below the unlocked count for the first track.
        if (StaticVariables._unlockedLevels >= number)
        {
			return true;
		}
		return false;
	}
	
	public bool LevelUnlockCheck1(int number)
	{
        if (StaticVariables._unlockedLevels1 >= number)
        {
			return true;
		}
		return false;
	}

	public void NextButtonClick()
	{
        // Advances only if the next level is unlocked and the current one is below 15: with 3
        // unlocked, level 2 moves to 3, but level 3 stays because 4 exceeds 3.
        if (LevelUnlockCheck(StaticVariables._levelNumber + 1))
        {
			if(StaticVariables._levelNumber == 15)
            {
				return;
			}
            StaticVariables._levelNumber++;

            _levlNumber.text =  StaticVariables._levelNumber.ToString() + "/" + "15"; 
		}
	}
	public void PreButtonClick()
    {
        // Level 1 is the floor, and going back needs no unlock check.
        if (StaticVariables._levelNumber == 1)
        {
			return;
		}
        StaticVariables._levelNumber--;

        _levlNumber.text =  StaticVariables._levelNumber.ToString() + "/" + "15"; 
	}
	
	public void NextButtonClick1()
	{
        // Same rules as NextButtonClick, applied to the second track through _unlockedLevels1.
        if (LevelUnlockCheck1(StaticVariables._levelNumber1 + 1))
        {
			if(StaticVariables._levelNumber1 == 15)
            {
				return;
			}
            StaticVariables._levelNumber1++;
            
		    _levlNumber1.text =  StaticVariables._levelNumber1.ToString() + "/" + "15"; 
		}
	}
	
	public void PreButtonClick1()
	{
        if (StaticVariables._levelNumber1 == 1)
        {
			return;
		}
        StaticVariables._levelNumber1--; 
        
		_levlNumber1.text =  StaticVariables._levelNumber1.ToString() + "/" + "15"; 
	}

	public void OnStoreNext()
	{
		// Store pages toggle between x 0 and -0.95, with only the button leading away from the
		// current page enabled.
		_pre.enabled = true;
		_next.enabled = false;
		iTween.MoveTo(_storeParent, iTween.Hash("x", -0.95f, "easetype", iTween.EaseType.linear));
	}

	public void OnStorePre()
	{
		_next.enabled = true;
		_pre.enabled = false;
		iTween.MoveTo(_storeParent, iTween.Hash("x", 0, "easetype", iTween.EaseType.linear));
	}

    public void MovingFalse()
    {
        moving = false;
    }

	public void OnStartMission(int number)
	{
        // Theme numbers become names like Theme1, and GunSelection.PlayGame later appends Level1.
        StaticVariables.ThemeName = "Theme" + number.ToString();
		Application.LoadLevel("GunSelection");
	}
}
