// Missions: play, win, reload, pause, failure and its offers, the level-10 lorry.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays missions through taps, drags and the F key, then reads the game manager, texts, prefs and
/// log to check wins, rewards, level layout, reload, pause and failures. A tap arms the gun, and
/// dragging the slider up zooms the scope. Each pixel of a later drag turns the aim by 0.1 degree,
/// so offsets here are pixel counts chosen to hit a place in the level. Waits are timed against the
/// bullet camera, the win screen and the guard's delay.
/// </summary>
public class MissionTests : GameTest
{
	/// <summary>
	/// The manager is read through its static field, which is set by the loaded mission.
	/// </summary>
	static GameManager Gm => GameManager._manager;

	[Fact]
	public void Mission_NewGameHeadShotWinsUnlocksLevel2AndGoesOnToGunSelection()
	{
		Boot(false);
		// Time is frozen while the mission details are open.
		Assert.Equal((0f, "1/15", "TARGET"), (Time.timeScale, Text("LevelNumber"), Text("Details")));
		Click("Play");
		Tap(640, 400);
		Drag(77, 120, 77, 600);
		// Zoom text such as "4 X" or "2.5 X", with a whole part from 1 to 8.
		Assert.Matches(@"^[1-8](\.\d\d?)? X$", Text("ScopeValue"));
		Assert.True(Tex("Scope").enabled);
		Shoot();
		Assert.True(Obj("BulletCamera1").activeSelf);
		Assert.Equal("0", Text("TargetCount"));
		// The bullet camera ends before 2.7 s, and the win follows by 3.2 s.
		Wait(2.7f);
		Assert.False(Obj("BulletCamera1").activeSelf);
		Assert.False(Gm.levelWin);
		Wait(.5f);
		Assert.True(Gm.levelWin);
		// A head shot pays 10000 and unlocks level 2.
		Assert.Equal((10000, 2, "1", "10000"), (Int("ScoreVal"), Int("UnlockedLevels"), Text("IntroHeadShots"), Text("IntroTotal")));
		Assert.Contains("Sound: LevelWin", Log);
		Click("Next Mission");
		Wait(3.5f);
		Assert.Equal(("GunSelection", 2), (Application.loadedLevelName, StaticVariables._levelNumber));
	}

	[Theory]
	[InlineData(1, 1, 1)]
	[InlineData(1, 7, 2)]
	[InlineData(2, 3, 1)]
	[InlineData(2, 15, 3)]
	public void Mission_LaysOutTheChosenLevelWithRandomCharacters(int theme, int level, int targets)
	{
		Mission(theme, level);
		Assert.Equal((level + "/15", targets.ToString()), (Text("LevelNumber"), Text("TargetCount")));
		Assert.StartsWith("Mission " + level + "\nEliminate " + targets, Text("Description"));
		GameObject lv = Obj("Level" + level);
		// Names up to seven characters keep only Level1 to Level15, so exactly one level is
		// active.
		Assert.Equal(new[] { lv }, Engine.Objects.Where(o => o.name.StartsWith("Level") && o.name.Length <= 7 && o.activeSelf));
		Assert.Equal(Obj("PlayerPos" + level).transform, Obj("Player").transform.parent);
		RandomizeCharacter[] rc = lv.GetComponentsInChildren<RandomizeCharacter>();
		// Each level holds one more randomized character than it has targets.
		Assert.Equal(targets + 1, rc.Length);
		foreach (RandomizeCharacter c in rc)
		{
			Assert.StartsWith("Skin", c._mat.material.mainTexture.name);
			Assert.False(c.cap2Obj.activeSelf);
			Assert.True(c.cap1Obj.activeSelf || !c.coatObj.activeSelf);
		}
		Key(KeyCode.D);
		Assert.All(rc, c => Assert.False(c.GetComponent<Animator>().enabled));
		// A description with no dash is one line.
		lv.SetActive(false);
		lv.GetComponent<LevelTextandtarget>()._levelDescriptionText = "Eliminate the target";
		// SetLevel takes a zero-based index, hence level - 1.
		Gm._levelManager.SetLevel(level - 1);
		Assert.Equal("Eliminate the target\n", Text("Description"));
	}

	// The other targets of the level are taken down first; the one ahead is shot in the head or body.
	[Theory]
	[InlineData(1, 3, true, 3, 4, "10000", true)]
	[InlineData(1, 2, false, 5, 5, "5000", true)]
	[InlineData(2, 1, true, 1, 2, "10000", true)]
	[InlineData(1, 15, false, 15, 0, "5000", false)]
	public void Mission_WinRewardCountsUpIsSavedAndUnlocksTheNextLevel(int theme, int level, bool head, int unlocked, int after, string total, bool next)
	{
		string key = theme == 1 ? "UnlockedLevels" : "UnlockedLevels1";
		PlayerPrefs.SetInt(key, unlocked);
		PlayerPrefs.SetInt("ScoreVal", 500);
		Mission(theme, level);
		// Targets at local x = 0 are spared, and all others are destroyed before the shot.
		foreach (GameObject t in Engine.Objects.Where(o => o.name == "Target" && o.activeInHierarchy && o.transform.localPosition.x != 0))
			t.SendMessage("DestroyCharacter");
		ArmAndZoom();
		// Fifteen pixels down lowers the aim 1.5 degrees, from the head to the body.
		if (!head) Aim(0, -15);
		Shoot();
		Assert.Equal(head, Obj("BulletCamera1").activeSelf);
		Wait(9);
		// A body shot pays 5000 with no head-shot bonus; a head shot doubles the total to 10000.
		Assert.Equal(("5000", head ? "5000" : "0", total), (Text("MissionReward"), Text("HeadShots"), Text("TotalScore")));
		Assert.Equal(500 + int.Parse(total), Int("ScoreVal"));
		// A higher saved unlock (5 after level 2) is kept, and level 15 unlocks nothing further.
		if (after > 0) Assert.Equal(after, Int(key));
		Assert.Equal(next, Visible("Next Mission"));
	}

	[Fact]
	public void Mission_PauseStopsAndResumesTime()
	{
		Mission(1, 1);
		Click("Pause");
		Assert.Equal((0f, true, false), (Time.timeScale, Visible("Resume"), Visible("Shoot")));
		float t = Time.time;
		Wait(1);
		// With timeScale at 0, a second of frames leaves Time.time unchanged.
		Assert.Equal(t, Time.time);
		Click("Resume");
		Assert.Equal((1f, false, true), (Time.timeScale, Visible("Resume"), Visible("Shoot")));
	}

	[Fact]
	public void Mission_TheEmptyMagazineReloadsThenTheGunShootsAgain()
	{
		Mission(1, 1);
		ArmAndZoom();
		// Thirty degrees down, so the five shots hit no one.
		Aim(0, -300); // at the ground
		for (int i = 0; i < 5; i++)
		{
			Tap(640, 400);
			Shoot();
			Wait(.5f);
		}
		Animator gun = Get<Animator>("Gun");
		Wait(1.2f);
		// Reloading starts within 1.2 s of the last shot and drops the zoom.
		Assert.True(gun.GetBool("ReloadGun"));
		Assert.False(Gm.zoomMode);
		Wait(1.6f);
		Assert.StartsWith("Reloading", Text("Reload"));
		Wait(2);
		Assert.Equal((false, true), (gun.GetBool("ReloadGun"), Gm.zoomMode));
		// Splitting on the marker gives one piece more than its occurrences, so one new shot adds
		// one piece.
		int shots = Log.Split("Sound: ShootSound").Length;
		Tap(640, 400);
		Shoot();
		Assert.Equal(shots + 1, Log.Split("Sound: ShootSound").Length);
		Assert.Equal("", Text("Reload"));
	}

	// A shot into the ground 6 m from the guard alerts it; it fires 2 s later unless shot first.
	[Theory, InlineData(false), InlineData(true)]
	public void Failure_AnAlertedGuardShootsBackUnlessShotFirst(bool shootGuard)
	{
		Mission(1, 1);
		ArmAndZoom();
		Aim(256.4f, -20.65f);
		Shoot();
		Wait(1.05f); // the scope's recoil settles
		if (shootGuard)
		{
			// The second drag moves the aim back up 20.65 pixels and a further 53.2 pixels to the
			// right, onto the guard.
			Aim(53.2f, 20.65f);
			Shoot();
		}
		// By this point 2.05 s have passed since the first shot, enough for the guard's 2 s delay.
		Wait(1);
		Assert.Equal(!shootGuard, Gm.levelFail);
		Assert.Equal(!shootGuard, Visible("Retry"));
		if (shootGuard) return;
		Assert.Equal("The enemy shot you", Text("FailReason"));
		Assert.Contains("Sound: LevelFail", Log);
		Wait(1);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Failure_TheGirlReachingTheVanFailsTheMission()
	{
		Mission(1, 2);
		Engine.Run(60, .25f);
		Assert.False(Gm.levelFail);
		// The mission has not failed after 60 s but fails within the next 25 s.
		Engine.Run(25, .25f);
		Assert.True(Gm.levelFail);
		Assert.Equal("You miss the shot", Text("FailReason"));
	}

	[Theory]
	[InlineData(2, 1, "1_0_0_0_0_0_0", "Unlock All Levels", "unlockalllevels")]
	[InlineData(4, 1, "1_0_0_0_0_0_0", "Unlock All Guns", "unlockallguns")]
	[InlineData(14, 1, "1_0_0_0_0_0_0", "Unlock All Levels", "unlockalllevels")]
	[InlineData(2, 15, "1_0_0_0_0_0_0", null, null)]
	[InlineData(4, 1, "1_1_1_1_1_1", null, null)]
	[InlineData(0, 1, "1_0_0_0_0_0_0", null, null)]
	public void Failure_EveryThirdAndFifthFailOffersAnUnlockWhoseBuyStartsThePurchase(int fails, int levels, string guns, string offer, string product)
	{
		PlayerPrefs.SetInt("GAME_LEVELFAIL", fails);
		PlayerPrefs.SetInt("UnlockedLevels", levels);
		PlayerPrefs.SetInt("UnlockedLevels1", levels);
		PlayerPrefs.SetString("UnlockedGuns", guns);
		PlayerPrefs.SetInt("RATING_STATUS", 1);
		Mission(1, 1);
		Send("FailArea", "CallLevelFail");
		// The counter counts this fail, so a stored 2 becomes the third fail and 4 becomes the
		// fifth.
		Assert.Equal(("You miss the shot", fails + 1), (Text("FailReason"), Int("GAME_LEVELFAIL")));
		Wait(1);
		// The third fail offers levels, the fifth offers guns, and the fifteenth offers levels. No
		// offer comes when the offered item is already fully unlocked.
		Assert.Equal(offer, Dialog);
		Wait(1);
		Assert.Equal(0f, Time.timeScale);
		if (offer == null) return;
		Answer(true);
		Assert.Contains("Billing: purchase of com.integer.americansniperassassin." + product + " refused", Log);
	}

	[Fact]
	public void Lorry_InLevel10KillsTheTargetItReachesAndThatCounts()
	{
		Mission(1, 10);
		Assert.Equal("2", Text("TargetCount"));
		Wait(4);
		// Within 4 s the lorry has killed one of the two targets.
		Assert.Equal("1", Text("TargetCount"));
		ArmAndZoom();
		Shoot();
		Wait(3.2f);
		Assert.True(Gm.levelWin);
	}
}
