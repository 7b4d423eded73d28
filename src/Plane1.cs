/*
 * Fires three pooled bullet streams from a player plane, driven by the first touch. A straight
 * volley fires on touch down, an aimed volley follows half a second later, and a third volley
 * starts 0.2 seconds after the finger lifts and stops at the next touch. Bullets come from lists
 * owned by three charger objects: each volley takes bullets out of a list, lays them in a row
 * centred on the plane and hands each one to its charger to be put back. Each attack method
 * re-queues itself with Invoke at its own interval, so it runs until it is cancelled, its pool is
 * empty, or the IS_PLAYER_DESTROY preference is 1. OnEnable must link the pools and read the
 * speeds and level before any attack runs.
 */
using UnityEngine;
using System.Collections;

public class Plane1 : MonoBehaviour {
    
    /// <summary>
    /// Parent object of the enemies that can be targeted; findEnemyDirection aims at its last
    /// child.
    /// </summary>
    public GameObject usingEnemy;
    /// <summary>
    /// Each charger holds one stream's bullet pool list, and the charger's parent becomes the
    /// parent of that stream's fired bullets.
    /// </summary>
    public GameObject planeCharger1;
    public GameObject planeCharger2;
    public GameObject planeCharger3;

    /// <summary>
    /// choosePlaneLevel sets nothing when PLANE_1_LEVEL is 0 or above 13, so counts and spacings
    /// keep their current values; on a first enable these are zero, and each volley then places no
    /// bullets but still re-queues.
    /// </summary>
    int BulletsForAttack1;      //飞机每波攻击子弹个数
    int BulletsForAttack2;
    int BulletsForAttack3;
    float bulletsDistance1;     //子弹间距
    float bulletsDistance2;
    float bulletsDistance3;
    /// <summary>
    /// Speeds and intervals are read from the PlaneInGame table on every enable; an interval is the
    /// delay in seconds passed to Invoke before that stream's next volley.
    /// </summary>
    float planeBulletSpeed1;    //子弹速度
    float planeBulletSpeed2;
    float planeBulletSpeed3;
    float planeBulletFrequency1;    //子弹射击间隔
    float planeBulletFrequency2;
    float planeBulletFrequency3;

    /// <summary>
    /// After initBullets these fields refer to the chargers' own lists rather than copies, so
    /// removing a bullet here removes it from the charger's pool.
    /// </summary>
    ArrayList planeBullets1;    //子弹

    ArrayList planeBullets2;    //子弹

    ArrayList planeBullets3;    //子弹

    float rotAngular;  //追踪角度
    GameDataController mainGameData;

	/// <summary>
	/// Runs on every activation, so a re-enabled plane reads its pools, speeds and level again.
	/// </summary>
	void OnEnable () {
        mainGameData = Camera.main.transform.GetComponent<GameDataController>();
        // initBullets replaces these lists with the chargers' lists straight away.
        planeBullets1 = new ArrayList();
        planeBullets2 = new ArrayList();
        planeBullets3 = new ArrayList();
        // initBullets reads speeds through mainGameData, so mainGameData must be set first, as it
        // is above.
        initBullets();
        choosePlaneLevel();
    }
	
	void Update () {
        getInputMoveItem();
    }
    
    //拖拽界面
    void getInputMoveItem() {
        // Only the first touch counts, and a touch that is moving or held still does nothing here.
        if (Input.touchCount > 0) {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began) {  //手指点下刚开始移动的时候
                // Cancelling the pending skill call also ends the repeating skill stream, because
                // each skillAttack call queues the next one.
                shootAttack();
                // The aimed stream starts 0.5 seconds after touch down, and a release within that
                // time cancels it before its first volley.
                Invoke("assistantAttack", 0.5f);
                CancelInvoke("skillAttack");
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {    //手指离开屏幕的时候
                CancelInvoke("shootAttack");
                CancelInvoke("assistantAttack");
                // The skill stream then repeats every planeBulletFrequency3 seconds until the next
                // touch begins.
                Invoke("skillAttack", 0.2f);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        // Touching anything tagged Enemy reports the loss to the Player component on the parent
        // and then switches this plane off.
        if (col.gameObject.tag == "Enemy") {
            transform.parent.transform.GetComponent<Player>().planeOver();
            gameObject.SetActive(false);
        }
    }
    //射击
    void shootAttack() {
        // Returning here skips the Invoke at the end, so an empty pool or the destroyed flag stops
        // the stream until the next touch starts it again.
        if (planeBullets1.Count == 0 || PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1) {
            return;
        }
        for (int i=0; i<BulletsForAttack1 && planeBullets1.Count > 0; i++) {
            // Index 0 is always taken and then removed below, so each pass takes the next free
            // bullet, until the pool runs out.
            GameObject bullet = planeBullets1[0] as GameObject;
            // The first bullet sits ((n-1)*d)/2 left of the plane and each next one sits d further
            // right: with n=2 and d=1.4 the offsets are -0.7 and +0.7, and with n=4 and d=0.8 they
            // are -1.2, -0.4, 0.4 and 1.2.
            bullet.transform.position = new Vector3(transform.position.x - ((BulletsForAttack1-1) * bulletsDistance1) / 2 + i * bulletsDistance1, 
                transform.position.y+1, 0);
            bullet.transform.SetParent(planeCharger1.transform.parent);
            bullet.SetActive(true);
            bullet.GetComponent<BulletGeneral>().bulletSpeed = planeBulletSpeed1;
            planeBullets1.Remove(bullet);
            // The charger runs the coroutine that puts the bullet back into the pool, so it goes
            // on after this plane is switched off.
            planeCharger1.transform.GetComponent<PlaneCharger1>().restorePlaneCharger(bullet, 0.5f);
        }
        Invoke("shootAttack", planeBulletFrequency1);
    }

    //辅助射击
    void assistantAttack() {
        if (planeBullets2.Count == 0 || PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1) {
            return;
        }
        // The angle is worked out once per volley, so every bullet in the volley gets the same
        // rotation.
        findEnemyDirection();
        for (int i = 0; i < BulletsForAttack2 && planeBullets2.Count > 0; i++) {
            GameObject bullet = planeBullets2[0] as GameObject;
            // Uses the same centred row as shootAttack, placed 1.6 above the plane instead of 1.
            bullet.transform.position = new Vector3(transform.position.x - ((BulletsForAttack2 - 1) * bulletsDistance2) / 2 + i * bulletsDistance2,
                transform.position.y+1.6f, 0);
            bullet.transform.rotation = Quaternion.Euler(0, 0, rotAngular);
            bullet.transform.SetParent(planeCharger2.transform.parent);
            bullet.SetActive(true);
            bullet.GetComponent<BulletGeneral>().bulletSpeed = planeBulletSpeed2;
            planeBullets2.Remove(bullet);
            planeCharger2.transform.GetComponent<PlaneCharger2>().restorePlaneCharger(bullet, 0.5f);
        }
        Invoke("assistantAttack", planeBulletFrequency2);
    }

    //召唤技能射击
    void skillAttack() {
        if (planeBullets3.Count == 0 || PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1) {
            return;
        }
        for (int i = 0; i < BulletsForAttack3 && planeBullets3.Count > 0; i++) {
            GameObject bullet = planeBullets3[0] as GameObject;
            bullet.transform.position = new Vector3(transform.position.x - ((BulletsForAttack3 - 1) * bulletsDistance3) / 2 + i * bulletsDistance3,
                transform.position.y + 1, 0);
            bullet.transform.SetParent(planeCharger3.transform.parent);
            bullet.SetActive(true);
            bullet.GetComponent<BulletGeneral>().bulletSpeed = planeBulletSpeed3;
            planeBullets3.Remove(bullet);
            planeCharger3.transform.GetComponent<PlaneCharger3>().restorePlaneCharger(bullet, 0.5f);
        }
        Invoke("skillAttack", planeBulletFrequency3);
    }

    //朝最后一架敌机的方向瞄准
    void findEnemyDirection() {
        // Only the last child is used as the target, and with no children the angle falls back to
        // 180.
        int enemyCount = usingEnemy.transform.childCount;
        if (enemyCount == 0) {
            rotAngular = 180;
            return;
        }
        GameObject[] enemyArr = new GameObject[enemyCount];
        for (int i = 0; i < enemyCount; i++) {
            enemyArr[i] = usingEnemy.transform.GetChild(i).gameObject;
        }

        float rotX = enemyArr[enemyCount-1].transform.position.x - transform.position.x;
        float rotY = enemyArr[enemyCount-1].transform.position.y - transform.position.y;
        // Atan2 gives the angle from the +x axis and 90 is added for the Z rotation: an enemy
        // straight above gives 90+90=180, the same value as the empty case; one to the right gives
        // 90; one straight below gives 0.
        rotAngular = Mathf.Atan2(rotY, rotX) * Mathf.Rad2Deg + 90;
    }

    //根据飞机的等级进行射击设置，子弹极数、距离
    void choosePlaneLevel() {
        // Stream 1 is 2 bullets 1.4 apart at every level set here, while streams 2 and 3 gain
        // bullets and get tighter spacing as the level rises; level 12, for example, gives 4 aimed
        // bullets 0.8 apart, a row 2.4 wide.
        int lv = PlayerPrefs.GetInt("PLANE_1_LEVEL");
        if (lv == 0) {
            return;
        }
        else if (lv == 1) {
            BulletsForAttack1 = 2;
            // Level 1 has no aimed bullets, so assistantAttack keeps re-queuing but places
            // nothing.
            BulletsForAttack2 = 0;
            BulletsForAttack3 = 2;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 1.4f;
        } else if (lv == 2) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 2;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 1.4f;
        } else if (lv == 3) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 2;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 1.4f;
        } else if (lv == 4) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 3;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 1.0f;
        } else if (lv == 5) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 3;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 1.0f;
        } else if (lv == 6) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 3;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 1.0f;
        } else if (lv == 7) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 3;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 1.0f;
        } else if (lv == 8) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 4;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 0.8f;
        } else if (lv == 9) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 4;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.4f;
            bulletsDistance3 = 0.8f;
        } else if (lv == 10) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 3;
            BulletsForAttack3 = 4;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.0f;
            bulletsDistance3 = 0.8f;
        }else if (lv == 11) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 3;
            BulletsForAttack3 = 4;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 1.0f;
            bulletsDistance3 = 0.8f;
        }else if (lv == 12) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 4;
            BulletsForAttack3 = 4;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 0.8f;
            bulletsDistance3 = 0.8f;
        }else if (lv == 13) {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 4;
            BulletsForAttack3 = 4;
            bulletsDistance1 = 1.4f;
            bulletsDistance2 = 0.8f;
            bulletsDistance3 = 0.8f;
        }
    }

    //根据子弹等级去设置攻击子弹属性
    void chooseBulletAttribute() {
        // Each value is read from the PlaneInGame table with 1 as the second argument, where
        // Plane2 passes 2, and each stream's speed and interval use their own column numbers.
        planeBulletSpeed1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 5);
        planeBulletSpeed2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 10);
        planeBulletSpeed3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 16);
        planeBulletFrequency1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 3);
        planeBulletFrequency2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 8);
        planeBulletFrequency3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 14);
    }

    void initBullets() {
        // The attack methods depend on these lists and on the speeds and intervals set by
        // chooseBulletAttribute, so this must run before any attack.
        planeBullets1 = planeCharger1.transform.GetComponent<PlaneCharger1>().planeCharger1;
        planeBullets2 = planeCharger2.transform.GetComponent<PlaneCharger2>().planeCharger2;
        planeBullets3 = planeCharger3.transform.GetComponent<PlaneCharger3>().planeCharger3;
        chooseBulletAttribute();
    }
}
