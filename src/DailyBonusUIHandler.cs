/*
 * Shows streak progress. It hides every marker, then highlights today's slot, ticks earlier days
 * and enables the claim button only while unclaimed.
 */
using UnityEngine;

public class DailyBonusUIHandler : MonoBehaviour {
	public GUITexture[] _tickMarkImg;
	public GUITexture[] _todayImg;
	public Texture[] _displayDown;
	public GUITexture targetDownImage;
	public GUITexture claimBtn;
	// Use this for initialization
	void Start () {
		setDataBasedOnSelected();
	}
	public void claimDailyBonus()
	{
		if(PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed) == 1)
			return;
		int pos = Mathf.Min(PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount), 6) - 1;
		StaticVariables._scoreVal += StaticVariables.dailyBonusVal[pos];
		PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
		PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed, 1);
		StaticVariables.isDailyBonusAvailable = false;
		setDataBasedOnSelected();
	}
	private void setDataBasedOnSelected()
	{
		for(int i = 0;i < _tickMarkImg.Length;i ++)
		{
			_tickMarkImg[i].enabled = false;
		}
		for(int j = 0;j < _todayImg.Length;j ++)
		{
			_todayImg[j].enabled = false;
		}

		// Uses the count DailyBonusScript writes in Awake, which runs before this Start.
		int pos = PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount);

		// A count of 9 clamps to 6, giving index 5 with slots 0 to 4 ticked, so arrays need six
		// entries.
		if(pos > 6)
			pos = 6;

		pos --;
		_todayImg[pos].enabled = true;
		
		if(pos != 0)
		{
			for(int i = 0;i < pos;i ++)
			{
				_tickMarkImg[i].enabled = true;
			}
		}
		else if(PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed) == 1)
		{
			_tickMarkImg[0].enabled = true;
			_todayImg[0].enabled = false;
		}

		targetDownImage.texture = _displayDown[pos];

		if(PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed) == 1)
		{
			claimBtn.enabled = false;
		}
		else
		{
			claimBtn.enabled = true;
		}
	}
}
