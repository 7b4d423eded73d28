/*
 * Drives a second player plane from the first touch. While the finger is down it fires repeated
 * fan-shaped volleys from the PlaneCharger3 bullet list, and while the finger is up it shows a
 * dart child object instead. The fan re-queues itself with Invoke every planeBulletFrequency1
 * seconds until the touch ends, the list is empty, or IS_PLAYER_DESTROY is 1. On enable it reads
 * the level and speeds and copies the skill count, radius and speed into the dart's DartsBullets
 * component, so the level must be chosen before those copies are made.
 */
using UnityEngine;
using System.Collections;

public class Plane2 : MonoBehaviour {

    /// <summary>
    /// This charger's bullet list is the pool for the fan, and the charger's parent becomes the
    /// parent of fired bullets.
    /// </summary>
    public GameObject planeCharger3;
    int BulletsForAttack1;      //飞机每波攻击子弹个数
    int BulletsForAttack3;
    /// <summary>
    /// The gap is in degrees between neighbouring bullets of one fan.
    /// </summary>
    float bulletsAngleGap1;     //子弹间隔角度
    float bulletsRadius3;       //子弹Radius3变化半径
    float planeBulletSpeed1;    //子弹速度
    /// <summary>
    /// No bullet here uses planeBulletSpeed3; it is passed to DartsBullets as planetRotationSpeed.
    /// </summary>
    float planeBulletSpeed3;    
    float planeBulletFrequency1;    //子弹射击频率

    ArrayList planeBullets1;    //里面存储所有等待发射的子弹

    GameObject dartBullet;      //飞镖子弹
    GameDataController mainGameData;

	void OnEnable () {
        mainGameData = Camera.main.transform.GetComponent<GameDataController>();
        // The dart is the second child, so the object needs at least two children or GetChild
        // throws.
        dartBullet = transform.GetChild(1).gameObject;
        // initBullets replaces this list with the charger's list straight away.
        planeBullets1 = new ArrayList();
        initBullets();
    }
	
	void Update () {
        getInputMoveItem();
    }

    //拖拽界面
    void getInputMoveItem() {
        if (Input.touchCount > 0) {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began) {  //手指点下刚开始移动的时候
                // Touch down fires one volley at once, starts the repeating fan and hides the
                // dart.
                shootAttack();
                cancelSkillAttack();
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {    //手指离开屏幕的时候
                CancelInvoke("shootAttack");
                // Release shows the dart, and it stays visible until the next touch begins.
                skillAttack();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Enemy") {
            transform.parent.transform.GetComponent<Player>().planeOver();
            gameObject.SetActive(false);
        }
    }

    //射击
    void shootAttack() {
        // Returning here skips the Invoke at the end, so an empty pool or the destroyed flag stops
        // the fan until the next touch.
        if (planeBullets1.Count == 0 || PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1) {
            return;
        }
        for (int i = 0; i < BulletsForAttack1 && planeBullets1.Count > 0; i++) {
            GameObject bullet = planeBullets1[0] as GameObject;
            // Every bullet in a volley starts at the same point, 1 above the plane, and only its
            // direction differs.
            bullet.transform.position = new Vector3(transform.position.x, transform.position.y+1, 0);
            bullet.transform.SetParent(planeCharger3.transform.parent);
            bullet.SetActive(true);
            bullet.GetComponent<BulletGeneral>().bulletSpeed = planeBulletSpeed1;
            //角度
            float rotation = (90 - i * bulletsAngleGap1 + ((BulletsForAttack1-1) * bulletsAngleGap1) / 2) / 180 * Mathf.PI;
            bullet.GetComponent<BulletGeneral>().bulletDirection = new Vector3(Mathf.Cos(rotation), Mathf.Sin(rotation), 0.0f);
            // Each later bullet in a volley is drawn above the earlier ones, with orders 41, 42
            // and so on.
            bullet.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 41 + i;
            planeBullets1.Remove(bullet);
            // The bullet is handed back to the shared PlaneCharger3 pool, the same pool Plane1's
            // skill stream draws from, by the charger's own coroutine.
            planeCharger3.transform.GetComponent<PlaneCharger3>().restorePlaneCharger(bullet, 0.5f);
        }
        Invoke("shootAttack", planeBulletFrequency1);
    }

    //召唤技能射击
    void skillAttack() {
        // The level is read again on every release, but only the fan settings take effect from it,
        // because the dart's count and radius are copied only in initBullets.
        choosePlaneLevel();
        dartBullet.SetActive(true);
    }

    void cancelSkillAttack() {
        dartBullet.SetActive(false);
    }

    //根据飞机的等级进行射击设置，子弹极数、距离
    void choosePlaneLevel() {
        // Level 0, or a level above 13, keeps the earlier values; bulletsRadius3 is 3.5 at every
        // level set here.
        int lv = PlayerPrefs.GetInt("PLANE_2_LEVEL");
        if (lv == 0) {
            return;
        }
        else if (lv == 1) {
            BulletsForAttack1 = 2;
            BulletsForAttack3 = 2;
            bulletsAngleGap1 = 10;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 2) {
            BulletsForAttack1 = 3;
            BulletsForAttack3 = 2;
            bulletsAngleGap1 = 9;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 3) {
            BulletsForAttack1 = 3;
            BulletsForAttack3 = 2;
            bulletsAngleGap1 = 8;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 4) {
            BulletsForAttack1 = 3;
            BulletsForAttack3 = 3;
            bulletsAngleGap1 = 9;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 5) {
            BulletsForAttack1 = 3;
            BulletsForAttack3 = 3;
            bulletsAngleGap1 = 9;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 6) {
            BulletsForAttack1 = 4;
            BulletsForAttack3 = 3;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 7) {
            BulletsForAttack1 = 4;
            BulletsForAttack3 = 3;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 8) {
            BulletsForAttack1 = 4;
            BulletsForAttack3 = 4;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 9) {
            BulletsForAttack1 = 4;
            BulletsForAttack3 = 4;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 10) {
            BulletsForAttack1 = 5;
            BulletsForAttack3 = 4;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 11) {
            BulletsForAttack1 = 5;
            BulletsForAttack3 = 4;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 12) {
            BulletsForAttack1 = 6;
            BulletsForAttack3 = 4;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
        else if (lv == 13) {
            BulletsForAttack1 = 6;
            BulletsForAttack3 = 4;
            bulletsAngleGap1 = 7;
            bulletsRadius3 = 3.5f;
        }
    }

    //根据子弹等级去设置攻击子弹属性
    void chooseBulletAttribute() {
        // These use the same column numbers as Plane1, with 2 as the second argument, and no
        // interval is read for the dart.
        planeBulletSpeed1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 5);
        planeBulletSpeed3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 16);
        planeBulletFrequency1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 3);
    }

    void initBullets() {
        planeBullets1 = planeCharger3.transform.GetComponent<PlaneCharger3>().planeCharger3;
        // The level has to be read here because the DartsBullets copies below use
        // BulletsForAttack3 and bulletsRadius3.
        choosePlaneLevel();
        chooseBulletAttribute();
        dartBullet.GetComponent<DartsBullets>().bulletsNum = BulletsForAttack3;
        dartBullet.GetComponent<DartsBullets>().bulletsRadius3 = bulletsRadius3;
        dartBullet.GetComponent<DartsBullets>().planetRotationSpeed = planeBulletSpeed3;
    }
}
