/*
 * Controls one pooled enemy that moves along its local y axis, fires bursts of straight shots and
 * loses health to player projectiles. Each activation reloads its stats from row 1 of the
 * MinionInGame table, resets the health bar and schedules the first burst. Bullets, the explosion
 * effect and coins come from lists owned by MinionCharger1 and CoinsGeneral, and are passed to
 * those owners' restore methods once used. The object deactivates itself when it dies or passes
 * the lower screen bound.
 */
using UnityEngine;
using System.Collections;

public class Minion1 : MonoBehaviour {
	public GameObject minionCharger1;
	public GameObject Coin;
	public AudioSource explosionSound; 
	
	private int minionComboN;
	private float comboTimeGap; 
	private float planeAttack1;
	private float planeAttack2;
	private float planeAttack3;
	private float minionHealth;
	private float fullMinionHealth;
	private float minionFlySpeed;		
	private float startShootTime;
	private float minionBulletFrequency;
	private float bulletSpeed;
	
	/// <summary>
	/// Points at MinionCharger1's own list after initMinion, so a bullet taken here is gone for
	/// every minion sharing that charger.
	/// </summary>
	private ArrayList minionBullets;	
	private ArrayList oneCoins; 

	private GameObject liveBarBlack;
	private GameObject liveBarRed;	

	private ParticleSystem hitParticle;
	private ParticleSystem explosionParticle;	

	private GameDataController mainGameData;
	private Vector2 screenRightTopPoint; 

	/// <summary>
	/// Runs on every activation, so a recycled minion starts at full health with a fresh shot
	/// schedule. initLiveBar must follow initMinion, because it copies minionHealth as the full
	/// value. Children must be ordered: 0 health bar, 1 hit effect, 2 explosion.
	/// </summary>
	void OnEnable() {
		mainGameData = Camera.main.transform.GetComponent<GameDataController>();
		minionBullets = new ArrayList();
		initMinion();
		initLiveBar();
		initCoins();
		Invoke("BulletsCombo", startShootTime);
		hitParticle = transform.GetChild(1).GetComponent<ParticleSystem>();
		hitParticle.Stop();
		explosionParticle = transform.GetChild(2).GetComponent<ParticleSystem>();
		explosionParticle.Stop();
	} 

	void Start () {
		screenRightTopPoint = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width,Screen.height));
	}

	/// <summary>
	/// Moves minionFlySpeed units per second along local y; inside FixedUpdate, Time.deltaTime is
	/// the fixed step. The despawn line is the negated y of the top screen corner, minus 0.5.
	/// </summary>
	void FixedUpdate () {
		transform.Translate(0,Time.deltaTime * minionFlySpeed, 0);
		if (transform.position.y < -screenRightTopPoint.y - .5f) {
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only the five player attack tags count. Attack1 to Attack3 projectiles are deactivated on
	/// contact. Both skill tags deal planeAttack3 and stay active.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Attack1" || col.gameObject.tag == "Attack2" || col.gameObject.tag == "Attack3" || col.gameObject.tag == "SkillAttack2" || col.gameObject.tag == "SkillAttack3") {
			liveBarBlack.SetActive(true);
			choosePlaneAttack();
			if (col.gameObject.tag == "Attack1") {
				minionHealth -= planeAttack1;
				col.gameObject.SetActive(false);
			} else if (col.gameObject.tag == "Attack2") {
				minionHealth -= planeAttack2;
				col.gameObject.SetActive(false);
			} else if (col.gameObject.tag == "Attack3") {
				minionHealth -= planeAttack3;
				col.gameObject.SetActive(false);
			} else if (col.gameObject.tag == "SkillAttack2") {
				minionHealth -= planeAttack3;				
			} else if (col.gameObject.tag == "SkillAttack3") {
				minionHealth -= planeAttack3;				
			}

			//缩短小飞机的血条长度			
			liveBarRed.transform.localScale = new Vector3(minionHealth/fullMinionHealth, 1.0f, 1.0f);
			//产生子弹被击中的效果
			hitParticle.Play();
			// The red bar's x scale is health over full health, so full 100 after a 30 hit gives
			// 0.7. The explosion is moved to the grandparent before this object deactivates, so it
			// is not switched off along with it.
			if(minionHealth <= 0) {
				hitParticle .Stop();
				//播放爆炸的声音
				explosionSound.Play();					
				//产生爆炸效果
				explosionParticle.transform.gameObject.transform.SetParent(
						transform.parent.transform.parent);
				explosionParticle.transform.gameObject.transform.position = transform.position;
				explosionParticle.Play();
				minionCharger1.GetComponent<MinionCharger1>().
					restoreExplosionParticle1(explosionParticle.transform.gameObject, 1.0f, transform);
				//产生金币数据
				generateCoins();
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Takes the first coin of the shared Coins1 list, places it at the minion and hands it to
	/// restoreCoins1 with 2.0f. The list must hold a coin, because indexing an empty ArrayList
	/// throws.
	/// </summary>
	void generateCoins() {
		GameObject coin = oneCoins[0] as GameObject;
		coin.transform.position = transform.position;
		coin.transform.SetParent(Coin.transform);
		coin.SetActive(true);
		oneCoins.RemoveAt(0);
		Coin.transform.GetComponent<CoinsGeneral>().restoreCoins1(coin, 2.0f);
	}	
	
	/// <summary>
	/// The gap is 1.5 / bulletSpeed. Speed 3 gives 0.5 s, so a combo of 3 starts shots at 0, 0.5
	/// and 1.0 s. Each shot that fires reschedules itself, so this makes minionComboN parallel
	/// chains. A combo of 0 never fires.
	/// </summary>
	void BulletsCombo() {
		comboTimeGap = 1.5f / bulletSpeed;
		for (int i = 0; i < minionComboN; ++ i) {
			Invoke("MinionShoot", comboTimeGap * i);
		}
	}
	
	/// <summary>
	/// A skipped shot schedules nothing, so an empty pool, deactivation, or dropping below the
	/// mirrored top edge plus 2 ends that chain.
	/// </summary>
	void MinionShoot() {
		if (minionBullets.Count == 0 || !gameObject.activeSelf || transform.position.y < -screenRightTopPoint.y + 2.0f) {
		} else {
			GameObject bullet = minionBullets[0] as GameObject;
			bullet.transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f, 0);
			bullet.transform.SetParent(minionCharger1.transform.parent);
			bullet.SetActive(true);
			bullet.GetComponent<BulletGeneral>().bulletSpeed = bulletSpeed;
			minionBullets.Remove(bullet);
			minionCharger1.GetComponent<MinionCharger1>().restoreMinionCharger1(bullet, .3f);
			Invoke("MinionShoot", minionBulletFrequency);			
		}
	}

	/// <summary>
	/// CURRENT_PLANE_NO 0, 1 or 2 selects data row 1, 2 or 3. Any other value keeps the previous
	/// values, which start at 0.
	/// </summary>
	void choosePlaneAttack() {
		if (PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 0) {
			//读取总的游戏数据数组
			planeAttack1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 1);
			planeAttack2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 6);
			planeAttack3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 12);
		} else if (PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 1) {
			//读取总的游戏数据数组
			planeAttack1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 1);
			planeAttack2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 6);
			planeAttack3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 12);
		} else if (PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 2) {
			//读取总的游戏数据数组
			planeAttack1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 3, 1);
			planeAttack2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 3, 6);
			planeAttack3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 3, 12);
		}
	}
	
	void initCoins() {
		oneCoins = Coin.transform.GetComponent<CoinsGeneral>().Coins1;
	}
	
	void initLiveBar() {
		liveBarBlack = transform.GetChild(0).gameObject;
		liveBarRed = liveBarBlack.transform.GetChild(0).gameObject;
		liveBarBlack.SetActive(false);
		fullMinionHealth = minionHealth;//保存一份满血血量的初值	
	}
	
	void initMinion() {
		minionBullets = minionCharger1.GetComponent<MinionCharger1>().minionCharger1;
		minionComboN = (int)mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.Combo);
		minionHealth = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.HP);
		minionFlySpeed = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.FlySpeed);
		startShootTime = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.StartAttackTime);
		minionBulletFrequency = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.AttackTime);
		bulletSpeed = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.BulletSpeed);
	}	
}
