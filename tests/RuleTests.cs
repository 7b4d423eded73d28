/*
 * Pins down the game's rules and error paths by seeding PlayerPrefs keys, opening the menu or
 * starting a game, then driving clicks, touches and frames through Play's helpers. Results are
 * read back from prefs, on-screen texts and the printed output, which is where ad, analytics and
 * Play Games calls show up. A few tests reach into GameDataController tables, a private Game
 * method or the charger pools to force a case that normal play would rarely reach.
 */
using System;
using System.Collections;
using System.Reflection;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Play {

	/// <summary>
	/// Unix seconds, the unit the tests use when they back-date LAST_REFRESH_TIME and
	/// LAST_ADS_SHOW_TIME.
	/// </summary>
	static int now(){
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// Every caller has started the game first, so Camera.main is the game scene's camera.
	/// </summary>
	static GameDataController gameData(){
		return Camera.main.GetComponent<GameDataController>();
	}

	/// <summary>Plays until the plane is hit and the game-over panel has slid in.</summary>
	static void crash(){
		beginHolding(540, 400);
		// No colliders are removed here, so enemies eventually hit the held plane; 60 seconds is
		// only an upper bound.
		Assert.True(within(60, () => find("GameOverPanel") != null));
		// The extra two seconds let the panel finish sliding in before texts and prefs are read.
		wait(2);
	}

	[Fact]
	public void csvGridIsIndexedByRowThenColumnWhateverTheLineEndings(){
		// Two rows, three columns: the width follows the widest row, the short row is padded with
		// empty strings, and the trailing line end adds no row.
		string[,] grid = CSVReader.SplitCsvGrid("a,b,c\r\nd\r\n");
		Assert.Equal(2, grid.GetLength(0));
		Assert.Equal(3, grid.GetLength(1));
		Assert.Equal("c", grid[0, 2]);
		Assert.Equal("d", grid[1, 0]);
		Assert.Equal("", grid[1, 2]);
	}

	[Fact]
	public void tablesAreReadBlockByBlock(){
		startGame();
		// Tables are indexed [attribute, level], so each assertion checks that one block of the
		// shared CSV landed in its own array.
		Assert.Equal(3000f, gameData().plane3Data[17, 0]);
		Assert.Equal(6f, gameData().minion5Data[(int)MinionAttribute.ShowRate, 0]);
		Assert.Equal(3500f, gameData().boss3Data[(int)BossAttribute.HP, 0]);
		Assert.Equal(1950f, gameData().levelData[(int)LevelAttribute.ShowMiles, 9]);
	}

	[Theory]
	[InlineData("59", 0)]
	[InlineData("60", 1)]
	[InlineData("5000", 9)]
	public void stageFollowsTheMiles(string miles, int stage){
		startGame();
		// Setting the miles text alone picks the stage: 59 stays in stage 0, 60 crosses into stage
		// 1, and 5000 lands in the last column, 9.
		find("CurrentMilesText").GetComponent<Text>().text = miles;
		Assert.Equal(gameData().levelData[(int)LevelAttribute.SpawnTime, stage], gameData().readDataForLevel((int)GameDataFile.LevelInGame, 1, (int)LevelAttribute.SpawnTime));
		Assert.Equal(gameData().boss1Data[(int)BossAttribute.HP, stage], gameData().readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.HP));
	}

	[Fact]
	public void planeLookupsFollowTheSavedLevels(){
		startGame();
		// A controller asked in another's Awake, before its own Start loads the stage table.
		GameObject obj = new GameObject("EarlyData");
		// Added to an inactive object, the component's Awake waits until SetActive(true), after
		// its CSV fields are filled.
		obj.SetActive(false);
		GameDataController early = obj.AddComponent<GameDataController>();
		early.planeCSV = gameData().planeCSV;
		early.minionCSV = gameData().minionCSV;
		early.currentMiles = gameData().currentMiles;
		obj.SetActive(true);
		Assert.Equal(early.plane1Data[17, 0], early.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 17));
		Assert.Equal(early.minion1Data[(int)MinionAttribute.HP, 0], early.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.HP));
		// An explicit level 0 reads 0, while a saved level N reads column N-1, so level 4 of plane
		// 3 reads column 3.
		PlayerPrefs.SetInt("PLANE_1_LEVEL", 0);
		Assert.Equal(0f, gameData().readDataForLevel((int)GameDataFile.PlaneInGame, 1, 17));
		// A plane not bought yet shows its top level.
		Assert.Equal(gameData().plane2Data[17, 12], gameData().readDataForLevel((int)GameDataFile.PlaneInGame, 2, 17));
		PlayerPrefs.SetInt("PLANE_3_LEVEL", 4);
		Assert.Equal(gameData().plane3Data[17, 3], gameData().readDataForLevel((int)GameDataFile.PlaneInGame, 3, 17));
	}

	[Theory]
	[InlineData(0, 4)]
	[InlineData(6, 3)]
	[InlineData(99, 0)]
	public void spawnRollTestsTheRarestMinionFirst(int roll, int set){
		startGame();
		// randomSetNum is a private instance method, so it is reached by reflection; roll 0 gives
		// set 4, 6 gives set 3 and 99 gives set 0.
		MethodInfo randomSetNum = typeof(Game).GetMethod("randomSetNum", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(set, randomSetNum.Invoke(Camera.main.GetComponent<Game>(), new object[] { roll }));
	}

	[Fact]
	public void nextBossComesSixtySecondsAfterTheKill(){
		// A top-level plane kills the boss quickly, and untouchable keeps the run alive for the
		// 60-second wait.
		PlayerPrefs.SetInt("PLANE_1_LEVEL", 13);
		beginHolding(540, 400);
		untouchable();
		Assert.True(within(40, () => activeBoss() != null));
		Assert.True(within(30, () => pref("BOSS_BE_KILLED") == 1));
		float killed = Time.time;
		Assert.True(within(70, () => pref("BOSS_BE_KILLED") == 0));
		// Three seconds of slack cover whole-frame steps and the polling in within.
		Assert.InRange(Time.time - killed, 60, 63);
	}

	/// <summary>Keeps only the first three bullets of a pool and returns the others.</summary>
	static ArrayList holdBack(ArrayList pool){
		// GetRange returns a view, so it is copied before RemoveRange changes the list under it;
		// the pool needs at least three entries.
		ArrayList held = new ArrayList(pool.GetRange(3, pool.Count - 3));
		pool.RemoveRange(3, held.Count);
		return held;
	}

	[Fact]
	public void bossVolleysFireWhatTheLowPoolsHold(){
		startGame();
		touch(540, 400);
		release();
		untouchable();
		Assert.True(within(40, () => activeBoss() != null));
		// Both pools are cut to three bullets; the boss must fire them until empty without
		// printing an exception.
		ArrayList fan = find("BossCharger1").GetComponent<BossCharger1>().bossCharger1;
		ArrayList aimed = find("BossCharger2").GetComponent<BossCharger2>().bossCharger2;
		holdBack(fan);
		holdBack(aimed);
		Assert.True(within(10, () => fan.Count == 0));
		Assert.True(within(10, () => aimed.Count == 0));
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void upgradeStopsAtLevelThirteen(){
		// From level 12 one upgrade reaches 13, the top, so afterwards the button is disabled, its
		// price and cursor are hidden, and a second click spends nothing.
		PlayerPrefs.SetInt("PLANE_1_LEVEL", 12);
		PlayerPrefs.SetInt("CURRENT_COINS", 100000);
		openMenu();
		int price = int.Parse(text("UpgradeCoinsText"));
		click("UpgradeButton");
		Assert.Equal(13, pref("PLANE_1_LEVEL"));
		Assert.Equal(100000 - price, pref("CURRENT_COINS"));
		Assert.False(interactable("UpgradeButton"));
		Assert.Null(find("UpgradeCoinsText"));
		Assert.Null(find("Cursor"));
		click("UpgradeButton");
		Assert.Contains("UpgradeButton is not interactable", printed);
		Assert.Equal(100000 - price, pref("CURRENT_COINS"));
	}

	[Fact]
	public void unlockingWithTooFewCoinsOpensTheShop(){
		// Too few coins to unlock plane 2; the cursor shows only on the first plane and hides
		// after scrolling.
		PlayerPrefs.SetInt("CURRENT_COINS", 49999);
		openMenu();
		Assert.NotNull(find("Cursor"));
		click("ScrollRightButton");
		Assert.Null(find("Cursor"));
		// The failed unlock leaves level and coins untouched and opens the shop instead.
		click("StartPriceButton");
		Assert.Equal(0, pref("PLANE_2_LEVEL"));
		Assert.Equal(49999, pref("CURRENT_COINS"));
		Assert.NotNull(find("ShopPanel"));
	}

	[Theory]
	[InlineData(3600, 600, "^00:(50:00|49:5[0-9])$")]
	[InlineData(3600, 4000, null)]
	[InlineData(72000, 72000, null)]
	public void giftCountdownCountsTheTimeTheGameWasClosed(int waiting, int closedFor, string shown){
		// With 3600 seconds to wait and 600 already passed, 3000 remain, shown as 00:50:00 or a
		// few seconds less; 4000 or more passed means the gift is ready.
		PlayerPrefs.SetInt("WAITING_TIME", waiting);
		PlayerPrefs.SetInt("LAST_REFRESH_TIME", now() - closedFor);
		openMenu();
		if (shown == null) {
			Assert.True(interactable("GiftButton"));
			Assert.Null(find("WaitTimeText"));
		} else {
			Assert.False(interactable("GiftButton"));
			Assert.Matches(shown, text("WaitTimeText"));
		}
	}

	[Fact]
	public void freeGiftAfterAVideoGiftIsStillTheBigOne(){
		// Option 1 marks the last gift as a video one; the free gift must still pay 1500 to 2500
		// coins.
		PlayerPrefs.SetInt("GIFT_OPTION", 1);
		openMenu();
		click("GiftButton");
		Assert.InRange(pref("CURRENT_COINS"), 1500, 2500);
	}

	[Fact]
	public void paidPurchaseCreditsThePack(){
		StoreInventory.setMarketPays(true);
		openMenu();
		click("ShopButton");
		// Pack 3 credits 55000 onto zero coins, closes the process panel and logs its analytics
		// event.
		click("coinButton3");
		Assert.Equal(55000, pref("CURRENT_COINS"));
		Assert.Equal("55000", text("CoinsText"));
		Assert.Null(find("ProcessPanel"));
		Assert.Contains("logEvent(\"PurchasedCoinPackage3\")", printed);
	}

	[Fact]
	public void storeErrorShowsTheFailureView(){
		openMenu();
		click("ShopButton");
		// An unknown item id takes the store's error path; the frame lets the panel react.
		StoreInventory.BuyItem("no_such_item");
		Host.runFrame();
		// Found without the active filter, since children of ProcessPanel are toggled: child 0
		// hides, and child 1, the failure view, shows.
		Transform processPanel = Host.objects().Find(obj => obj.name == "ProcessPanel").transform;
		Assert.False(processPanel.GetChild(0).gameObject.activeSelf);
		Assert.True(processPanel.GetChild(1).gameObject.activeSelf);
		Assert.Contains("logEvent(\"PaymentError\", java.util.HashMap)", printed);
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void unfinishedVideoGivesNothing(ShowResult result){
		Advertisement.load("rewardedVideo", result);
		openMenu();
		click("UnityAdsButton");
		Assert.Null(find("GiftPanel"));
		Assert.Equal(0, pref("CURRENT_COINS"));
		// A skipped or failed video still stamps the show time, so the hour's wait starts anyway.
		Assert.True(pref("LAST_ADS_SHOW_TIME") > 0);
	}

	[Fact]
	public void videoIsOfferedOnlyWhenReadyAndAnHourAfterTheLast(){
		// 3500 seconds is under the hour, so the button stays off; at 3700 it still needs the
		// video to be ready.
		PlayerPrefs.SetInt("LAST_ADS_SHOW_TIME", now() - 3500);
		openMenu();
		Assert.False(interactable("UnityAdsButton"));
		PlayerPrefs.SetInt("LAST_ADS_SHOW_TIME", now() - 3700);
		Advertisement.setReady("rewardedVideo", false);
		openMenu();
		Assert.False(interactable("UnityAdsButton"));
	}

	[Fact]
	public void fourthGameOverShowsAnInterstitialAndTheBestScoreStays(){
		// A count of 3 makes this crash the fourth, which shows the interstitial and resets the
		// count to 0.
		PlayerPrefs.SetInt("INTER_AD_SHOW_COUNT", 3);
		PlayerPrefs.SetInt("BEST_SCORE", 1000);
		crash();
		Assert.Contains("AdPlugin.showInterstitialAd()", printed);
		Assert.Equal(0, pref("INTER_AD_SHOW_COUNT"));
		Assert.Equal(1000, pref("BEST_SCORE"));
		Assert.True(pref("CURRENT_SCORE") < 1000);
		Assert.Equal("1000", text("BestText"));
		Assert.Contains("play games: score 1000 -> YOUR_LEADERBOARD_ID", printed);
	}

	int failures(){
		// n occurrences split the text into n+1 pieces.
		return printed.Split("play games: sign-in failed").Length - 1;
	}

	[Fact]
	public void failedSignInIsNotRetriedAtStartButTheBoardAsksAgain(){
		NativeClient.setSignInFails(true);
		openMenu();
		// The failure is saved, so the second menu opening skips sign-in, and only the leaderboard
		// button tries again.
		Assert.Equal(1, pref("LEADERBOARD_FAIL_TIME"));
		openMenu();
		Assert.Equal(1, failures());
		click("LeaderboardButton");
		Assert.Equal(2, failures());
	}

	[Fact]
	public void secondPlaneFansOutAndShowsItsDartRingOnLift(){
		PlayerPrefs.SetInt("PLANE_2_LEVEL", 1);
		// Plane numbers start at 0, so 1 selects Plane2.
		PlayerPrefs.SetInt("CURRENT_PLANE_NO", 1);
		startGame();
		Assert.NotNull(find("Plane2"));
		touch(540, 400);
		Assert.True(count("Attack1") >= 2);
		release();
		Assert.NotNull(find("Dart"));
		Assert.True(count("SkillAttack2") >= 2);
	}

	[Fact]
	public void secondPlaneFiresWhatItsPoolHoldsAndGetsItAllBackAfterACrash(){
		PlayerPrefs.SetInt("PLANE_2_LEVEL", 13);
		PlayerPrefs.SetInt("CURRENT_PLANE_NO", 1);
		startGame();
		ArrayList pool = find("PlaneCharger3").GetComponent<PlaneCharger3>().planeCharger3;
		ArrayList held = holdBack(pool);
		touch(540, 400);
		// All three bullets left in the pool were fired by the first touch.
		Assert.Empty(pool);
		pool.AddRange(held);
		Assert.True(within(60, () => find("GameOverPanel") != null));
		wait(5);
		// After the crash every bullet, fired or held back, is back in the pool of 40.
		Assert.Equal(40, pool.Count);
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void thirdPlaneChargesItsSkillOnLiftAndFiresItOnTouch(){
		PlayerPrefs.SetInt("PLANE_3_LEVEL", 1);
		PlayerPrefs.SetInt("CURRENT_PLANE_NO", 2);
		startGame();
		Assert.NotNull(find("Plane3"));
		touch(540, 400);
		Assert.True(within(0.5f, () => count("Attack2") > 0));
		Assert.True(count("Attack1") > 0);
		release();
		// After release the two skill bullets charge, then the next touch launches them more than
		// one unit upward within 0.1 seconds.
		wait(1.2f);
		Assert.Equal(2, count("SkillAttack3"));
		GameObject skillBullet = GameObject.FindGameObjectWithTag("SkillAttack3");
		float charged = skillBullet.transform.position.y;
		touch(540, 400);
		wait(0.1f);
		Assert.True(skillBullet.transform.position.y > charged + 1);
	}

	[Fact]
	public void localizationFallsBackToTheEnglishKey(){
		openMenu();
		Assert.Equal("Next", LocalizationPlugin.getLocalString("Next2"));
		// LANG is read at each call, so switching it mid-test changes the language.
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		Assert.Equal("Not translated", LocalizationPlugin.getLocalString("Not translated"));
		Assert.NotEqual("Next", LocalizationPlugin.getLocalString("Next2"));
	}

	[Fact]
	public void localizationFileSkipsBlankLines(){
		GameObject obj = new GameObject("Localization");
		// Kept inactive so the text assets are in place before the plugin's Awake reads them.
		obj.SetActive(false);
		LocalizationPlugin localization = obj.AddComponent<LocalizationPlugin>();
		localization.ChineseSimplifiedText = new TextAsset("Start=开始\n\nShop=商店\n");
		localization.ChineseTraditionText = new TextAsset("Start=開始\n");
		localization.JapaneseText = new TextAsset("Start=スタート");
		obj.SetActive(true);
		Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
		// Shop comes after a blank line, so it is found only if the blank line is skipped.
		Assert.Equal("商店", LocalizationPlugin.getLocalString("Shop"));
		Assert.DoesNotContain("Exception", printed);
	}
}
