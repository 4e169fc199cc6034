// Gun selection, the store and billing, unlock all guns, ads and native popups.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers gun selection, the store, purchases, ads and native dialogs. Every billing request is
/// refused and logged, so tests count log lines to prove a request was made once. Buy then raises
/// the success event directly to show what a paid purchase grants. Prefs seeded before Boot set up
/// owned guns, unlocked levels, the ad purchase and the rating state.
/// </summary>
public class ServicesTests : GameTest
{
	/// <summary>
	/// The store's eleven buttons, which match the 11 products the store logs.
	/// </summary>
	static readonly string[] Packs = { "NoAds", "MiniPack", "BoosterPack", "ProPack", "SuperPack", "MegaPack", "UltraPack",
		"SuperSurplusPack", "UnlockAllLevelsShop", "UnlockAllGunsShop", "UnlockAllLevelsAndGunsShop" };

	/// <summary>
	/// Counts occurrences in the log, escaping the text so that dots match only dots.
	/// </summary>
	int Count(string s) => Regex.Matches(Log, Regex.Escape(s)).Count;

	[Fact]
	public void GunSelection_ChooseALockedGunBuyItAndPlayTheThemesMission()
	{
		PlayerPrefs.SetInt("ScoreVal", 30000);
		Boot();
		StaticVariables.ThemeName = "Theme2";
		Load("GunSelection");
		Wait(.6f);
		Assert.Equal((true, "30000", false, true), (Obj("GunModel1").activeSelf, Text("Score"), Visible("Buy"), Visible("Play")));
		Click("Gun2");
		Wait(.6f);
		Assert.Equal((false, true, "GunCost2", "GunProperties2"), (Obj("GunModel1").activeSelf, Obj("GunModel2").activeSelf, Tex("Buy").texture.name, Tex("GunProperties").texture.name));
		Assert.Equal(Color.green, Tex("Gun2").color);
		Assert.Equal((true, false), (Visible("Buy"), Visible("Play")));
		Click("Buy");
		Wait(.6f);
		// Gun 2 costs 20000, so 30000 drops to 10000, and the second field of the guns string
		// turns to 1.
		Assert.Equal((10000, "1_1_0_0_0_", "10000"), (Int("ScoreVal"), PlayerPrefs.GetString("UnlockedGuns"), Text("Score")));
		Assert.Equal((false, true), (Visible("Buy"), Visible("Play")));
		Click("Gun3");
		Click("Buy"); // 40000: not enough
		Assert.Equal((10000, "1_1_0_0_0_"), (Int("ScoreVal"), PlayerPrefs.GetString("UnlockedGuns")));
		Click("Gun2");
		Wait(.6f);
		Click("Play");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Wait(3.5f);
		// The selected gun is saved zero-based, so Gun2 is stored as 1.
		Assert.Equal(("Theme2Level1", 1, 1), (Application.loadedLevelName, Int("GAME_SELECTEDGUN"), StaticVariables._selectedGunNumber));
	}

	[Theory]
	[InlineData("1_1_0_0_0_0", 1, 2)]
	[InlineData("1_0_0_0_0_0", 3, 1)]
	[InlineData("1_1_1_1_1_1", 4, 5)]
	public void GunSelection_ShowsTheSavedGunWhenOwnedAndTheUnlockBadgeWhileGunsAreLocked(string guns, int saved, int shown)
	{
		PlayerPrefs.SetString("UnlockedGuns", guns);
		PlayerPrefs.SetInt("GAME_SELECTEDGUN", saved);
		Boot();
		Load("GunSelection");
		// A saved index of 1 on a string with Gun2 owned shows Gun2. Index 3 points at an unowned
		// gun, so Gun1 shows. Index 4 with every gun owned shows Gun5.
		for (int i = 1; i <= 5; i++) Assert.Equal(i == shown, Obj("GunModel" + i).activeSelf);
		Assert.Equal(Color.green, Tex("Gun" + shown).color);
		Assert.Equal(guns != "1_1_1_1_1_1", Visible("UnlockGuns"));
	}

	// The tap that asks to buy also hides the popup when it ends.
	[Fact]
	public void GunSelection_UnlockGunsSidePopupOnEveryThirdVisitAsksToBuyAndHides()
	{
		Boot();
		for (int i = 1; i <= 3; i++)
		{
			Load("GunSelection");
			Wait(.6f);
			Assert.Equal(i == 3, Visible("UnlockGunsPopup"));
		}
		Click("UnlockGunsPopup");
		// The third visit's popup tap makes exactly one purchase request.
		Assert.Equal(1, Count("Billing: purchase of com.integer.americansniperassassin.unlockallguns refused"));
		Wait(.6f);
		Assert.False(Visible("UnlockGunsPopup"));
	}

	[Fact]
	public void GunSelection_ModelTurnsByItselfAndWithADragAndTheShopSlidesInAndOut()
	{
		Boot();
		Load("GunSelection");
		Transform holder = Obj("GunHolder").transform;
		Wait(1);
		Assert.InRange(holder.eulerAngles.y, 1, 10);
		Drag(640, 400, 670, 400);
		Wait(1);
		// Alone the model turns a few degrees. A 30-pixel drag to the right turns it back past
		// zero, into the 270 to 340 range.
		Assert.InRange(holder.eulerAngles.y, 270, 340);
		Click("Shop");
		Wait(.6f);
		Assert.Equal((false, true), (Obj("GunSelectionUI").activeSelf, Visible("MiniPack")));
		Click("MiniPack");
		Assert.Equal(1, Count("Billing: purchase of com.integer.americansniperassassin.minipack refused"));
		Click("CloseShop");
		Wait(.6f);
		Assert.Equal((true, false), (Obj("GunSelectionUI").activeSelf, Visible("MiniPack")));
	}

	// A tap on the buy button is refused (unpaid): nothing granted, the store asks again what was
	// bought; then the test raises the success the phone would report.
	[Theory]
	[InlineData("MiniPack", "minipack", 10000, "")]
	[InlineData("SuperSurplusPack", "supersurpluspack", 200000, "")]
	[InlineData("NoAds", "noads", 0, "NoAds")]
	[InlineData("UnlockAllLevelsShop", "unlockalllevels", 0, "UnlockAllLevelsShop")]
	[InlineData("UnlockAllGunsShop", "unlockallguns", 0, "UnlockAllGunsShop")]
	[InlineData("UnlockAllLevelsAndGunsShop", "unlockalllevelsandguns", 0, "UnlockAllLevelsShop UnlockAllGunsShop UnlockAllLevelsAndGunsShop")]
	public void Store_ABuyTapIsRefusedUnpaidThenASuccessGrantsAndHidesWhatIsOwned(string button, string product, int coins, string hidden)
	{
		PlayerPrefs.SetInt("ScoreVal", 100);
		Boot(false);
		Load("store");
		Assert.All(Packs, b => Assert.True(Visible(b)));
		Click(button);
		// The refused request is logged once, and the product list is logged twice: once on
		// opening and once after the refusal.
		Assert.Equal(1, Count("Billing: purchase of com.integer.americansniperassassin." + product + " refused (unpaid)"));
		Assert.Equal(2, Count("total skus: 11"));
		Assert.Equal((100, 1, "1_0_0_0_0_0_0", ""), (Int("ScoreVal"), Int("UnlockedLevels1"), PlayerPrefs.GetString("UnlockedGuns"), PlayerPrefs.GetString("NoAdsDone")));
		Buy(product);
		Assert.Equal(100 + coins, Int("ScoreVal"));
		// The combined product contains both words, so it grants all levels and all guns.
		Assert.Equal(product.Contains("levels") ? (15, 15) : (1, 1), (Int("UnlockedLevels"), Int("UnlockedLevels1")));
		Assert.Equal(product.Contains("guns") ? "1_1_1_1_1_1" : "1_0_0_0_0_0_0", PlayerPrefs.GetString("UnlockedGuns"));
		Assert.Equal(product == "noads" ? "true" : "", PlayerPrefs.GetString("NoAdsDone"));
		// Any button listed in hidden is gone, and all others remain.
		foreach (string b in Packs) Assert.Equal(!hidden.Split(' ').Contains(b), Visible(b));
	}

	[Fact]
	public void Store_HidesWhatWasBoughtBeforeItOpens()
	{
		PlayerPrefs.SetString("NoAdsDone", "true");
		PlayerPrefs.SetInt("UnlockedLevels", 15);
		PlayerPrefs.SetInt("UnlockedLevels1", 15);
		Boot(false);
		Load("store");
		// Owned ad removal and all levels hide their buttons, while both gun packs stay.
		Assert.Equal((false, false, true, true), (Visible("NoAds"), Visible("UnlockAllLevelsShop"), Visible("UnlockAllGunsShop"), Visible("UnlockAllLevelsAndGunsShop")));
	}

	[Fact]
	public void Store_APurchaseGrantsOnceAfterTheMenuWasOpenedTwice()
	{
		Boot();
		Load("Menu");
		Buy("minipack");
		// The menu was opened twice, and one success still adds a single 10000.
		Assert.Equal(10000, Int("ScoreVal"));
	}

	[Fact]
	public void UnlockAllGuns_TheBadgeAsksToBuyAndASuccessUnlocksEveryGun()
	{
		Boot();
		Load("GunSelection");
		Click("UnlockGuns");
		Assert.Equal(1, Count("Billing: purchase of com.integer.americansniperassassin.unlockallguns refused"));
		Assert.Equal("1_0_0_0_0_0_0", PlayerPrefs.GetString("UnlockedGuns"));
		Buy("unlockallguns");
		Assert.Equal("1_1_1_1_1_1", PlayerPrefs.GetString("UnlockedGuns"));
		Assert.False(Visible("UnlockGuns"));
		// With every gun owned, the last gun shows Play instead of Buy.
		Click("Gun5");
		Wait(.6f);
		Assert.Equal((false, true), (Visible("Buy"), Visible("Play")));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, false, "menu ingame")]
	[InlineData(RuntimePlatform.WP8Player, false, "levelcomplete levelfail")]
	[InlineData(RuntimePlatform.Android, true, "")]
	public void Ads_MenuAndMissionOnAndroidWinAndFailOnWP8NoneOnceNoAdsIsOwned(RuntimePlatform platform, bool noAds, string shown)
	{
		if (noAds) PlayerPrefs.SetString("NoAdsDone", "true");
		Application.platform = platform;
		Boot();
		Load("Theme1Level1");
		Click("Play");
		// A forced win, followed by a forced fail on a fresh load, lets both result pages run
		// their ads.
		Send("GameManager", "LevelWinCall");
		Wait(1.5f);
		Load("Theme1Level1");
		Click("Play");
		Send("FailArea", "CallLevelFail");
		Wait(1.5f);
		foreach (string page in new[] { "menu", "ingame", "levelcomplete", "levelfail" })
			Assert.Equal(shown.Split(' ').Contains(page), Log.Contains("Ad: interstitial shown (" + page + ")"));
	}

	[Theory, InlineData(true), InlineData(false)]
	public void NativePopups_RateOpensTheStorePageCancelIsCountedAndNeitherAsksAgainNextStart(bool rate)
	{
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		Boot();
		Assert.Equal("Rate Us", Dialog);
		Answer(rate);
		// Yes records the rating, and no adds one to the count. The restarted boot with a count of
		// 1 or status 1 asks nothing, which matches the rate prompt rows in the menu tests.
		Assert.Equal((rate ? 1 : 0, rate ? 0 : 1), (Int("RATING_STATUS"), Int("RATING_COUNT")));
		Assert.Equal(rate ? "market://details?id=com.integer.americansniperassassin" : null, Application.lastOpenedURL);
		Assert.Null(Dialog);
		Restart();
		Boot();
		Assert.Null(Dialog);
	}

	[Theory]
	[InlineData(3, 0, "Rate Us")]
	[InlineData(7, 0, "Share")]
	[InlineData(6, 1, null)]
	[InlineData(4, 0, null)]
	public void NativePopups_RateOrShareAfterAWin(int level, int rated, string dialog)
	{
		PlayerPrefs.SetInt("RATING_STATUS", rated);
		Mission(1, level);
		Send("GameManager", "LevelWinCall");
		Wait(1.5f);
		// After a win, level 3 asks for a rating and level 7 asks to share. Level 6 asks nothing
		// once rated, and level 4 asks nothing.
		Assert.Equal(dialog, Dialog);
		if (dialog != "Share") return;
		Answer(true);
		Assert.Equal("https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fgame.example%2F", Application.lastOpenedURL);
	}
}
