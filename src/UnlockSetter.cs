/*
 * Initialises the shared unlock and score state from PlayerPrefs, writes defaults where nothing is
 * stored, and counts launches. LockALLGuns and UNLockALLGuns reset or grant all guns and levels.
 */
using UnityEngine;

public class UnlockSetter : MonoBehaviour
{
    public static UnlockSetter _unlockSetter;
    void OnEnable()
    {
        // Only the first enabled instance claims the slot, so the persisted load count rises once
        // per claim.
        if (_unlockSetter == null)
        {
            _unlockSetter = this;
            StaticVariables.loadedNumberofTimes = PlayerPrefs.GetInt("loadedNumberofTimes");
            StaticVariables.loadedNumberofTimes++;
            PlayerPrefs.SetInt("loadedNumberofTimes", StaticVariables.loadedNumberofTimes);
        }
    }
    void Start()
    {
        StaticVariables._unlockedGuns = PlayerPrefs.GetString("UnlockedGuns");

        // An empty string means nothing is stored, so only gun 1 starts unlocked.
        if (StaticVariables._unlockedGuns == null || StaticVariables._unlockedGuns == string.Empty)
        {
            StaticVariables._unlockedGuns = "1_0_0_0_0_0_0";
            PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
        }
        StaticVariables._unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");

        // GetInt returns 0 for a missing key, so 0 means unset and becomes level 1; the second
        // track is handled the same way.
        if (StaticVariables._unlockedLevels == 0)
        {
            StaticVariables._unlockedLevels = 1;
            PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
        }

        StaticVariables._unlockedLevels1 = PlayerPrefs.GetInt("UnlockedLevels1");

        if (StaticVariables._unlockedLevels1 == 0)
        {
            StaticVariables._unlockedLevels1 = 1;
            PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
        }

        StaticVariables.popUpShownAlready = PlayerPrefs.GetString("PopUpShownAlready");

        if (StaticVariables.popUpShownAlready == string.Empty)
        {
            StaticVariables.popUpShownAlready = "false";
            PlayerPrefs.SetString("PopUpShownAlready", StaticVariables.popUpShownAlready);
        }

        // Only caches the score, because GunSelection reads ScoreVal from PlayerPrefs directly.
        StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
    }

    void LockALLGuns()
    {
        StaticVariables._unlockedGuns = "1_0_0_0_0_0"; 
        PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);

        StaticVariables._unlockedLevels = 1;
        PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);

        StaticVariables._unlockedLevels1 = 1;
        PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
       
    }

    void UNLockALLGuns()
    {
        // Grants a score of 200000 and writes the exact string that GunSelection compares against
        // to hide its unlock-all button. It also sets 15 levels on each track, which matches
        // MenuManager's full-unlock check.
        PlayerPrefs.SetInt("ScoreVal",200000);
        StaticVariables._unlockedGuns = "1_1_1_1_1_1"; 
        PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);

        StaticVariables._unlockedLevels = 15;
        PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);

        StaticVariables._unlockedLevels1 = 15;
        PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
    }
}
