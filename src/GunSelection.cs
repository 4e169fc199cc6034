/*
 * Drives the gun selection screen. It loads a per-gun unlock string from PlayerPrefs, parses it
 * into the _unlockedGuns flags, shows the chosen gun model with its name highlighted and its
 * properties texture, and lets the player play with an unlocked gun or buy a locked one with the
 * saved score. Awake seeds and parses the unlock data before Start restores the last selected gun;
 * Start, SelectGun and BUYGUN all route through SetGun. While guns remain locked, an unlock-all
 * popup appears on every third start of this scene and closes on any click release. EnableShopUI
 * and DisableShopUI slide a shop panel in and out while hiding or showing the selection widgets.
 */
using UnityEngine;

public class GunSelection : MonoBehaviour 
{
	public GUITexture[] _gunNames;
	public Texture[] _gunProperties;
    public Texture[] _gunCost;
	public GUITexture _gunPropertieTarget;
    public GUITexture _gunBuyTargetTexture;
	public GameObject[] _guns;
    /// <summary>
    /// One flag per gun, 1 for unlocked and 0 for locked, filled by CheckGunsStatus from the first
    /// five entries of the unlock string.
    /// </summary>
    public int[] _unlockedGuns = new int[5];
    /// <summary>
    /// Prices indexed like _guns; BUYGUN compares the cached score against the entry for the
    /// selected gun.
    /// </summary>
    public int[] _guncosts = new int[5];
	public GUIText _scoreText;
	public MoveUIBase _playButton; 
	/// <summary>
	/// Colour of an unselected gun name, sampled in Start from the fifth name texture before SetGun
	/// recolours the names.
	/// </summary>
	Color _defaultColor;
    /// <summary>
    /// Cached copy of the ScoreVal pref, refreshed by CheckGunsStatus and spent by BUYGUN.
    /// </summary>
    int score;

    public GUITexture unlockAllGuns;
    public MoveUIBase sideUnlockAllGunsPopup;

    /// <summary>
    /// Static counter, persisted as ShowGunNativePopUP, that decides when the unlock-all popup
    /// appears.
    /// </summary>
    static int gunSelloadedTimes;

    public static GunSelection Instance = null;

    void OnEnable()
    {
        // Only the first enabled instance claims the slot, while OnDisable clears it
        // unconditionally.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void OnDisable()
    {
        Instance = null;
    }

    void Awake()
    {
        // Seeds the unlock string on first run so CheckGunsStatus has entries to parse; only the
        // first gun starts unlocked.
        if (!PlayerPrefs.HasKey("UnlockedGuns"))
        {
            PlayerPrefs.SetString("UnlockedGuns", "1_0_0_0_0_0_0");
        }
        StaticVariables._unlockedGuns = PlayerPrefs.GetString("UnlockedGuns", "1_0_0_0_0_0_0");
        CheckGunsStatus();
    }

	void Start ()
    {
        StaticVariables._unlockedGuns = PlayerPrefs.GetString("UnlockedGuns");
		_gunNames[0].color = Color.green;
		_defaultColor = _gunNames[4].guiTexture.color;
        StaticVariables._selectedGunNumber = PlayerPrefs.GetInt("GAME_SELECTEDGUN");
        // The saved selection reads as 0 when no pref exists, and a saved gun that is still locked
        // falls back to gun 0.
        if(_unlockedGuns[StaticVariables._selectedGunNumber] == 0)
        {
            StaticVariables._selectedGunNumber = 0;
        }
        SetGun();

        // When every gun is unlocked the unlock-all button is hidden; otherwise it pulses and the
        // popup counter advances.
        if(StaticVariables._unlockedGuns == "1_1_1_1_1_1")
        {
            unlockAllGuns.gameObject.SetActive(false);
        }
        else
        {
             gunSelloadedTimes = PlayerPrefs.GetInt("ShowGunNativePopUP");
            iTween.ScaleBy(unlockAllGuns.gameObject, iTween.Hash("x", -0.01f, "y", -0.01f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.spring));
            // The counter cycles 0, 1, 2: a stored 0 or 1 is incremented, and a stored 2 shows the
            // popup and resets to 0, so the popup opens on every third start of this scene.
            if (gunSelloadedTimes < 2)
            {
                gunSelloadedTimes++;
            }
            else
            {
                gunSelloadedTimes = 0;
                sideUnlockAllGunsPopup.CallStart();
                StaticVariables.unlockAllGunsShowing = true;
            }
            PlayerPrefs.SetInt("ShowGunNativePopUP", gunSelloadedTimes);
        }
	}

   



	void SetGun()
    {
        Debug.Log("Sel;ected Gun No " + StaticVariables._selectedGunNumber);

        // Reselecting the gun that is already shown returns at once, so neither the pref save nor
        // the slide-in animation repeats.
        if(_guns[StaticVariables._selectedGunNumber].activeInHierarchy)
        {
            return;
        }

        PlayerPrefs.SetInt("GAME_SELECTEDGUN", StaticVariables._selectedGunNumber);
        // Resets every model to its local origin so the MoveFrom below always starts from the same
        // offset.
        for(int i=0; i<_guns.Length; i++)
        {
            _guns[i].transform.localPosition = Vector3.zero;
        }
        for(int i=0; i<_guns.Length; i++)
        {
            if(i == StaticVariables._selectedGunNumber)
            {
                #region Must And Should Enable
                if (!_guns[StaticVariables._selectedGunNumber].activeInHierarchy)
                {
                    // Slides the newly shown gun in from local x 0.8 to its origin over one
                    // second.
                    iTween.MoveFrom(_guns[StaticVariables._selectedGunNumber], iTween.Hash("x", 0.8, "local", true, "time", 1, 
                        "easetype", iTween.EaseType.linear));
                }

                // A locked gun shows its cost texture and hides the play button; an unlocked one
                // shows play and hides the cost.
                if(_unlockedGuns[i] == 0)
                {
                    Debug.Log("Sel;ected Gun No ");
                    _gunBuyTargetTexture.texture = _gunCost[i];
                    _gunBuyTargetTexture.enabled = true;
                    _playButton.Reverse();
                }
                else
                {
                    Debug.Log("Sel;ected Gun No ----");
                    _playButton.CallStart();
                    _gunBuyTargetTexture.enabled = false;
                }
                _guns[i].SetActive(true);
                _gunNames[i].guiTexture.color = Color.green;
                _gunPropertieTarget.texture = _gunProperties[i];
                #endregion
            }
            else
            {
                _guns[i].SetActive(false);
                _gunNames[i].guiTexture.color = _defaultColor;
            }
        }
	}

    public void SelectGun(int index)
    {
        // The index must lie within _guns and the other per-gun arrays, because SetGun indexes
        // them directly.
        StaticVariables._selectedGunNumber = index;
        SetGun();
    }

    public void PlayGame()
    {
        // ThemeName comes from MenuManager.OnStartMission, so the loading scene receives a name
        // such as Theme2Level1.
        LoadingGame.levelname = StaticVariables.ThemeName + "Level1";
        Application.LoadLevel("LoadingScene");
    }

    public void CheckGunsStatus()
    {
        // An exact match against the all-unlocked string puts away the unlock-all button and
        // popup.
        if(StaticVariables._unlockedGuns == "1_1_1_1_1_1")
        {
            unlockAllGuns.enabled = false;
            sideUnlockAllGunsPopup.Reverse();
            StaticVariables.unlockAllGunsShowing = false;
        }
        if(StaticVariables._unlockedGuns != null)
        {
          // Only the first five underscore-separated entries are read, so any further entries in
          // the string are ignored.
          string[] temp = StaticVariables._unlockedGuns.Split('_');
           for(int i=0; i< 5 ; i++)
            {
                _unlockedGuns[i] = int.Parse(temp[i]);
            }
           // The score display is refreshed here, so it updates only when this method runs.
           score = PlayerPrefs.GetInt("ScoreVal");
           _scoreText.text = score.ToString();
        }
        else
        {

        }
    }

    void BUYGUN()
    {
        // A purchase happens only when the cached score covers the price; otherwise nothing
        // changes.
        if(score >= _guncosts[StaticVariables._selectedGunNumber])
        {
            score -= _guncosts[StaticVariables._selectedGunNumber];
            PlayerPrefs.SetInt("ScoreVal", score);
            _unlockedGuns[StaticVariables._selectedGunNumber] = 1; 
            string temp = string.Empty;
            // Rebuilds the unlock string from the five flags, each followed by an underscore:
            // buying gun 1 from flags 1,0,0,0,0 yields 1_1_0_0_0_.
            for (int i = 0; i < 5; i++)
            {
                temp = temp + _unlockedGuns[i].ToString() + "_";
            }
            StaticVariables._unlockedGuns = temp;
            PlayerPrefs.SetString("UnlockedGuns" , StaticVariables._unlockedGuns);
            _playButton.CallStart();
            _gunBuyTargetTexture.enabled = false;
            // Re-parses the new string and redisplays the score. SetGun then returns early because
            // the bought gun is already active, which is why the buttons are switched directly
            // above.
            CheckGunsStatus();
            SetGun();
        }
    }

    void Update()
    {
        // Any mouse or touch release while the popup shows closes it.
        if (StaticVariables.unlockAllGunsShowing && Input.GetMouseButtonUp(0))
        {
            sideUnlockAllGunsPopup.Reverse();
            StaticVariables.unlockAllGunsShowing = false;
        }
    }

    public GameObject _ShopUI;
    public GameObject _GunSelection;
    public GameObject _GunSelectionUnlockBtn;

    public void EnableShopUI()
    {
        // Slides the shop to its local origin in 0.5 s, and the gun selection widgets are hidden
        // when the slide ends.
        iTween.MoveTo(this._ShopUI, iTween.Hash("position", Vector3.zero, "time", 
                    0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        Invoke("DisableAfterDelay", 0.5f);
    }

    public void DisableShopUI()
    {
        // Gun selection reappears after 0.15 s, before the shop finishes sliding off to local x
        // -1500.
        Invoke("EnableGunSelection", 0.15f);
        iTween.MoveTo(this._ShopUI, iTween.Hash("position", new Vector3(-1500, 0, 0), "time", 
                       0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
    }

    void DisableAfterDelay()
    {
        _GunSelection.SetActive(false);
        _GunSelectionUnlockBtn.SetActive(false);
    }

    void EnableGunSelection()
    {
        _GunSelection.SetActive(true);
        _GunSelectionUnlockBtn.SetActive(true);
    }
}
