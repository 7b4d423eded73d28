/*
 * Plays the Main scene through the helpers of the Play base class and checks each job from the
 * outside. The checks cover objects looked up by name, their counts and positions, prefs read back
 * with pref, label texts, and the lines gathered in printed. Most tests begin with startGame or
 * beginHolding, then move scaled time on with wait or within, so each assertion depends on how
 * long the game has run. Several tests end by asserting that nothing in printed contains
 * Exception.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the Main scene.
/// </summary>
public class GameTests : Play {

	static int activeMinions(){
		// Counts children of UsingEnemies that carry any of the three minion scripts and are
		// active by their own flag (activeSelf), so other active children are not counted.
		return find("UsingEnemies").transform.Cast<Transform>().Count(child => child.gameObject.activeSelf
			&& (child.GetComponent<Minion1>() != null || child.GetComponent<Minion2>() != null || child.GetComponent<Minion3>() != null));
	}

	[Fact]
	public void firstTouchSwapsTheTipsAndDraggingMovesThePlane(){
		startGame();
		Assert.NotNull(find("TipPanel1"));
		// The first touch must swap TipPanel1 for TipPanel2 with no wait in between.
		touch(540, 960);
		Assert.Null(find("TipPanel1"));
		Assert.NotNull(find("TipPanel2"));
		// Together with the next check, this pins the start between 2.9 and 3.1 scaled seconds
		// after the first touch: IS_GAME_BEGIN is still 0 at 2.9 and is 1 by 3.1.
		wait(2.9f);
		Assert.Equal(0, pref("IS_GAME_BEGIN"));
		wait(0.2f);
		Assert.Equal(1, pref("IS_GAME_BEGIN"));
		Assert.Null(find("TipPanel2"));
		Vector3 start = find("Player").transform.position;
		drag(840, 660);
		Vector3 moved = find("Player").transform.position;
		// Expects a move of +4 on x and -4 on y, compared to three decimal places.
		Assert.Equal(start.x + 4, moved.x, 3);
		Assert.Equal(start.y - 4, moved.y, 3);
		drag(5000, -5000);
		// A drag far off the screen must leave the plane exactly at (7.2, -12.8, 0), so the move
		// stops there instead of following the finger.
		Assert.True(new Vector3(7.2f, -12.8f, 0) == find("Player").transform.position);
	}

	[Fact]
	public void planeFiresWhileTouchedAndItsSkillOnLift(){
		startGame();
		touch(540, 400);
		wait(0.3f);
		Assert.True(count("Attack1") > 0);
		// The pool gets its bullets back, so the stream goes on.
		wait(3);
		Assert.True(count("Attack1") > 0);
		// Attack3 must stay absent while the touch is held and appear within half a second of
		// release, after which Attack1 must drop to zero within a second.
		Assert.Equal(0, count("Attack3"));
		release();
		Assert.True(within(0.5f, () => count("Attack3") > 0));
		Assert.True(within(1, () => count("Attack1") == 0));
	}

	static bool flying(string name){
		// Matches the exact name and uses activeInHierarchy, so clones need their (Clone) suffix,
		// as in the boss bullet checks below.
		return Host.objects().Any(obj => obj.name == name && obj.activeInHierarchy);
	}

	[Fact]
	public void minionsComeDownFireAndDieIntoCoins(){
		beginHolding(540, 400);
		// These conditions are checked one after another, so their time limits add up rather than
		// overlap.
		Assert.True(within(5, () => activeMinions() > 0));
		Assert.True(within(10, () => flying("LiveBarBlack")));
		Assert.True(within(10, () => count("coin") > 0));
		Assert.True(within(10, () => find("EnemyBullets").transform.Cast<Transform>()
			.Any(bullet => bullet.gameObject.activeSelf && bullet.GetComponent<BulletGeneral>() != null)));
		// Once the waves end, every bullet, minion and explosion is back in its place.
		Assert.True(within(60, () => find("GameOverPanel") != null));
		// After 20 more seconds, each of the three chargers must hold 40 again and UsingEnemies
		// must be empty. Each child of Minions must again have exactly three children.
		wait(20);
		Assert.Equal(40, find("MinionCharger1").GetComponent<MinionCharger1>().minionCharger1.Count);
		Assert.Equal(40, find("MinionCharger2").GetComponent<MinionCharger2>().minionCharger2.Count);
		Assert.Equal(40, find("MinionCharger3").GetComponent<MinionCharger3>().minionCharger3.Count);
		Assert.Equal(0, find("UsingEnemies").transform.childCount);
		Assert.All(find("Minions").transform.Cast<Transform>(), minion => Assert.Equal(3, minion.childCount));
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void bossComesThirtySecondsInAndItsDeathRestartsTheWaves(){
		// Set before the game starts so that this run uses level 13. The same 13 is later the
		// least number of coins expected after the boss dies.
		PlayerPrefs.SetInt("PLANE_1_LEVEL", 13);
		beginHolding(540, 400);
		untouchable();
		// Time.time is scaled, so the 30-to-33 window below is game time counted from this point.
		float begun = Time.time;
		Assert.True(within(40, () => activeBoss() != null));
		Assert.InRange(Time.time - begun, 30, 33);
		GameObject boss = activeBoss();
		Assert.True(within(10, () => flying("BossBullet(Clone)") && flying("AimedBossBullet(Clone)")));
		Assert.True(within(30, () => !boss.activeSelf));
		Assert.Equal(1, pref("BOSS_BE_KILLED"));
		// The camera must be away from (0, 0, -10) right after the boss goes inactive.
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
		Assert.True(within(1, () => count("coin") >= 13));
		// Both values must round to the same tenth of a second, measured after the coin wait
		// above.
		Assert.Equal(Time.time, Camera.main.GetComponent<Game>().lastBossTime, 1);
		Assert.True(within(5, () => activeMinions() > 0));
		// The boss object itself is kept and must get back three children within a second.
		Assert.True(within(1, () => boss.transform.childCount == 3));
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void coinsArePulledInAndCounted(){
		beginHolding(540, 400);
		untouchable();
		// The coin label must show the saved CURRENT_COINS as plain digits, with no grouping.
		Assert.True(within(30, () => pref("CURRENT_COINS") > 0));
		Assert.Equal("" + pref("CURRENT_COINS"), text("CoinsText"));
	}

	[Fact]
	public void milesCountAndPickTheStage(){
		beginHolding(540, 400);
		untouchable();
		GameDataController gameData = Camera.main.GetComponent<GameDataController>();
		// Reads level 1's minion HP before any time passes, as the baseline for the check after a
		// minute.
		float firstStageHealth = gameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.HP);
		wait(61);
		// After 61 seconds the miles label must read 60 to 62, close to one per scaled second.
		Assert.InRange(int.Parse(text("CurrentMilesText")), 60, 62);
		// The level-1 HP read now must equal minion1Data's HP entry at index 1 and exceed the
		// baseline, so the table read has changed stage.
		Assert.Equal(gameData.minion1Data[(int)MinionAttribute.HP, 1], gameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.HP));
		Assert.True(gameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.HP) > firstStageHealth);
	}

	[Fact]
	public void backgroundScrollsAndLoopsAndCloudsDriftOnceBegun(){
		startGame();
		Transform tile = find("Tile1").transform;
		Transform cloud = find("Cloud1").transform;
		float cloudX = cloud.position.x;
		wait(1);
		// One second after startGame, with no touch yet, the tile must be at y -2 (to one decimal)
		// while the cloud keeps its exact x.
		Assert.Equal(-2f, tile.position.y, 1);
		Assert.Equal(cloudX, cloud.position.x);
		touch(540, 400);
		release();
		wait(1);
		Assert.True(cloud.position.x < cloudX);
		wait(14);
		// After 14 more seconds the tile must lie within ±25.6 and above 0 although it was moving
		// down, so it has been moved back up. Tile1 and Tile2 must share one sprite object.
		Assert.InRange(tile.position.y, -25.6f, 25.6f);
		Assert.True(tile.position.y > 0);
		Assert.Same(find("Tile1").GetComponent<SpriteRenderer>().sprite, find("Tile2").GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void crashEndsTheGameWithItsPanelAndReport(){
		beginHolding(540, 400);
		Assert.True(within(60, () => find("GameOverPanel") != null));
		// The run's CURRENT_SCORE must be positive and equal BEST_SCORE, so this run's score is
		// the best.
		int score = pref("CURRENT_SCORE");
		Assert.True(score > 0);
		Assert.Equal(score, pref("BEST_SCORE"));
		Assert.NotNull(find("ExplosionEffect"));
		// Two seconds after the panel, Player is gone while the restart button and score label are
		// present. The printed lines must show the leaderboard report, a Distance event and a
		// banner ad, and the interstitial counter must be 1.
		wait(2);
		Assert.Null(find("Player"));
		Assert.NotNull(find("RestartButton"));
		Assert.Equal("" + score, text("ScoreText"));
		Assert.Contains("play games: score " + score + " -> YOUR_LEADERBOARD_ID", printed);
		Assert.Contains("logEvent(\"Distance\"", printed);
		Assert.Contains("AdPlugin.showBannerAd()", printed);
		Assert.Equal(1, pref("INTER_AD_SHOW_COUNT"));
		// The effect's animation ends by turning it off.
		find("ExplosionEffect").GetComponent<AutoDeactiveSelf>().deactiveSelf();
		Assert.Null(find("ExplosionEffect"));
		// Sharing is checked by its text carrying the score. Restarting is checked by StartButton
		// being back and the banner hidden.
		click("ShareScoreButton");
		Assert.Contains("I just got " + score + " scores in #" + LocalizationPlugin.APP_NAME, printed);
		click("RestartButton");
		Assert.NotNull(find("StartButton"));
		Assert.Contains("AdPlugin.hideBannerAd()", printed);
	}

	[Fact]
	public void keyJSavesAScreenshotNamedByTheTime(){
		startGame();
		Host.pressKey(KeyCode.J);
		Host.runFrame();
		Assert.Contains("Screenshot", printed);
		// Exactly one file in folder must match the pattern. Each ? stands for one character of a
		// date, a hyphenated time and a three-character fraction before .png.
		Assert.Single(Directory.GetFiles(folder, "????-??-?? ??-??-??.???.png"));
	}
}
