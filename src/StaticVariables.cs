/*
 * Static fields shared between scenes: selection, unlock state, popup flags and the theme name
 * live here for the app's lifetime. Persistence goes through PlayerPrefs in the scripts that fill
 * these fields.
 */
using UnityEngine;

public static class StaticVariables 
{
    public static float _suspectLevels = 0;
    public static int _levelNumber = 0;
    public static int _levelNumber1 = 0;
    public static bool forMobile = false;

    public static bool firstTimeLoad = false;

    public static bool isDailyBonusAvailable = false;

    public static float _sliderValue = 0;
    
    static	public int _selectedGunNumber;
    static public string _unlockedGuns;
    static public string popUpShownAlready;
    static  public int _unlockedLevels;

    public static int _scoreVal = 0;
    static public int _unlockedLevels1;
    static public bool soundOff = false;
	static 	public bool unlockAllLevelsShowing;
    static public bool unlockAllGunsShowing;

    /// <summary>
    /// Seven bonus amounts, rising in steps of 500.
    /// </summary>
    public static int[] dailyBonusVal = { 500, 1000, 1500, 2000, 2500, 3000, 3500 };

    public static bool canNotShowPopUp;

    public static string ThemeName;

    public static string levelFailDetails;

    public static int loadedNumberofTimes;

    /// <summary>
    /// These three strings are PlayerPrefs key names, not values.
    /// </summary>
    public static string _dailyBonusDate = "CheckDailyBonus";
    public static string _dailyBonusDaysCount = "CheckDailyBonusDays";
    public static string _dailyBonusClaimed = "IsDailyBonusClaimed";

    public static int lastTimePlayedTheme1Level;
    public static int lastTimePlayedTheme2Level;
}
