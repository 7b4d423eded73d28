/*
 * Runs one boss enemy: it flies down into view, then sweeps side to side, firing two separate
 * bullet patterns until hits from the player's shots use up its health. OnEnable loads the boss's
 * stats for the current stage from GameDataController, takes the bullet and coin pools, and
 * schedules the first volley of each pattern with Invoke; after that, each volley schedules the
 * next one itself. Hits are ignored until the boss has finished descending. Each hit that counts
 * updates the health bar. At zero health the boss shakes the camera, detaches and plays its
 * explosion, drops a coin, records the kill in PlayerPrefs and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss1 : MonoBehaviour {

    public GameObject bossCharger1, bossCharger2;

    public GameObject playerPlane;

    public GameObject Coin;
    public AudioSource explosionSound;

    /// <summary>
    /// Number of overlapping firing chains each pattern starts; see bossCombo1.
    /// </summary>
    int bossComboN1, bossComboN2;

    float comboTimeGap;

    /// <summary>
    /// Damage dealt by each player attack type, reloaded from the selected plane on every counted
    /// hit.
    /// </summary>
    float planeAttack1, planeAttack2, planeAttack3;

    float bossHealth, fullBossHealth, bossFlySpeed, bossBulletFrequency1, bossBulletFrequency2, bulletSpeed1, bulletSpeed2;
    /// <summary>
    /// Output of findPlayerDirection, read right after each call; it keeps its value between calls,
    /// so it can still hold an earlier angle.
    /// </summary>
    float rotAngular;

    ArrayList bossBullets1, bossBullets2;
    ArrayList oneCoins;

    GameObject liveBarBlack, liveBarRed;
    ParticleSystem hitParticle, explosionParticle;

    GameDataController mainGameData;

    /// <summary>
    /// World position of the top-right screen corner; its y sets the line where the descent ends
    /// and its x sets the sweep band.
    /// </summary>
    Vector2 screenRightTopPoint;
    private void OnEnable()
    {
        mainGameData = Camera.main.transform.GetComponent<GameDataController>();
        bossBullets1 = new ArrayList();
        bossBullets2 = new ArrayList();
        // initBoss must run before initLiveBar, which copies the health it loads as the full
        // value, and before the Invoke calls, which wait for the attack times it loads.
        initBoss();
        initLiveBar();
        initCoins();
        Invoke("bossCombo1", bossBulletFrequency1);
        Invoke("bossCombo2", bossBulletFrequency2);
        bossFlySpeed = 3;
        // Child 0 is the health bar (see initLiveBar), child 1 the hit effect and child 2 the
        // explosion.
        hitParticle = transform.GetChild(1).GetComponent<ParticleSystem>();
        hitParticle.Stop();
        explosionParticle = transform.GetChild(2).GetComponent<ParticleSystem>();
        explosionParticle.Stop();
    }

    private void Start()
    {
        screenRightTopPoint = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)); //this is for the right and top side of the screen
    }

    void FixedUpdate () {
        bossMove();
	}

    void bossMove()
    {
        // Descends until below two thirds of the screen-top height; e.g. with the top at y = 6 the
        // descent ends at y = 4.
        if (transform.position.y > screenRightTopPoint.y / 1.5f)
        {
            transform.Translate(0f, Time.deltaTime * -bossFlySpeed, 0f);
            return;
        }
        else
        {
            // Reverses direction whenever the boss is outside the middle half of the screen width,
            // then moves in the new direction in the same step, which carries it back toward the
            // band.
            if (transform.position.x < -screenRightTopPoint.x / 2)
                bossFlySpeed = -bossFlySpeed;
            else if (transform.position.x > screenRightTopPoint.x / 2)
                bossFlySpeed = -bossFlySpeed;
            transform.Translate(Time.deltaTime * bossFlySpeed, 0, 0f);
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Shots that arrive during the descent do no damage and stay active.
        if (transform.position.y > screenRightTopPoint.y / 1.5f)
        {
            return;
        }
        if (col.gameObject.tag == "Attack1" || col.gameObject.tag == "Attack2" || col.gameObject.tag == "Attack3" || col.gameObject.tag == "SkillAttack2" || col.gameObject.tag == "SkillAttack3")
        {
            liveBarBlack.SetActive(true);
            // Damage values are read on each hit, so they follow the plane currently selected in
            // PlayerPrefs.
            choosePlaneAttack();
            if (col.gameObject.tag == "Attack1")
            {
                bossHealth -= planeAttack1;
                col.gameObject.SetActive(false);
            }
            else if (col.gameObject.tag == "Attack2")
            {
                bossHealth -= planeAttack2;
                col.gameObject.SetActive(false);
            }
            else if (col.gameObject.tag == "Attack3")
            {
                bossHealth -= planeAttack3;
                col.gameObject.SetActive(false);
            }
            else if (col.gameObject.tag == "SkillAttack2")
            {
                // Both skill attacks deal the third attack's damage and are not deactivated.
                bossHealth -= planeAttack3;
            }
            else if (col.gameObject.tag == "SkillAttack3")
            {
                bossHealth -= planeAttack3;
            }
            // The red bar's width is remaining health over full health; e.g. 250 of 1000 gives a
            // scale of 0.25.
            liveBarRed.transform.localScale = new Vector3(bossHealth / fullBossHealth, 1, 1);
            hitParticle.Play();
            if (bossHealth <= 0)
            {
                Camera.main.transform.GetComponent<ShakeCamera>().PlayShake();
                hitParticle.Stop();
                explosionSound.Play();
                // Reparents the explosion to the boss's parent so it keeps playing after this
                // object is deactivated below.
                explosionParticle.gameObject.transform.SetParent(transform.parent);
                explosionParticle.gameObject.transform.position = transform.position;
                explosionParticle.Play();
                generateCoins();
                bossCharger1.GetComponent<BossCharger1>().restoreBossExplosionParticle(explosionParticle.gameObject, 0.5f, transform);
                PlayerPrefs.SetInt("BOSS_BE_KILLED", 1);
                gameObject.SetActive(false);
            }
        }

    }

    void generateCoins()
    {
        // Expects at least one coin in the pool; the first one is placed one unit above the boss
        // and removed from the list.
        GameObject coin = oneCoins[0] as GameObject;
        coin.transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        coin.transform.SetParent(Coin.transform);
        coin.SetActive(true);
        oneCoins.RemoveAt(0);
        Coin.transform.GetComponent<CoinsGeneral>().restoreCoins3(coin, 2);
    }

    void bossCombo1()
    {

        // The gap between chain starts is 1.5 divided by bullet speed; e.g. speed 3 and combo 3
        // start chains at 0, 0.5 and 1 second, and each chain then repeats every
        // bossBulletFrequency1 seconds, so the volleys come staggered.
        comboTimeGap = 1.5f / bulletSpeed1;

        for (int i = 0; i < bossComboN1; i++)
        {
            Invoke("bossShootAttack", comboTimeGap * i);
        }

    }

    void bossCombo2()
    {

        // Same staggering for the aimed pattern, using the second bullet speed and combo count.
        comboTimeGap = 1.5f / bulletSpeed2;

        for (int i = 0; i < bossComboN2; i++)
        {
            Invoke("bossSecondAttack", comboTimeGap * i);
        }

    }


    void bossShootAttack()
    {
        // An empty pool or an inactive boss returns without rescheduling, which ends this chain;
        // chains still pending when the boss dies stop here.
        if (bossBullets1.Count == 0 || gameObject.activeSelf == false)
        {
            return;
        }

        int bossOneCount = 6;
        float bossFireAngular = 26;

        // Takes up to 6 bullets; a pool that runs out mid-volley ends the volley, not the chain.
        for (int i = 0; i < bossOneCount && bossBullets1.Count > 0; i++)
        {
            GameObject bossBullet = bossBullets1[0] as GameObject;
            // Spreads six bullets 26 degrees apart around zero: -78 + 13 + 26i gives -65, -39,
            // -13, 13, 39 and 65 degrees.
            bossBullet.transform.rotation = Quaternion.Euler(0, 0, -bossOneCount * bossFireAngular / 2 + (i + 0.5f) * bossFireAngular);
            bossBullet.transform.position = new Vector3(transform.position.x, transform.position.y - 1, 0f);
            bossBullet.transform.SetParent(bossCharger1.transform.parent);
            bossBullet.SetActive(true);
            bossBullet.GetComponent<BulletGeneral>().bulletSpeed = bulletSpeed1;
            bossBullets1.Remove(bossBullet);
            bossCharger1.GetComponent<BossCharger1>().restoreBossCharger1(bossBullet, 0.3f);
        }

        Invoke("bossShootAttack", bossBulletFrequency1);

    }

    void bossSecondAttack()
    {
        if (bossBullets2.Count == 0 || gameObject.activeSelf == false)
        {
            return;
        }

        // Fires two bullets on each side, 1.5 and 2.5 units out from the centre, as many of the
        // 4 as the pool holds.
        int bossTwoSideCount = 2;

        for (int i = 0; i < bossTwoSideCount && bossBullets2.Count > 0; i++)
        {
            GameObject bossBullet = bossBullets2[0] as GameObject;
            Vector3 bossBulletPosition = new Vector3(transform.position.x + 1.5f + i * 1f, transform.position.y - 1.5f, 0f);
            // Each bullet gets its own angle, measured from its own spawn point toward the player.
            findPlayerDirection(bossBulletPosition);
            bossBullet.transform.rotation = Quaternion.Euler(0, 0, rotAngular);
            bossBullet.transform.position = bossBulletPosition;
            bossBullet.transform.SetParent(bossCharger2.transform.parent);
            bossBullet.SetActive(true);
            bossBullet.GetComponent<BulletGeneral>().bulletSpeed = bulletSpeed2;
            // Removing the used bullet lets the next loop pass take the following pooled one.
            bossBullets2.Remove(bossBullet);
            bossCharger2.GetComponent<BossCharger2>().restoreBossCharger2(bossBullet, 0.3f);
        }
        for (int i = 0; i < bossTwoSideCount && bossBullets2.Count > 0; i++)
        {
            GameObject bossBullet = bossBullets2[0] as GameObject;
            Vector3 bossBulletPosition = new Vector3(transform.position.x - 1.5f - i * 1f, transform.position.y - 1.5f, 0f);
            findPlayerDirection(bossBulletPosition);
            bossBullet.transform.rotation = Quaternion.Euler(0, 0, rotAngular);
            bossBullet.transform.position = bossBulletPosition;
            bossBullet.transform.SetParent(bossCharger2.transform.parent);
            bossBullet.SetActive(true);
            bossBullet.GetComponent<BulletGeneral>().bulletSpeed = bulletSpeed2;
            bossBullets2.Remove(bossBullet);
            bossCharger2.GetComponent<BossCharger2>().restoreBossCharger2(bossBullet, 0.3f);
        }


        Invoke("bossSecondAttack", bossBulletFrequency2);

    }


    /// <summary>
    /// Writes the angle into rotAngular instead of returning it; when the boss is not above the
    /// player, the previous angle stays in place.
    /// </summary>
    void findPlayerDirection(Vector3 bulletPosition)
    {
        // After the player is destroyed, bullets get zero rotation.
        if(PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1)
        {
            rotAngular = 0;
            return;
        }
        else if (transform.position.y > playerPlane.transform.position.y)
        {
            float xOffset = playerPlane.transform.position.x - bulletPosition.x;
            float yOffset = playerPlane.transform.position.y - bulletPosition.y;
            // The 90-degree shift means a player directly below the spawn point gives atan2(-d, 0)
            // = -90, plus 90 = 0, the same angle used after the player is destroyed.
            rotAngular = Mathf.Atan2(yOffset, xOffset) * Mathf.Rad2Deg + 90;
        }
    }

    void choosePlaneAttack()
    {
        // Plane numbers 0 to 2 map to table kinds 1 to 3, reading attributes 1, 6 and 12 as the
        // three attack damages; any other number keeps the previous damages, which start at 0.
        switch(PlayerPrefs.GetInt("CURRENT_PLANE_NO"))
        {
            case 0:
                planeAttack1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 1);
                planeAttack2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 6);
                planeAttack3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 12);
                break;
            case 1:
                planeAttack1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 1);
                planeAttack2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 6);
                planeAttack3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 2, 12);
                break;
            case 2:
                planeAttack1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 3, 1);
                planeAttack2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 3, 6);
                planeAttack3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 3, 12);
                break;
            default:
                break;
        }
    }

    void initCoins()
    {
        oneCoins = Coin.transform.GetComponent<CoinsGeneral>().Coins3;
    }

    void initLiveBar()
    {
        liveBarBlack = transform.GetChild(0).gameObject;
        liveBarRed = liveBarBlack.transform.GetChild(0).gameObject;
        // Hidden until the first counted hit.
        liveBarBlack.SetActive(false);
        fullBossHealth = bossHealth;
    }

    void initBoss()
    {
        bossBullets1 = bossCharger1.GetComponent<BossCharger1>().bossCharger1; // this is the total bullets of boss1
        bossBullets2 = bossCharger2.GetComponent<BossCharger2>().bossCharger2; // this is the total bullets of boss1
        // Every stat comes from the boss table column for the current stage, so the values depend
        // on the miles shown when the boss is enabled.
        bossComboN1 = (int)mainGameData.readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.Combo);
        bossComboN2 = (int)mainGameData.readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.SecondCombo);
        bossBulletFrequency1 = mainGameData.readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.AttackTime);
        bossBulletFrequency2 = mainGameData.readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.SecondAttackTime);
        bulletSpeed1 = mainGameData.readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.BulletSpeed);
        bulletSpeed2 = mainGameData.readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.SecondBulletSpeed);
        bossHealth = mainGameData.readDataForLevel((int)GameDataFile.BossInGame, (int)BossInGame.Boss1, (int)BossAttribute.HP);
    }
}
