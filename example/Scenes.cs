/*
 * Host.registerScene pairs each scene name with a builder, and each builder creates every object
 * of its scene from scratch and then sets the scripts' public fields to the objects, sounds and
 * texts they use. The helpers at the end build on each other: make creates, parents, places, tags
 * and activates an object, art adds a SpriteRenderer to one, and label, button, bullet, coin and
 * enemy are built from those two. A field can only be given an object that already exists, and
 * this fixes much of the order inside both builders. The names given here are what Program's click
 * and show commands look up, and the tags are what its count command counts.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes the way the scene files would hold them: each script on the object where
/// its job lives, with the children, fields, tags and colliders its code reads. Templates and
/// prefabs are inactive, art is a blank placeholder.
/// </summary>
public static class Scenes {

	/// <summary>
	/// These names must match the strings passed to Host.loadScene; Program loads Menu first.
	/// </summary>
	public static void register(){
		Host.registerScene("Menu", buildMenu);
		Host.registerScene("Main", buildMain);
	}

	//菜单场景
	public static void buildMenu(){
		// Both scenes make their camera this way: ten units back on z, tagged MainCamera, with an
		// orthographic size of 12.8, so the view is 25.6 units high.
		GameObject camera = make("Main Camera", null, 0, 0, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 12.8f;
		camera.AddComponent<GameDataForMenu>().planeCSV = data("planes.csv");
		LocalizationPlugin localization = make("Localization", null).AddComponent<LocalizationPlugin>();
		localization.ChineseSimplifiedText = data("ChineseSimplified.txt");
		localization.ChineseTraditionText = data("ChineseTraditional.txt");
		localization.JapaneseText = data("Japanese.txt");

		GameObject musics = make("Musics", null, 0, 0, "Musics");
		musics.AddComponent<MusicContinuous>();
		GameObject music = make("Music", musics);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicStart>();

		GameObject sounds = make("Sounds", null);
		// Every sound is a child of Sounds, so the whole set hangs off the one object that
		// startButton.Sounds and muteSound.Sound are given below.
		AudioSource upgradeSound = sound("UpgradeSound", sounds);
		AudioSource buyPlaneSound = sound("BuyPlaneSound", sounds);
		AudioSource buyCoinSound = sound("BuyCoinSound", sounds);
		AudioSource giftSound = sound("GiftSound", sounds);
		AudioSource giftScoreSound = sound("GiftScoreSound", sounds);

		GameObject canvas = make("Canvas", null);
		Text coinsText = label("CoinsText", canvas, "0");
		coinsText.gameObject.AddComponent<CoinsText>();
		label("LevelLabel", canvas, "Level", true);
		Text levelText = label("LevelText", canvas, "1");

		// The carousel comes before its planes and the scroll buttons, which read it.
		GameObject panelObject = make("PlaneScrollPanel", canvas);
		panelObject.AddComponent<RectTransform>();
		PlaneScrollPanel panel = panelObject.AddComponent<PlaneScrollPanel>();
		// The three previews sit 1440 units apart on x (0, 1440, 2880) inside the panel, and
		// panel.planes lists them in that order.
		GameObject imagePlane1 = make("ImagePlane1", panelObject, 0, 0);
		effect("SkillEffect", imagePlane1);
		imagePlane1.AddComponent<ImagePlane1>();
		GameObject imagePlane2 = make("ImagePlane2", panelObject, 1440, 0);
		effect("SkillEffect", imagePlane2);
		GameObject darts = make("Darts", imagePlane2);
		darts.AddComponent<B2>();
		for (int i = 0; i < 4; i++) {
			// Four darts on a circle of radius 2, a quarter turn apart: i=0 gives (2, 0), i=1
			// about (0, 2), i=2 (-2, 0), i=3 about (0, -2). The float cosine and sine of multiples
			// of π/2 are only near zero, not exactly zero.
			art("Dart" + (i + 1), darts, 2 * Mathf.Cos(i * Mathf.PI / 2), 2 * Mathf.Sin(i * Mathf.PI / 2));
		}
		imagePlane2.AddComponent<ImagePlane2>().dartBullet = darts;
		GameObject imagePlane3 = make("ImagePlane3", panelObject, 2880, 0);
		effect("SkillEffect", imagePlane3);
		GameObject balls = make("Balls", imagePlane3);
		art("Ball1", balls, -1.5f, -0.5f);
		art("Ball2", balls, 1.5f, -0.5f);
		GameObject skillBullets = make("SkillBullets", imagePlane3);
		// Five SkillBullets, each with its own B1.
		for (int i = 0; i < 5; i++) {
			art("SkillBullet" + (i + 1), skillBullets).AddComponent<B1>();
		}
		GameObject ballAnims = make("BallAnims", imagePlane3);
		for (int i = 0; i < 5; i++) {
			art("BallAnim" + (i + 1), ballAnims);
		}
		imagePlane3.AddComponent<ImagePlane3>();
		panel.planes = new GameObject[] { imagePlane1, imagePlane2, imagePlane3 };
		string[] pools = { "P1Bullets1", "P1Bullets2", "P1Bullets3", "P2Bullets1", "P2Bullets2", "P3Bullets1", "P3Bullets2" };
		panel.pbs = new GameObject[pools.Length];
		// Seven pools of twenty bullets, 140 in all. pbs keeps the order of the pools array, so
		// pbs[0] is P1Bullets1 and pbs[6] is P3Bullets2. Each bullet is an empty object with B1
		// and a Sprite child.
		for (int i = 0; i < pools.Length; i++) {
			// The previews' bullets turn themselves off above local y 1 of their pool.
			panel.pbs[i] = make(pools[i], panelObject, 0, 3);
			for (int j = 0; j < 20; j++) {
				GameObject bullet = make("Bullet", panel.pbs[i]);
				bullet.AddComponent<B1>();
				art("Sprite", bullet);
			}
		}

		// These panels start inactive, so none of them shows until a script turns it on. Their
		// children are built active and appear along with the panel.
		GameObject loadingPanel = make("LoadingPanel", canvas, 0, 0, null, false);
		label("LoadingLabel", loadingPanel, "Loading...", true);
		GameObject shopPanel = make("ShopPanel", canvas, 0, 0, null, false);
		GameObject processPanel = make("ProcessPanel", canvas, 0, 0, null, false);
		GameObject settingPanel = make("SettingPanel", canvas, 0, 0, null, false);
		GameObject giftPanel = make("GiftPanel", canvas, 0, 0, null, false);

		// Both buttons are made before either is wired, because each points at the other:
		// startPriceButton.upgradeButton needs the UpgradeButton, and
		// upgradeButton.startPriceButton needs the other's object.
		UpgradeButton upgradeButton = button<UpgradeButton>("UpgradeButton", canvas);
		GameObject upgradeObject = upgradeButton.gameObject;
		StartPriceButton startPriceButton = button<StartPriceButton>("StartPriceButton", canvas);
		GameObject startPriceObject = startPriceButton.gameObject;
		label("StartPriceText", startPriceObject, "50000");
		label("UpgradeCoinsText", upgradeObject, "0");
		art("Cursor", upgradeObject);
		upgradeButton.shopPanel = shopPanel;
		upgradeButton.startPriceButton = startPriceObject;
		// The array the panel holds is passed as it is, not copied, so both scripts see the same
		// three previews.
		upgradeButton.planes = panel.planes;
		upgradeButton.planeScrollPanel = panel;
		upgradeButton.upgradeSound = upgradeSound;
		upgradeButton.buyPlaneSound = buyPlaneSound;
		upgradeButton.noUpgradeSprite = new Sprite { name = "noUpgrade" };
		upgradeButton.upgradeSprite = new Sprite { name = "upgrade" };
		upgradeButton.levelText = levelText;
		upgradeButton.CoinsText = coinsText;
		upgradeButton.unlockText = label("UnlockText", canvas, "Upgrade");
		startPriceButton.shopPanel = shopPanel;
		startPriceButton.CoinsText = coinsText;
		startPriceButton.upgradeButton = upgradeButton;
		startPriceButton.upgradeSound = upgradeSound;

		// Both scroll buttons exist before the wiring, since each gets the other's Button.
		ScrollLeftButton scrollLeft = button<ScrollLeftButton>("ScrollLeftButton", canvas);
		art("LeftArrow", scrollLeft.gameObject);
		ScrollRightButton scrollRight = button<ScrollRightButton>("ScrollRightButton", canvas);
		art("RightArrow", scrollRight.gameObject);
		scrollLeft.planeScrollPanel = panel;
		scrollLeft.upgradeFresh = upgradeButton;
		scrollLeft.scrollRight = scrollRight.GetComponent<Button>();
		scrollRight.planeScrollPanel = panel;
		scrollRight.upgradeFresh = upgradeButton;
		scrollRight.scrollLeft = scrollLeft.GetComponent<Button>();

		StartButton startButton = button<StartButton>("StartButton", canvas);
		label("StartLabel", startButton.gameObject, "Start", true);
		startButton.Sounds = sounds;
		startButton.loadingPanel = loadingPanel;
		startButton.planeScroll = panel;

		// Gifts: the timed one and the video one both open the gift panel.
		GiftButton giftButton = button<GiftButton>("GiftButton", canvas);
		// WaitTimeText starts empty.
		giftButton.waitTimeText = label("WaitTimeText", giftButton.gameObject, "");
		label("GiftLabel", canvas, "Free Gift", true);
		giftButton.giftWaitingSprite = new Sprite { name = "giftWaiting" };
		giftButton.giftButton = new Sprite { name = "gift" };
		giftButton.giftPanel = giftPanel;
		UnityAdsButton adsButton = button<UnityAdsButton>("UnityAdsButton", canvas);
		adsButton.rewardReady = new Sprite { name = "rewardReady" };
		adsButton.rewardNotReady = new Sprite { name = "rewardNotReady" };
		adsButton.giftPanel = giftPanel;
		GiftPanel gift = giftPanel.AddComponent<GiftPanel>();
		gift.giftText = label("GiftCoinsText", giftPanel, "0");
		gift.coinText = coinsText;
		gift.giftAnim = giftPanel.AddComponent<Animator>();
		gift.giftScoreSound = giftScoreSound;
		gift.giftSound = giftSound;
		GiftOKButton giftOK = button<GiftOKButton>("GiftOKButton", giftPanel);
		label("OKLabel", giftOK.gameObject, "OK", true);
		// This must come after the UnityAdsButton lines above. It copies the sprite reference as
		// it is at this moment, so giftOK shares adsButton's rewardNotReady object; placed earlier
		// it would receive null.
		giftOK.rewardADSButton = adsButton.GetComponent<Button>();
		giftOK.rewardNotReady = adsButton.rewardNotReady;

		// The coin shop pauses the menu; its process panel shows the purchase, then its failure.
		button<ShopButton>("ShopButton", canvas).shopPanel = shopPanel;
		label("ShopLabel", canvas, "Shop", true);
		ShopPanel shop = shopPanel.AddComponent<ShopPanel>();
		shop.coinText = coinsText;
		shop.buyCoin = buyCoinSound;
		shop.processPanel = processPanel;
		// Five shop buttons, coinButton1 to coinButton5, all share the one process panel.
		for (int i = 1; i <= 5; i++) {
			button<BuyCoinsButton>("coinButton" + i, shopPanel).processPanel = processPanel;
		}
		button<CloseShopButton>("CloseShopButton", shopPanel).upgradeButton = upgradeButton;
		label("PurchasingLabel", processPanel, "Purchasing...", true);
		label("PurchaseFailedLabel", processPanel, "Purchase failed", true);
		button<CloseProcessButton>("CloseProcessButton", processPanel).processPanel = processPanel;

		// Settings: both setting buttons pause and open the panel, both close buttons resume.
		button<MenuSettingButton>("MenuSettingButton", canvas).settingPanel = settingPanel;
		button<SettingButton>("SettingButton", canvas).settingPanel = settingPanel;
		label("SettingsLabel", settingPanel, "Settings", true);
		label("MusicLabel", settingPanel, "Music", true);
		MuteMusicButton muteMusic = button<MuteMusicButton>("MuteMusicButton", settingPanel);
		muteMusic.musicOnSprite = new Sprite { name = "musicOn" };
		muteMusic.musicOffSprite = new Sprite { name = "musicOff" };
		label("SoundLabel", settingPanel, "Sound", true);
		MuteSoundButton muteSound = button<MuteSoundButton>("MuteSoundButton", settingPanel);
		muteSound.soundOnSprite = new Sprite { name = "soundOn" };
		muteSound.soundOffSprite = new Sprite { name = "soundOff" };
		muteSound.Sound = sounds;
		// The two close buttons get no fields here.
		button<CloseButton>("CloseButton", settingPanel);
		button<CloseSettingButton>("CloseSettingButton", settingPanel);
		label("CloseLabel", settingPanel, "Close", true);

		// These five buttons get no fields, yet click still reaches them, because button gives
		// each one its Button.
		button<LeaderboardButton>("LeaderboardButton", canvas);
		button<RateButton>("RateButton", canvas);
		button<MoreButton>("MoreButton", canvas);
		button<ShareButton>("ShareButton", canvas);
		button<AdviceButton>("AdviceButton", canvas);
	}

	//游戏场景
	public static void buildMain(){
		// The camera comes first: its GameDataController loads the tables before Game reads them.
		GameObject camera = make("Main Camera", null, 0, 0, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 12.8f;
		GameDataController gameData = camera.AddComponent<GameDataController>();
		gameData.planeCSV = data("planes.csv");
		gameData.minionCSV = data("minions.csv");
		gameData.bossCSV = data("bosses.csv");
		gameData.levelCSV = data("stages.csv");
		Game game = camera.AddComponent<Game>();
		// ShakeCamera sits on the same camera object as the data and Game scripts.
		camera.AddComponent<ShakeCamera>();

		GameObject sounds = make("Sounds", null);
		AudioSource explosionSound = sound("ExplosionSound", sounds);
		AudioSource scoreSound = sound("ScoreSound", sounds);
		game.Sounds = sounds;

		GameObject background = make("Background", null);
		BackgroundMove backgroundMove = background.AddComponent<BackgroundMove>();
		backgroundMove.bgPicsSpeed = 2;
		backgroundMove.bgPics = new Sprite[] { new Sprite { name = "sky1" }, new Sprite { name = "sky2" }, new Sprite { name = "sky3" } };
		art("Tile1", background, 0, 0);
		// Tile2 sits 25.6 units above Tile1. That is twice the orthographic size of 12.8, which
		// puts it exactly one view height higher.
		art("Tile2", background, 0, 25.6f);
		GameObject clouds = make("Clouds", null);
		clouds.AddComponent<CloudsMove>();
		for (int i = 0; i < 3; i++) {
			art("Cloud" + (i + 1), clouds);
		}

		// Pools: enemy bullets fly under EnemyBullets, the plane's under PlaneBullets.
		GameObject enemyBullets = make("EnemyBullets", null);
		// Each charger gets its template from bullet, which leaves the template inactive at the
		// root. The enemy bullets are tagged Enemy, with radius 0.2 for the first two minion kinds
		// and 0.25 for the rest.
		GameObject minionCharger1 = make("MinionCharger1", enemyBullets);
		minionCharger1.AddComponent<MinionCharger1>().minionBullet = bullet("MinionBullet", "Enemy", 0.2f);
		GameObject minionCharger2 = make("MinionCharger2", enemyBullets);
		minionCharger2.AddComponent<MinionCharger2>().minionBullet = bullet("AimedMinionBullet", "Enemy", 0.2f);
		GameObject minionCharger3 = make("MinionCharger3", enemyBullets);
		minionCharger3.AddComponent<MinionCharger3>().minionBullet = bullet("HeavyMinionBullet", "Enemy", 0.25f);
		GameObject bossCharger1 = make("BossCharger1", enemyBullets);
		bossCharger1.AddComponent<BossCharger1>().bossBullet = bullet("BossBullet", "Enemy", 0.25f);
		GameObject bossCharger2 = make("BossCharger2", enemyBullets);
		bossCharger2.AddComponent<BossCharger2>().bossBullet = bullet("AimedBossBullet", "Enemy", 0.25f);

		GameObject planeBullets = make("PlaneBullets", null);
		GameObject planeCharger1 = make("PlaneCharger1", planeBullets);
		// The order of these arrays is the index the chargers use: in planesBullet1, index 0 is
		// Plane1Bullet and index 1 is Plane3Bullet. planesBullet3 has three templates, with the
		// fan at index 1.
		planeCharger1.AddComponent<PlaneCharger1>().planesBullet1 = new GameObject[] { bullet("Plane1Bullet", "Attack1", 0.3f), bullet("Plane3Bullet", "Attack1", 0.3f) };
		GameObject planeCharger2 = make("PlaneCharger2", planeBullets);
		planeCharger2.AddComponent<PlaneCharger2>().planesBullet2 = new GameObject[] { bullet("Plane1HelperBullet", "Attack2", 0.3f), bullet("Plane3BallBullet", "Attack2", 0.3f) };
		GameObject planeCharger3 = make("PlaneCharger3", planeBullets);
		GameObject fanBullet = bullet("Plane2FanBullet", "Attack1", 0.3f);
		// GetChild(0) is the Sprite that bullet added as the template's first child. This sprite
		// alone is also tagged Attack1 and spun by SelfRotation; the Sprite children of the other
		// templates get no tag here.
		fanBullet.transform.GetChild(0).gameObject.tag = "Attack1";
		fanBullet.transform.GetChild(0).gameObject.AddComponent<SelfRotation>();
		planeCharger3.AddComponent<PlaneCharger3>().planesBullet3 = new GameObject[] { bullet("Plane1SkillBullet", "Attack3", 0.4f), fanBullet, bullet("Plane3SkillBullet", "SkillAttack3", 0.5f) };

		// Coins: single coins, groups of four and the thirteen-coin cross, each under its charger.
		GameObject coins = make("Coins", null);
		GameObject coin1Charger = make("Coin1Charger", coins);
		// The single coin is made inactive. The coins inside FourCoins and ThirteenCoins are made
		// active, but their group objects are inactive, so they stay hidden until the group is
		// turned on.
		GameObject singleCoin = coin("Coin", coin1Charger, false);
		art("Shine", singleCoin);
		singleCoin.AddComponent<ActiveChild>();
		GameObject fourCoins = make("FourCoins", make("Coin2Charger", coins), 0, 0, null, false);
		fourCoins.AddComponent<FourCoins>();
		for (int i = 0; i < 4; i++) {
			coin("Coin", fourCoins, true);
		}
		GameObject thirteenCoins = make("ThirteenCoins", make("Coin3Charger", coins), 0, 0, null, false);
		thirteenCoins.AddComponent<ThirteenCoins>();
		for (int i = 0; i < 13; i++) {
			coin("Coin", thirteenCoins, true);
		}
		coins.AddComponent<CoinsGeneral>();

		// The player holds the three planes in plane-number order, all off until Player picks one.
		GameObject enemies = make("Enemies", null);
		GameObject usingEnemies = make("UsingEnemies", enemies);
		// Player stands at y -8, tagged Player. Its planes sit at its origin, each with a 0.4
		// collider, against the player's own 3-unit circle added below.
		GameObject player = make("Player", null, 0, -8, "Player");
		GameObject plane1 = make("Plane1", player, 0, 0, null, false);
		art("Body", plane1);
		collider(plane1, 0.4f);
		Plane1 p1 = plane1.AddComponent<Plane1>();
		p1.usingEnemy = usingEnemies;
		p1.planeCharger1 = planeCharger1;
		p1.planeCharger2 = planeCharger2;
		p1.planeCharger3 = planeCharger3;
		GameObject plane2 = make("Plane2", player, 0, 0, null, false);
		art("Body", plane2);
		// The Dart holder starts inactive. Its DartBullet is tagged SkillAttack2 and carries a
		// collider and SelfRotation.
		GameObject dart = make("Dart", plane2, 0, 0, null, false);
		GameObject dartBullet = art("DartBullet", dart, 0, 0, "SkillAttack2");
		collider(dartBullet, 0.4f);
		dartBullet.AddComponent<SelfRotation>();
		dart.AddComponent<DartsBullets>();
		collider(plane2, 0.4f);
		plane2.AddComponent<Plane2>().planeCharger3 = planeCharger3;
		GameObject plane3 = make("Plane3", player, 0, 0, null, false);
		art("Body", plane3);
		art("Wings", plane3);
		art("Engine", plane3);
		GameObject helperBalls = make("Balls", plane3);
		// The helper balls use the same positions as Ball1 and Ball2 in the menu's third preview,
		// ±1.5 on x and -0.5 on y.
		art("Ball1", helperBalls, -1.5f, -0.5f).AddComponent<BallBullets>();
		art("Ball2", helperBalls, 1.5f, -0.5f).AddComponent<BallBullets>();
		// SkillBullets sits one unit above the plane's origin and starts with no children.
		make("SkillBullets", plane3, 0, 1);
		GameObject chargeAnims = make("BallAnims", plane3);
		for (int i = 0; i < 5; i++) {
			art("BallAnim" + (i + 1), chargeAnims);
		}
		collider(plane3, 0.4f);
		Plane3 p3 = plane3.AddComponent<Plane3>();
		p3.planeCharger1 = planeCharger1;
		p3.planeCharger2 = planeCharger2;
		p3.planeCharger3 = planeCharger3;
		// The player's own circle pulls in the coins that come near.
		collider(player, 3f);
		Player playerScript = player.AddComponent<Player>();

		// Minions: five templates, each with its health bar, hit and explosion effects.
		GameObject minions = make("Minions", enemies);
		GameObject[] minionTemplates = new GameObject[5];
		// minionChargers is indexed like minionTemplates: Minion1 and Minion4 use charger 1,
		// Minion2 uses charger 2, Minion3 and Minion5 use charger 3. Tracing i=4: it is not 0, 3
		// or 1, so it takes the Minion3 branch with minionChargers[4], which is MinionCharger3.
		// Minion1 is the only kind not given playerPlane.
		GameObject[] minionChargers = { minionCharger1, minionCharger2, minionCharger3, minionCharger1, minionCharger3 };
		for (int i = 0; i < 5; i++) {
			GameObject minion = enemy("Minion" + (i + 1), minions, 1.0f);
			if (i == 0 || i == 3) {
				Minion1 m = minion.AddComponent<Minion1>();
				m.minionCharger1 = minionChargers[i];
				m.Coin = coins;
				m.explosionSound = explosionSound;
			} else if (i == 1) {
				Minion2 m = minion.AddComponent<Minion2>();
				m.minionCharger2 = minionChargers[i];
				m.playerPlane = player;
				m.Coin = coins;
				m.explosionSound = explosionSound;
			} else {
				Minion3 m = minion.AddComponent<Minion3>();
				m.minionCharger3 = minionChargers[i];
				m.playerPlane = player;
				m.Coin = coins;
				m.explosionSound = explosionSound;
			}
			minionTemplates[i] = minion;
		}
		GameObject bosses = make("Bosses", enemies);
		for (int i = 0; i < 3; i++) {
			// All three bosses are Boss1 with the same wiring and a 2.5 collider, against 1.0 for
			// the minions. game.boss gets their parent, not a single boss.
			Boss1 b = enemy("Boss" + (i + 1), bosses, 2.5f).AddComponent<Boss1>();
			b.bossCharger1 = bossCharger1;
			b.bossCharger2 = bossCharger2;
			b.playerPlane = player;
			b.Coin = coins;
			b.explosionSound = explosionSound;
		}
		game.usingEnemies = usingEnemies;
		game.boss = bosses;
		game.minion1 = minionTemplates[0];
		game.minion2 = minionTemplates[1];
		game.minion3 = minionTemplates[2];
		game.minion4 = minionTemplates[3];
		game.minion5 = minionTemplates[4];

		GameObject canvas = make("Canvas", null);
		Text coinsText = label("CoinsText", canvas, "0");
		coinsText.gameObject.AddComponent<CoinsText>();
		Text milesText = label("CurrentMilesText", canvas, "0");
		milesText.gameObject.AddComponent<CurrentMilesText>();
		// The same miles Text also goes to playerScript.milesText, and its object goes to
		// over.currentMiles1.
		gameData.currentMiles = milesText;
		// label has no active flag, so the tip panels are built active and switched off at once.
		// The game-over buttons and title below are handled the same way.
		GameObject tip1 = label("TipPanel1", canvas, "Touch to start", true).gameObject;
		GameObject tip2 = label("TipPanel2", canvas, "Drag to move, lift to use the skill", true).gameObject;
		tip1.SetActive(false);
		tip2.SetActive(false);
		// The white flash sits at the root, active, with AutoDeactiveSelf.
		GameObject whiteFlash = art("WhiteFlash", null);
		whiteFlash.AddComponent<AutoDeactiveSelf>();
		GameObject explosionEffect = make("ExplosionEffect", null);
		explosionEffect.AddComponent<ParticleSystem>();
		explosionEffect.AddComponent<AutoDeactiveSelf>();
		GameObject skillAttack = make("SkillAttack", null);

		GameObject loadingPanel = make("LoadingPanel", canvas, 0, 0, null, false);
		label("LoadingLabel", loadingPanel, "Loading...", true);
		GameObject gameOverPanel = make("GameOverPanel", canvas, 0, 0, null, false);
		GameObject scoreBoard = make("ScoreBoard", gameOverPanel, 0, 0, null, false);
		button<ShareScoreButton>("ShareScoreButton", gameOverPanel).gameObject.SetActive(false);
		RestartButton restart = button<RestartButton>("RestartButton", gameOverPanel);
		restart.loadingPanel = loadingPanel;
		restart.gameObject.SetActive(false);
		label("GameOverTitle", gameOverPanel, "Game Over", true).gameObject.SetActive(false);
		label("ScoreLabel", scoreBoard, "Score", true);
		label("BestLabel", scoreBoard, "Best", true);
		// currentMiles1 is the in-game miles label's object, while currentMiles and bestMiles are
		// the score board's own texts.
		GameOverPanel over = gameOverPanel.AddComponent<GameOverPanel>();
		over.currentMiles1 = milesText.gameObject;
		over.currentMiles = label("ScoreText", scoreBoard, "0");
		over.bestMiles = label("BestText", scoreBoard, "0");

		playerScript.tipPanel1 = tip1;
		playerScript.tipPanel2 = tip2;
		playerScript.gameOverPanel = gameOverPanel;
		playerScript.whiteFlash = whiteFlash;
		playerScript.explosionEffect = explosionEffect;
		// skillAttack receives the ParticleSystem component, not the object that holds it.
		playerScript.skillAttack = skillAttack.AddComponent<ParticleSystem>();
		playerScript.explosionSound = explosionSound;
		playerScript.scoreSound = scoreSound;
		playerScript.coinsText = coinsText;
		playerScript.milesText = milesText;

		make("Screenshot", null).AddComponent<ScreenshotPlugin>();
	}

	static TextAsset data(string file){
		// Reads the whole file from the Data folder next to the running assembly and wraps its
		// text in a TextAsset. File.ReadAllText throws if the file is missing, which stops the
		// builder at the first absent table.
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
	}

	static GameObject make(string name, GameObject parent, float x = 0, float y = 0, string tag = null, bool active = true){
		// The parent is set before localPosition, so x and y are relative to the parent, or world
		// positions at the root. A null tag keeps the default, and active=false makes a template
		// or a hidden panel.
		GameObject obj = new GameObject(name);
		if (parent != null) {
			obj.transform.SetParent(parent.transform);
		}
		obj.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) {
			obj.tag = tag;
		}
		obj.SetActive(active);
		return obj;
	}

	//空白占位图
	static GameObject art(string name, GameObject parent, float x = 0, float y = 0, string tag = null){
		// Every placeholder is just an object with an empty SpriteRenderer.
		GameObject obj = make(name, parent, x, y, tag);
		obj.AddComponent<SpriteRenderer>();
		return obj;
	}

	static void collider(GameObject obj, float radius){
		// Every collider here gets only a radius. The values in this file run from 0.2 for the
		// small enemy bullets up to 3 for the player's circle.
		obj.AddComponent<Collider2D>().radius = radius;
	}

	static AudioSource sound(string name, GameObject parent){
		return make(name, parent).AddComponent<AudioSource>();
	}

	static void effect(string name, GameObject parent){
		make(name, parent).AddComponent<ParticleSystem>();
	}

	static Text label(string name, GameObject parent, string content, bool localize = false){
		// Every label gets font size 40. Those passed localize=true also get a LocalizePlugin; the
		// rest keep their content as given.
		GameObject obj = make(name, parent);
		Text text = obj.AddComponent<Text>();
		text.text = content;
		text.fontSize = 40;
		if (localize) {
			obj.AddComponent<LocalizePlugin>();
		}
		return text;
	}

	/// <summary>
	/// A button object carries a Button, an Image and its script.
	/// </summary>
	static T button<T>(string name, GameObject parent) where T : Component {
		// This is what Program.click looks for: an active object with the name, an interactable
		// Button, and scripts with a parameterless onClick, each of which it invokes. click takes
		// the first active match, so a button's name should not be shared with another active
		// object.
		GameObject obj = make(name, parent);
		obj.AddComponent<Button>();
		obj.AddComponent<Image>();
		return obj.AddComponent<T>();
	}

	/// <summary>
	/// An inactive bullet template: the pool clones it and the bullet script moves it.
	/// </summary>
	static GameObject bullet(string name, string tag, float radius){
		// The template is made at the root and inactive, with its Sprite as child 0, which the
		// fan-bullet setup in buildMain relies on.
		GameObject obj = make(name, null, 0, 0, tag, false);
		art("Sprite", obj);
		collider(obj, radius);
		obj.AddComponent<BulletGeneral>();
		return obj;
	}

	static GameObject coin(string name, GameObject parent, bool active){
		GameObject obj = art(name, parent, 0, 0, "coin");
		collider(obj, 0.5f);
		obj.AddComponent<CoinsMove>();
		// art leaves the coin active, so the state the caller asked for is set last, after the
		// collider and CoinsMove are on.
		obj.SetActive(active);
		return obj;
	}

	static GameObject enemy(string name, GameObject parent, float radius){
		// Like bullet, the enemy starts inactive. LiveBarRed is nested inside LiveBarBlack, the
		// two effects are ParticleSystem children, and the caller adds the behaviour script.
		GameObject obj = make(name, parent, 0, 0, "Enemy", false);
		GameObject liveBarBlack = art("LiveBarBlack", obj);
		art("LiveBarRed", liveBarBlack);
		effect("HitParticle", obj);
		effect("ExplosionParticle", obj);
		collider(obj, radius);
		return obj;
	}
}
