/*
 * Controls one pooled enemy that moves along its local y axis and fires bursts of bullets rotated
 * toward playerPlane. It also loses health to player projectiles. Each activation reloads its
 * stats from row 2 of the MinionInGame table, resets the health bar and schedules the first burst.
 * Bullets, the explosion effect and coins come from lists owned by MinionCharger2 and
 * CoinsGeneral, and go back to their owners' restore methods. Attack values are re-read on every
 * hit for the current plane. The object deactivates when it dies or passes the lower screen bound.
 */
using UnityEngine;
using System.Collections;

public class Minion2 : MonoBehaviour {
	public GameObject minionCharger2;
	public GameObject playerPlane;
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
	/// The last aim angle, which stays in use whenever findPlayerDirection changes nothing.
	/// </summary>
	private float rotAngular;
	
	/// <summary>
	/// Becomes MinionCharger2's own list in initMinion, so every minion sharing that charger draws
	/// from the same bullets.
	/// </summary>
	private ArrayList minionBullets;	
	private ArrayList oneCoins; 
	
	private ParticleSystem hitParticle;
	private ParticleSystem explosionParticle;   
	
	private GameObject liveBarBlack;
	private GameObject liveBarRed;	
	
	private GameDataController mainGameData;
	private Vector2 screenRightTopPoint; 
	
	/// <summary>
	/// Runs on each activation. initLiveBar must come after initMinion, because it saves
	/// minionHealth as the full value. Children are read by index: 0 health bar, 1 hit effect, 2
	/// explosion.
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
	/// Moves minionFlySpeed units per second along local y using the fixed step. It deactivates
	/// below the negated top-corner y minus 0.5.
	/// </summary>
	void FixedUpdate () {
		transform.Translate(0,Time.deltaTime * minionFlySpeed, 0);
		if (transform.position.y < -screenRightTopPoint.y - .5f) {
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Attack1 to Attack3 each use their own damage and are deactivated on contact. SkillAttack2
	/// and SkillAttack3 both use planeAttack3 and are left active.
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
			// The bar's x scale is the remaining fraction, for example 40 of 80 gives 0.5. On
			// death the explosion is moved up to the grandparent so it is not switched off with
			// this object, then it is handed to the charger.
			if(minionHealth <= 0) {
				hitParticle.Stop();
				//播放爆炸的声音
				explosionSound.Play();					
				//产生爆炸效果
				explosionParticle.transform.gameObject.transform.SetParent(
					transform.parent.transform.parent);
				explosionParticle.transform.gameObject.transform.position = transform.position;
				explosionParticle.Play();
				minionCharger2.GetComponent<MinionCharger2>().
					restoreExplosionParticle2(explosionParticle.transform.gameObject, 1.0f, transform);
				//产生金币数据
				generateCoins();
				gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Uses and removes the first entry of CoinsGeneral's shared Coins1 list, which must not be
	/// empty, then hands the coin to restoreCoins1 with 2.0f.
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
	/// With bulletSpeed 2, the gap is 0.75 s, so a combo of 2 schedules shots at 0 and 0.75 s. Each
	/// becomes its own chain, repeating every minionBulletFrequency seconds.
	/// </summary>
	void BulletsCombo() {
		comboTimeGap = 1.5f / bulletSpeed;
		for (int i = 0; i < minionComboN; ++ i) {
			Invoke("MinionShoot", comboTimeGap * i);
		}
	}
	
	/// <summary>
	/// When the pool is empty, the object is inactive, or it is below the mirrored top edge plus 2,
	/// nothing is rescheduled and the chain stops.
	/// </summary>
	void MinionShoot() {
		if (minionBullets.Count == 0 || !gameObject.activeSelf || transform.position.y < -screenRightTopPoint.y + 2.0f) {
		} else {
			GameObject bullet = minionBullets[0] as GameObject;
			Vector3 bulletPosition = new Vector3(transform.position.x, transform.position.y - 0.5f, 0);
			findPlayerDirection(bulletPosition);
			// The aim must be computed from the spawn point before the bullet is placed, because
			// findPlayerDirection measures from bulletPosition.
			bullet.transform.rotation = Quaternion.Euler(0f,0f,rotAngular);
			bullet.transform.position = bulletPosition;
			bullet.transform.SetParent(minionCharger2.transform.parent);
			bullet.SetActive(true);
			bullet.GetComponent<BulletGeneral>().bulletSpeed = bulletSpeed;
			minionBullets.Remove(bullet);
			minionCharger2.GetComponent<MinionCharger2>().restoreMinionCharger2(bullet, .3f);
			Invoke("MinionShoot", minionBulletFrequency);			
		}
	}
	
	/// <summary>
	/// The z rotation is atan2 of the offset to the player plus 90 degrees. A player straight below
	/// at (0, -5) gives -90 + 90 = 0, and one at (5, -5) gives 45. A destroyed player gives 0. If
	/// the minion is not above the player, the last angle is kept.
	/// </summary>
	void findPlayerDirection (Vector3 bulletPosition) {
		if (PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1) {
			rotAngular = 0f;
		} else if (transform.position.y > playerPlane.transform.position.y) {
			//角子弹平射方向矫正
			float x = (playerPlane.transform.position.x - bulletPosition.x);
			float y = (playerPlane.transform.position.y - bulletPosition.y);
			rotAngular = Mathf.Atan2(y,x) * Mathf.Rad2Deg + 90;	
		} 
	}
	
	/// <summary>
	/// Plane number 0, 1 or 2 maps to data row 1, 2 or 3. For any other number, the earlier values
	/// remain.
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
		minionBullets = minionCharger2.GetComponent<MinionCharger2>().minionCharger2;
		minionComboN = (int)mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 2, (int)MinionAttribute.Combo);
		minionHealth = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 2, (int)MinionAttribute.HP);
		minionFlySpeed = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 2, (int)MinionAttribute.FlySpeed);
		startShootTime = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 2, (int)MinionAttribute.StartAttackTime);
		minionBulletFrequency = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 2, (int)MinionAttribute.AttackTime);
		bulletSpeed = mainGameData.readDataForLevel((int)GameDataFile.MinionInGame, 2, (int)MinionAttribute.BulletSpeed);
	}	
}
