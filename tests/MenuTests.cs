// The start and the menu: boot, loading screen, saved progress, daily bonus, menu pages, sound,
// the test menu and the menu's effects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the boot, loading, menu, daily bonus, test menu and effects scenes through the fixture's
/// helpers, then checks the saved prefs, texts, visible buttons, camera and log they leave. Prefs
/// are seeded before Boot so the scripts read them when they start. Waits carry the timing: 4.6 s
/// lets the menu's intro pass before its buttons take clicks, 1.2 s covers a camera move between
/// pages, and 0.6 s covers a slide or a popup.
/// </summary>
public class MenuTests : GameTest
{
	[Theory, InlineData(false, "Theme1Level1"), InlineData(true, "Menu")]
	public void Boot_OpensTheFirstMissionForANewGameElseTheMenu(bool started, string scene)
	{
		Boot(started);
		Assert.Equal(scene, Application.loadedLevelName);
		// A new game's mission shows the first of fifteen levels.
		if (!started) Assert.Equal("1/15", Text("LevelNumber"));
	}

	/// <summary>
	/// With no next scene set, the loading screen falls back to the menu.
	/// </summary>
	[Theory, InlineData(null, "Menu"), InlineData("GunSelection", "GunSelection")]
	public void LoadingScreen_MarksTheGameStartedAndOpensTheNextSceneAfter3s(string next, string scene)
	{
		Boot(false);
		LoadingGame.levelname = next;
		Load("LoadingScene");
		// Boot(false) never wrote the new-game key, so its presence here shows the loading scene
		// set it.
		Assert.True(PlayerPrefs.HasKey(MyGamePrefs.Is_NewGame));
		Wait(1.6f);
		Assert.Equal("Loading...", Get<TextMesh>("SpinnerLabel").text);
		// The animated label holds one to three dots.
		Assert.Matches(@"^\.{1,3}$", Text("LoadingText"));
		Click("Support");
		Assert.Equal("mailto:?subject=Feedback%20American%20Sniper%20Assassin%203D&body=", Application.lastOpenedURL);
		// The scene is still the loading screen at 2.6 s and has switched by 3.2 s, which brackets
		// the 3 s delay.
		Wait(1);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Wait(.6f);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void SavedProgress_FilledInCountedAndLockedOrUnlockedByMessage()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 5);
		PlayerPrefs.SetInt("ScoreVal", 1234);
		Boot();
		// Defaults are written for missing keys, a saved value of 5 is kept, and this is the first
		// counted load.
		Assert.Equal(("1_0_0_0_0_0_0", 5, 1, "false", 1), (PlayerPrefs.GetString("UnlockedGuns"), Int("UnlockedLevels"),
			Int("UnlockedLevels1"), PlayerPrefs.GetString("PopUpShownAlready"), Int("loadedNumberofTimes")));
		Assert.Equal(1234, StaticVariables._scoreVal);
		Restart();
		Boot();
		Load("GunSelection");
		// After a restart, a second boot and the gun selection, the load count reads 2.
		Assert.Equal(2, Int("loadedNumberofTimes"));
		Send("UnlockSetter", "UNLockALLGuns");
		// The guns string now has six fields where the default had seven.
		Assert.Equal(("1_1_1_1_1_1", 15, 15, 200000), (PlayerPrefs.GetString("UnlockedGuns"), Int("UnlockedLevels"), Int("UnlockedLevels1"), Int("ScoreVal")));
		Send("UnlockSetter", "LockALLGuns");
		Assert.Equal(("1_0_0_0_0_0", 1, 1), (PlayerPrefs.GetString("UnlockedGuns"), Int("UnlockedLevels"), Int("UnlockedLevels1")));
	}

	// daysAgo -1: never played. The claim adds the bonus of the day's slot (the sixth from day six on).
	[Theory]
	[InlineData(-1, 0, 0, 1, 500)]
	[InlineData(1, 2, 1, 3, 1500)]
	[InlineData(0, 2, 0, 2, 1000)]
	[InlineData(0, 2, 1, 2, 0)]
	[InlineData(3, 4, 1, 1, 500)]
	[InlineData(1, 8, 1, 9, 3000)]
	public void DailyBonus_StreakDisplayAndClaimOnce(int daysAgo, int count, int claimed, int newCount, int bonus)
	{
		// Negative daysAgo leaves the bonus keys unset, as on a first start.
		if (daysAgo >= 0)
		{
			PlayerPrefs.SetString(StaticVariables._dailyBonusDate, DateTime.Today.AddDays(-daysAgo).ToString());
			PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount, count);
			PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed, claimed);
		}
		PlayerPrefs.SetInt("ScoreVal", 100);
		Boot();
		// Yesterday continues the streak (2 becomes 3), today keeps it, and a gap of three days
		// restarts it at 1.
		Assert.Equal(newCount, Int(StaticVariables._dailyBonusDaysCount));
		Assert.Equal(DateTime.Today.ToString(), PlayerPrefs.GetString(StaticVariables._dailyBonusDate));
		Assert.Equal(bonus > 0, Tex("DailyBonus").enabled);
		// The slot caps at six: in the row with a count of 9 it is 6, and the bonus is 500 times
		// the slot (3000).
		int slot = Math.Min(newCount, 6);
		for (int i = 1; i <= 6; i++)
			Assert.Equal((i == slot, i < slot), (Tex("Today" + i).enabled, Tex("Tick" + i).enabled));
		Assert.Equal("Bonus" + slot, Tex("BonusAmount").texture.name);
		Wait(4.6f);
		if (bonus > 0)
		{
			Click("DailyBonus");
			Wait(.6f);
			Click("Claim");
			Click("CloseBonus");
			// Claiming the bonus makes no billing request.
			Assert.DoesNotContain("Billing: purchase", Log);
		}
		Assert.Equal(100 + bonus, Int("ScoreVal"));
		Assert.False(Tex("Claim").enabled);
		Assert.True(Tex("Tick1").enabled);
		Assert.Equal(slot > 1, Tex("Today" + slot).enabled);
		// A second claim on the same day adds nothing, so the score stays at 100 plus the one
		// bonus.
		Get<DailyBonusUIHandler>("DailyBonus").claimDailyBonus();
		Assert.Equal(100 + bonus, Int("ScoreVal"));
	}

	[Fact]
	public void Menu_LevelChooserStopsAtLockedLevelsAnd15ThenStartsTheThemesMission()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		PlayerPrefs.SetInt("UnlockedLevels1", 16); // as winning level 15 leaves it
		Boot();
		// Play stays hidden until the intro has passed.
		Assert.False(Visible("Play"));
		Wait(4.6f);
		Click("Play");
		Wait(.6f);
		// Four taps from level 1 stop at the unlocked limit of 3.
		for (int i = 0; i < 4; i++) Click("Next1");
		Assert.Equal("3/15", Text("Theme1Level"));
		// Three taps back from 3 stop at level 1.
		for (int i = 0; i < 3; i++) Click("Prev1");
		Assert.Equal("1/15", Text("Theme1Level"));
		// A saved 16 is capped at 15 on the chooser.
		for (int i = 0; i < 16; i++) Click("Next2");
		Assert.Equal("15/15", Text("Theme2Level"));
		Click("Mission2");
		// The second theme's mission stores its level in _levelNumber1 and opens gun selection.
		Assert.Equal(("GunSelection", "Theme2", 15), (Application.loadedLevelName, StaticVariables.ThemeName, StaticVariables._levelNumber1));
	}

	[Fact]
	public void Menu_PagesMoveTheCameraAndIgnoreTapsWhileItMoves()
	{
		Boot();
		Wait(4.6f);
		Transform cam = Camera.main.transform;
		Click("Play");
		Click("Settings"); // the camera is still on its way: ignored
		Wait(1.2f);
		// The play page puts the camera near x = 8, the settings page near x = -8, and the store
		// near z = 8.
		Assert.InRange(cam.position.x, 7.9f, 8.1f);
		Assert.True(Get<ParticleSystem>("PlayParticle").enableEmission);
		Assert.False(Visible("Sound"));
		Click("ThemeHome");
		Wait(1.2f);
		Click("Settings");
		Wait(1.2f);
		Assert.InRange(cam.position.x, -8.1f, -7.9f);
		// Leaving a page stops its particle emission.
		Assert.Equal((true, false), (Get<ParticleSystem>("SettingsParticle").enableEmission, Get<ParticleSystem>("PlayParticle").enableEmission));
		Assert.True(Visible("Sound"));
		Click("SettingsBack");
		Wait(1.2f);
		Click("Store");
		Wait(1.2f);
		Assert.InRange(cam.position.z, 7.9f, 8.1f);
		Assert.True(Get<ParticleSystem>("StoreParticle").enableEmission);
		// The store's first page offers only a forward arrow. Its second page hides MiniPack and
		// shows the unlock-all-guns pack.
		Assert.Equal((true, false, false), (Visible("StoreNext"), Visible("StorePrev"), Visible("UnlockAllGunsShop")));
		Click("StoreNext");
		Wait(1.1f);
		Assert.Equal((false, true, true, false), (Visible("StoreNext"), Visible("StorePrev"), Visible("UnlockAllGunsShop"), Visible("MiniPack")));
		Click("StorePrev");
		Wait(1.1f);
		Assert.Equal((true, true), (Visible("StoreNext"), Visible("MiniPack")));
	}

	[Theory]
	[InlineData(0, 0, 3, true)]
	[InlineData(3, 0, 3, true)]
	[InlineData(1, 0, 3, false)]
	[InlineData(0, 1, 3, false)]
	[InlineData(0, 0, 2, false)]
	[InlineData(0, 0, 15, true)]
	public void Menu_RatePromptOnStartAndTheUnlockBadgeWhileLevelsAreLocked(int count, int status, int levels, bool rate)
	{
		PlayerPrefs.SetInt("RATING_COUNT", count);
		PlayerPrefs.SetInt("RATING_STATUS", status);
		PlayerPrefs.SetInt("UnlockedLevels", levels);
		PlayerPrefs.SetInt("UnlockedLevels1", levels);
		Boot();
		// In these rows the prompt appears only with status 0, a count of 0 or 3, and at least 3
		// unlocked levels. A count of 1, a status of 1 or only 2 levels each prevent it.
		Assert.Equal(rate ? "Rate Us" : null, Dialog);
		// The unlock badge shows until both themes reach 15.
		Assert.Equal(levels < 15, Tex("UnlockLevels").enabled);
	}

	// Taps on the popup are not read as hiding taps for 1.5 s after it shows.
	[Fact]
	public void Menu_UnlockLevelsSidePopupOnEveryThirdPlayTapAsksToBuyThenTheNextTapHidesIt()
	{
		Boot();
		Wait(4.6f);
		for (int i = 1; i <= 3; i++)
		{
			Click("Play");
			Wait(1.2f);
			// The popup appears on the third tap of Play only; the home button returns between
			// taps.
			Assert.Equal(i == 3, Visible("UnlockLevelsPopup"));
			if (i < 3) { Click("ThemeHome"); Wait(1.2f); }
		}
		Click("UnlockLevelsPopup");
		// The popup's tap requests the unlock-all-levels purchase, which is refused here.
		Assert.Contains("Billing: purchase of com.integer.americansniperassassin.unlockalllevels refused", Log);
		Wait(.6f);
		Assert.True(Visible("UnlockLevelsPopup"));
		// A tap elsewhere, made after the 1.5 s guard, hides the popup.
		Tap(640, 700);
		Wait(.6f);
		Assert.False(Visible("UnlockLevelsPopup"));
	}

	[Fact]
	public void Sound_SwitchMutesAndUnmutesAndTheMissionKeepsIt()
	{
		Boot();
		Assert.DoesNotContain(Engine.Objects, o => o.tag == "AudioSource");
		// The button texture at full volume is named SoundOff, and after muting it is named
		// SoundOn.
		Assert.Equal((1f, "SoundOff"), (AudioListener.volume, Tex("Sound").texture.name));
		Wait(4.6f);
		Click("Settings");
		Wait(1.2f);
		Click("Sound");
		Assert.Equal((0f, "SoundOn"), (AudioListener.volume, Tex("Sound").texture.name));
		Load("Theme1Level1");
		Assert.Equal(0f, AudioListener.volume);
		Click("Play");
		ArmAndZoom();
		// The log length marks a point, so only output written after this shot is checked.
		int heard = Log.Length;
		Shoot();
		Wait(4);
		// A shot fired while muted writes no sound lines.
		Assert.DoesNotContain("Sound:", Log.Substring(heard));
		Load("Menu");
		Assert.Equal((0f, "SoundOn"), (AudioListener.volume, Tex("Sound").texture.name));
		Wait(4.6f);
		Click("Settings");
		Wait(1.2f);
		Click("Sound");
		Assert.Equal((1f, "SoundOff"), (AudioListener.volume, Tex("Sound").texture.name));
	}

	[Fact]
	public void TestMenu_ButtonsShareOpenTheStoreAndCallAndroid()
	{
		Boot();
		Load("TestMenu");
		// Each share button appends its own suffix to this encoded text; the last share button
		// uses a different address.
		const string text = "I%20am%20Playing%20this%20game%20http%3A%2F%2Fgame.example%2Fmt%2F";
		foreach ((string b, string url) in new[] { ("Whatsapp", "whatsapp://send?text=" + text + "wa%2F"),
			("Twitter", "https://twitter.com/intent/tweet?text=" + text + "tw%2F"), ("FB Messenger", "fb-messenger://share?link=" + text + "fm%2F"),
			("FB Share", "https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fgame.example%2F") })
		{
			Click(b);
			Assert.Equal(url, Application.lastOpenedURL);
		}
		Click("PromoCode");
		// The promo button calls the Android activity's method with a prompt and a code string.
		Assert.Contains("Android: com.example.passmsg.MainActivity.showPromoCode(\"Enter Promo code to Unlock All Levels..\", \"2015\")", Log);
		Click("Go Store");
		Assert.Equal("store", Application.loadedLevelName);
	}

	[Fact]
	public void Effects_BackgroundParticlesAndMoreGamesIcons()
	{
		Boot();
		Wait(1.4f);
		Color bg = Camera.main.backgroundColor;
		// At 1.4 s the background is a pure blue of about half strength.
		Assert.InRange(bg.b, .42f, .52f);
		Assert.Equal((0f, 0f), (bg.r, bg.g));
		Assert.Equal(("MoreGames1_1", "MoreGames4_2"), (Get<SpriteRenderer>("MoreGames1").sprite.name, Get<SpriteRenderer>("MoreGames4").sprite.name));
		Send("MenuLight", "SetParticleOn");
		Assert.True(Obj("LightParticle").activeSelf);
		Send("MenuLight", "SetParticleOff");
		Assert.False(Obj("LightParticle").activeSelf);
		List<Vector3> flip = new List<Vector3>(), icon = new List<Vector3>(), spark = new List<Vector3>();
		// Recording 102 frames lets the tweens and sprite animations run through their ranges.
		for (int i = 0; i < 102; i++)
		{
			Engine.Frame();
			flip.Add(Obj("MoreGames2").transform.localScale);
			icon.Add(Obj("MGIcon").transform.localScale);
			spark.Add(Obj("Spark1").transform.position);
		}
		Assert.Equal(("MoreGames1_0", "MoreGames4_4"), (Get<SpriteRenderer>("MoreGames1").sprite.name, Get<SpriteRenderer>("MoreGames4").sprite.name));
		// The flip scale passes near 0 and near 1, and the icon pulses between about 0.7 and 1.
		Assert.True(flip.Min(v => v.y) < .05f && flip.Max(v => v.y) > .95f);
		Assert.True(icon.Min(v => v.x) < .71f && icon.Max(v => v.x) > .99f);
		Assert.True(spark.Min(v => v.x) < -1.17f && spark.Max(v => v.x) > 1.12f && spark.Min(v => v.y) < -.41f && spark.Max(v => v.y) > .34f);
		Get<ColorValue>("ColorValue").blinkBlue = false;
		Wait(2);
		// With blinking off, the blue fades to almost nothing within 2 s.
		Assert.True(Camera.main.backgroundColor.b < .01f);
	}
}
