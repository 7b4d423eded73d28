/*
 * Opens the Menu scene through the Play helpers and checks each job by what shows afterwards. That
 * means prefs saved through PlayerPrefs, label texts, whether buttons are interactable,
 * Time.timeScale, and the lines that the platform services leave in printed. Tests that need money
 * set CURRENT_COINS before openMenu, and prices are checked by the coins left over. The language
 * test sets LANG before openMenu and compares labels with lines read from the Data folder.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the Menu scene.
/// </summary>
public class MenuTests : Play {

	/// <summary>
	/// True when any child of the named pool is active by its own flag, which is the sign that a
	/// preview plane is shooting that kind of bullet.
	/// </summary>
	static bool firing(string pool){
		return find(pool).transform.Cast<Transform>().Any(bullet => bullet.gameObject.activeSelf);
	}

	[Fact]
	public void menuStartLoadsThePlanesAndStartsTheServices(){
		openMenu();
		// A fresh start gives plane 1 level 1, whose upgrade costs 500 coins. The other lines show
		// the analytics, review, sign-in and store services started and the music playing.
		Assert.Equal(1, pref("PLANE_1_LEVEL"));
		Assert.Equal("500", text("UpgradeCoinsText"));
		Assert.Equal("1", text("LevelText"));
		Assert.Contains("FlurryAgent.onStartSession", printed);
		Assert.Contains("ReviewPlugin.init(\"Review\"", printed);
		Assert.Contains("play games: signed in local player", printed);
		Assert.Contains("store: catalogue v1, 5 packs", printed);
		// The start also leaves a Screenshot.png in folder.
		Assert.True(File.Exists(Path.Combine(folder, "Screenshot.png")));
		Assert.True(find("Music").GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(find("Sounds"));
	}

	[Fact]
	public void scrollButtonsChooseThePlaneAndItsPreviewFires(){
		openMenu();
		// The plane index runs from 0 to 2. The left button is off at 0, and after two clicks
		// right the right button is off at 2.
		Assert.False(interactable("ScrollLeftButton"));
		click("ScrollRightButton");
		click("ScrollRightButton");
		Assert.Equal(2, pref("CURRENT_PLANE_NO"));
		Assert.False(interactable("ScrollRightButton"));
		Assert.True(interactable("ScrollLeftButton"));
		wait(1);
		// One second after the change, the scroll panel must be at x -2880 for index 2.
		Assert.Equal(-2880f, find("PlaneScrollPanel").GetComponent<RectTransform>().anchoredPosition.x);
		Assert.True(within(1, () => firing("P3Bullets1")));
		click("ScrollLeftButton");
		click("ScrollLeftButton");
		Assert.Equal(0, pref("CURRENT_PLANE_NO"));
		Assert.False(interactable("ScrollLeftButton"));
		// Plane 1's preview fires its streams, then switches to its skill two seconds later.
		Assert.True(within(1, () => firing("P1Bullets1")));
		Assert.True(within(3, () => firing("P1Bullets3")));
	}

	[Fact]
	public void upgradeAndUnlockTakeTheirPrices(){
		// Worked through the prices: 60000 less 500 for plane 1's upgrade is 59500, and unlocking
		// plane 2 for 50000 leaves 9500. Plane 3's upgrade at 100000 is then too dear, so its
		// level stays 0 and the shop opens instead.
		PlayerPrefs.SetInt("CURRENT_COINS", 60000);
		openMenu();
		click("UpgradeButton");
		Assert.Equal(2, pref("PLANE_1_LEVEL"));
		Assert.Equal(59500, pref("CURRENT_COINS"));
		Assert.Equal("2", text("LevelText"));
		Assert.Equal("59500", text("CoinsText"));
		click("ScrollRightButton");
		Assert.Equal("50000", text("StartPriceText"));
		click("StartPriceButton");
		Assert.Equal(1, pref("PLANE_2_LEVEL"));
		Assert.Equal(9500, pref("CURRENT_COINS"));
		// Once plane 2 is bought, its unlock button is gone.
		Assert.Null(find("StartPriceButton"));
		click("ScrollRightButton");
		Assert.Equal("100000", text("UpgradeCoinsText"));
		click("UpgradeButton");
		Assert.Equal(0, pref("PLANE_3_LEVEL"));
		Assert.NotNull(find("ShopPanel"));
	}

	[Fact]
	public void coinShopShowsTheMarketsAnswer(){
		openMenu();
		click("ShopButton");
		// The shop pauses with timeScale 0, yet one Host.runFrame is enough for the store's failed
		// answer to replace the purchasing label.
		Assert.Equal(0f, Time.timeScale);
		Program.click("coinButton1");
		Assert.NotNull(find("PurchasingLabel"));
		Host.runFrame();
		Assert.Contains("store: buy coin_package_1", printed);
		Assert.Null(find("PurchasingLabel"));
		Assert.NotNull(find("PurchaseFailedLabel"));
		// The failed purchase leaves CURRENT_COINS at 0, and closing both panels brings timeScale
		// back to 1.
		Assert.Equal(0, pref("CURRENT_COINS"));
		click("CloseProcessButton");
		Assert.Null(find("ProcessPanel"));
		click("CloseShopButton");
		Assert.Null(find("ShopPanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void freeGiftGivesCoinsThenCountsDown(){
		openMenu();
		click("GiftButton");
		int coins = pref("CURRENT_COINS");
		// The gift must be 1500 to 2500 coins, shown on the gift panel at once and on the coins
		// label two seconds later.
		Assert.InRange(coins, 1500, 2500);
		Assert.Equal("" + coins, text("GiftCoinsText"));
		wait(2);
		Assert.Equal("" + coins, text("CoinsText"));
		Assert.False(interactable("GiftButton"));
		// Accepts 20:00:00 or any 19:59:5x, allowing up to ten seconds to pass since the gift.
		Assert.Matches("^(20:00:00|19:59:5[0-9])$", text("WaitTimeText"));
		click("GiftOKButton");
		Assert.Null(find("GiftPanel"));
	}

	[Fact]
	public void finishedVideoGivesAGiftAndDisablesTheButton(){
		openMenu();
		Assert.True(interactable("UnityAdsButton"));
		click("UnityAdsButton");
		Assert.NotNull(find("GiftPanel"));
		// A finished video gives 500 to 1500 coins through the same gift panel, and its button
		// stays off after OK.
		Assert.InRange(pref("CURRENT_COINS"), 500, 1500);
		click("GiftOKButton");
		Assert.False(interactable("UnityAdsButton"));
	}

	[Fact]
	public void settingsPauseAndSaveTheSwitches(){
		openMenu();
		click("MenuSettingButton");
		Assert.Equal(0f, Time.timeScale);
		click("MuteMusicButton");
		// A saved 1 means the music is off, as the stopped AudioSource shows. For sounds, a saved
		// 1 means the Sounds object is gone.
		Assert.Equal(1, pref("MUSIC_ON_OR_OFF"));
		Assert.False(find("Music").GetComponent<AudioSource>().isPlaying);
		click("MuteSoundButton");
		Assert.Equal(1, pref("SOUND_ON_OR_OFF"));
		Assert.Null(find("Sounds"));
		click("CloseButton");
		Assert.Equal(1f, Time.timeScale);
		// The in-menu setting button also pauses and shows a banner ad while open; closing it
		// hides the banner and resumes.
		click("SettingButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("AdPlugin.showBannerAd()", printed);
		click("CloseSettingButton");
		Assert.Contains("AdPlugin.hideBannerAd()", printed);
		Assert.Equal(1f, Time.timeScale);
		// The next menu start follows the saved switches.
		openMenu();
		// Opening the menu again must leave a single object tagged Musics, with the music stopped
		// and no Sounds, as saved.
		Assert.Single(GameObject.FindGameObjectsWithTag("Musics"));
		Assert.False(find("Music").GetComponent<AudioSource>().isPlaying);
		Assert.Null(find("Sounds"));
	}

	[Fact]
	public void socialButtonsAskTheirServices(){
		openMenu();
		// Each social button must leave its service's call in printed. The share and advice lines
		// must name the app from LocalizationPlugin, and the Review, More and Twitter events must
		// all be logged by the end.
		click("LeaderboardButton");
		Assert.Contains("play games: leaderboard YOUR_LEADERBOARD_ID", printed);
		Assert.Contains("logEvent(\"Leaderboard\")", printed);
		click("RateButton");
		Assert.Contains("ReviewPlugin.review()", printed);
		click("MoreButton");
		Assert.Contains("MorePlugin.more()", printed);
		click("ShareButton");
		Assert.Contains("\"I am playing #" + LocalizationPlugin.APP_NAME + " , it's awesome!", printed);
		Assert.Contains(LocalizationPlugin.GOOGLE_PLAY_ADDRESS, printed);
		Assert.Contains(".startActivity(android.content.Intent.createChooser(", printed);
		click("AdviceButton");
		Assert.Contains("AdvicePlugin.advice(\"If you have some advice about " + LocalizationPlugin.APP_NAME, printed);
		foreach (string analyticsEvent in new[] { "Review", "More", "Twitter" }) {
			Assert.Contains("logEvent(\"" + analyticsEvent + "\")", printed);
		}
	}

	[Theory]
	[InlineData("zh_CN.UTF-8", "ChineseSimplified.txt")]
	[InlineData("zh_TW.UTF-8", "ChineseTraditional.txt")]
	[InlineData("ja_JP.UTF-8", "Japanese.txt")]
	public void labelsComeFromTheSystemLanguage(string lang, string file){
		// Each label is taken from the file line that starts with its key, and the substring skips
		// the key and its equals sign: 6 characters for Start=, 8 for Upgrade= and 15 for Touch to
		// start=.
		string[] lines = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)).Split('\n');
		string start = lines.First(line => line.StartsWith("Start=")).Substring(6);
		string upgrade = lines.First(line => line.StartsWith("Upgrade=")).Substring(8);
		string touch = lines.First(line => line.StartsWith("Touch to start=")).Substring(15);
		// LANG is set before openMenu, so the menu must pick its texts from it, with StartLabel at
		// font size 30.
		Environment.SetEnvironmentVariable("LANG", lang);
		openMenu();
		Assert.Equal(start, text("StartLabel"));
		Assert.Equal(30, find("StartLabel").GetComponent<Text>().fontSize);
		Assert.Equal(upgrade, text("UnlockText"));
		click("StartButton");
		// The tip text read after StartButton comes from the game scene, so the chosen language
		// must carry over.
		Assert.Equal(touch, text("TipPanel1"));
	}

	[Fact]
	public void startButtonLoadsTheGameWithAnOwnedPlane(){
		openMenu();
		// Two clicks right select plane 3, which is unowned at level 0. Starting must fall back to
		// plane 1, save CURRENT_PLANE_NO as 0 and leave the menu.
		click("ScrollRightButton");
		click("ScrollRightButton");
		click("StartButton");
		Assert.NotNull(find("Player"));
		Assert.Equal(0, pref("CURRENT_PLANE_NO"));
		Assert.NotNull(find("Plane1"));
		Assert.Null(find("StartButton"));
	}
}
