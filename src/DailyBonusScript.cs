/*
 * Tracks a login streak in PlayerPrefs on Awake. It compares today with the stored last date, then
 * sets the day count, the claimed flag and the shared availability flag.
 */
using UnityEngine;

public class DailyBonusScript : MonoBehaviour {
	
	void Awake()
	{
		// First run: the streak starts at day one and is unclaimed.
		if(!PlayerPrefs.HasKey(StaticVariables._dailyBonusDate))
		{//Daily Login
			StaticVariables.isDailyBonusAvailable = true;

			PlayerPrefs.SetString(StaticVariables._dailyBonusDate,System.DateTime.Today.ToString());
			PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount,1);
			PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed,0);
		}
		else
		{
			System.DateTime today = System.DateTime.Today;

			// Both dates are midnight values from DateTime.Today, so TotalDays is a whole number.
			System.DateTime lastLoginDate = System.DateTime.Parse(PlayerPrefs.GetString(StaticVariables._dailyBonusDate));

			System.TimeSpan sinceLastLogin = today - lastLoginDate;	
			int dayCount = PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount);

			// Logging in the next day extends the streak, for example from 2 to 3, and reopens the
			// claim.
			if(sinceLastLogin.TotalDays == 1)
			{
				dayCount ++;
				StaticVariables.isDailyBonusAvailable = true;
				PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed,0);
			}
			else if(sinceLastLogin.TotalDays <= 0)
			{
				if(PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed) == 0)
				{
					StaticVariables.isDailyBonusAvailable = true;
				}
				else
				{
					StaticVariables.isDailyBonusAvailable = false;
				}
			}
			else
			{
				PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed,0);
				dayCount = 1;
				StaticVariables.isDailyBonusAvailable = true;

				//say you are 2 days late and not come back
			}

			// Stored after every branch so the next comparison uses today.
			PlayerPrefs.SetString(StaticVariables._dailyBonusDate,today.ToString());
			PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount,dayCount);
		}
	}
}
