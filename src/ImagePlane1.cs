/*
 * Runs one plane's preview firing loop, drawing bullets from pools it shares with the parent
 * PlaneScrollPanel. showAttackEffect1 starts a self-rescheduling Invoke chain. p1ShootAttack fires
 * normal volleys and skillAttack fires skill volleys with a particle effect; each hands control to
 * the other when isSkilling1 does not match its own mode. Update toggles isSkilling1 every
 * timeControl seconds, and that toggle is what moves the chain between the two modes. Fired
 * bullets are removed from the pool lists and passed back to the panel, which adds them back once
 * they deactivate. Volley sizes come from the PLANE_1_LEVEL preference; speeds and intervals come
 * from GameDataForMenu.
 */
using UnityEngine;
using System.Collections;

public class ImagePlane1 : MonoBehaviour {

    private ArrayList planeBullets1;
    private ArrayList planeBullets2;
    private ArrayList planeBullets3;

    private GameObject p1b1;
    private GameObject p1b2;
    private GameObject p1b3;

    /// <summary>
    /// Scales every bullet speed read from the game data. A value of 10 fires bullets at 7 units
    /// per second.
    /// </summary>
    private float speedRatio = 0.7f;

    /// <summary>
    /// Number of bullets per volley for each pool, set by choosePlaneLevel. They stay 0 until a
    /// level from 1 to 13 is read.
    /// </summary>
    private int BulletsForAttack1;
    private int BulletsForAttack2;
    private int BulletsForAttack3;

    private float bulletsDistance1;
    private float bulletsDistance2;
    private float bulletsDistance3;

    private float p1B1Speed1;
    private float p1B2Speed2;
    private float p1B3Speed3;

    private float p1B1Frequency1;
    private float p1B3Frequency3;

    private ParticleSystem skillEffect;

    private bool isSkilling1;

    /// <summary>
    /// Time of the last mode flip. Both Update and showAttackEffect1 reset it.
    /// </summary>
    private float lastTime1;

    private GameDataForMenu mainGameData;

    private float timeControl;

    void Awake()
    {
        mainGameData = Camera.main.transform.GetComponent<GameDataForMenu>();

        skillEffect = transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();

        planeBullets1 = new ArrayList();
        planeBullets2 = new ArrayList();
        planeBullets3 = new ArrayList();

        // Level and attributes are read here once, then again before each normal volley, so a
        // preference change takes effect on the next normal shot.
        choosePlaneLevel();
        chooseBulletAttribute();
        initBullets();

        timeControl = 2.0f;

        isSkilling1 = false;
        // Starts in normal mode with the effect stopped. The firing chain begins from
        // showAttackEffect1.
        skillEffect.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // Flips between skill mode and normal mode each time timeControl seconds pass.
        if (Time.time > lastTime1 + timeControl)
        {
            // With timeControl 2, a chain started at time 10 stays in normal mode until just after
            // 12, switches to skill mode until just after 14, and so on.
            if (isSkilling1)
            {
                isSkilling1 = false;
                lastTime1 = Time.time;
            }
            else if (!isSkilling1)
            {
                isSkilling1 = true;
                lastTime1 = Time.time;
            }
        }
    }

    void OnDestroy()
    {
        isSkilling1 = false;
    }
  
    public void stopAttackEffect1()
    {
        // Cancels both halves of the chain, because the pending Invoke belongs to whichever mode
        // is active.
        CancelInvoke("p1ShootAttack");
        CancelInvoke("skillAttack");
        skillEffect.Stop();
    }

    public void showAttackEffect1()
    {
        // Resets to normal mode with a fresh timer, so a newly shown plane always opens with
        // normal volleys. The first shot comes 0.4 seconds later.
        isSkilling1 = false;
        lastTime1 = Time.time;
        Invoke("p1ShootAttack", 0.4f);
    }

    private void p1ShootAttack()
    {
        // Re-reads the pool references from the parent panel when either list holds less than a
        // full volley.
        if (planeBullets1.Count < BulletsForAttack1 || planeBullets2.Count < BulletsForAttack2)
        {
            initBullets();
        }

        // In skill mode the normal volley is skipped and skillAttack takes over after 0.2 seconds.
        // This chain then stays idle until skillAttack hands control back.
        if (isSkilling1)
        {
            Invoke("skillAttack", 0.2f);
            return;
        }

        choosePlaneLevel();
        chooseBulletAttribute();

        skillEffect.Stop();

        for (int j = 0; j < BulletsForAttack1; j++)
        {
            // Always takes the head of the pool and removes it below, so each pass uses the next
            // free bullet. An empty pool makes this index throw.
            GameObject planeBullet1 = planeBullets1[0] as GameObject;

            // Centres the row on the plane. With 2 bullets 0.9 apart, the x offsets are -0.45 and
            // +0.45, and both bullets sit 0.6 above the plane.
            planeBullet1.transform.position = new Vector3(transform.position.x - (BulletsForAttack1 - 1) * bulletsDistance1 / 2 + j * bulletsDistance1, transform.position.y + 0.6f, 0);
            planeBullet1.SetActive(true);
            planeBullet1.GetComponent<B1>().bSpeed = p1B1Speed1 * speedRatio;
            planeBullet1.GetComponent<B1>().bDirection = Vector3.up;
            planeBullets1.Remove(planeBullet1);

            // The panel first checks after 0.2 seconds and returns the bullet to its list once it
            // is inactive. B1 deactivates a bullet after its local y passes 1.0.
            transform.parent.GetComponent<PlaneScrollPanel>().restoreP1B1(planeBullet1, 0.2f);
        }

        for (int j = 0; j < BulletsForAttack2; j++)
        {
            GameObject planeBullet2 = planeBullets2[0] as GameObject;

            planeBullet2.transform.position = new Vector3(transform.position.x - (BulletsForAttack2 - 1) * bulletsDistance2 / 2 + j * bulletsDistance2, transform.position.y + 0.6f, 0);
            // Bullets from this pool are tilted 30 degrees. B1 uses Transform.Translate, which
            // works in local space by default, so Vector3.up carries them along the tilt.
            planeBullet2.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
            planeBullet2.SetActive(true);
            planeBullet2.GetComponent<B1>().bSpeed = p1B2Speed2 * speedRatio;
            planeBullet2.GetComponent<B1>().bDirection = Vector3.up;
            planeBullets2.Remove(planeBullet2);

            transform.parent.GetComponent<PlaneScrollPanel>().restoreP1B2(planeBullet2, 0.2f);
        }

        // Reschedules itself using the interval from the game data. This keeps the chain alive
        // until it is cancelled or handed to skillAttack.
        Invoke("p1ShootAttack", p1B1Frequency1);
    }

    private void skillAttack()
    {
        // Skill volleys draw from the third pool, so only that pool's size is checked here.
        if (planeBullets3.Count < BulletsForAttack3)
        {
            initBullets();
        }

        // If the mode has flipped back to normal, hands the chain to p1ShootAttack after 0.2
        // seconds and fires nothing.
        if (!isSkilling1)
        {
            Invoke("p1ShootAttack", 0.2f);
            return;
        }

        // The effect plays only during skill volleys. p1ShootAttack and stopAttackEffect1 stop it.
        skillEffect.Play();

        for (int j = 0; j < BulletsForAttack3; j++)
        {
            GameObject planeBullet3 = planeBullets3[0] as GameObject;

            planeBullet3.transform.position = new Vector3(transform.position.x - (BulletsForAttack3 - 1) * bulletsDistance3 / 2 + j * bulletsDistance3, transform.position.y + 0.6f, 0);
            planeBullet3.SetActive(true);
            planeBullet3.GetComponent<B1>().bSpeed = p1B3Speed3 * speedRatio;
            planeBullet3.GetComponent<B1>().bDirection = Vector3.up;
            planeBullets3.Remove(planeBullet3);

            transform.parent.GetComponent<PlaneScrollPanel>().restoreP1B3(planeBullet3, 0.2f);
        }

        Invoke("skillAttack", p1B3Frequency3);
    }

    private void choosePlaneLevel()
    {
        // Levels 1 to 13 set the volley sizes, with tighter spacing as the count grows; for
        // example, level 8 fires 4 skill bullets 0.5 apart. Level 0, or any value outside 1 to 13,
        // keeps the previous counts.
        int planeLevel = PlayerPrefs.GetInt("PLANE_1_LEVEL");

        if (planeLevel == 0)
        {
            return;
        }
        else if (planeLevel == 1)
        {
            // A second-pool count of 0 means the second loop in p1ShootAttack fires nothing at
            // level 1.
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 0;
            BulletsForAttack3 = 2;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.9f;
        }
        else if (planeLevel == 2)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 2;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.9f;
        }
        else if (planeLevel == 3)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 2;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.9f;
        }
        else if (planeLevel == 4)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 3;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.6f;
        }
        else if (planeLevel == 5)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 1;
            BulletsForAttack3 = 3;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.6f;
        }
        else if (planeLevel == 6)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 3;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.6f;
        }
        else if (planeLevel == 7)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 3;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.6f;
        }
        else if (planeLevel == 8)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 4;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.5f;
        }
        else if (planeLevel == 9)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 2;
            BulletsForAttack3 = 4;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.9f;
            bulletsDistance3 = 0.5f;
        }
        else if (planeLevel == 10)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 3;
            BulletsForAttack3 = 4;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.6f;
            bulletsDistance3 = 0.5f;
        }
        else if (planeLevel == 11)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 3;
            BulletsForAttack3 = 4;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.6f;
            bulletsDistance3 = 0.5f;
        }
        else if (planeLevel == 12)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 4;
            BulletsForAttack3 = 4;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.5f;
            bulletsDistance3 = 0.5f;
        }
        else if (planeLevel == 13)
        {
            BulletsForAttack1 = 2;
            BulletsForAttack2 = 4;
            BulletsForAttack3 = 4;

            bulletsDistance1 = 0.9f;
            bulletsDistance2 = 0.5f;
            bulletsDistance3 = 0.5f;
        }
    }

    public void chooseBulletAttribute()
    {
        // Only the first and third bullet types get their own interval. The second type fires in
        // the same volley as the first, on the p1B1Frequency1 cadence, while skill volleys repeat
        // every p1B3Frequency3 seconds.
        p1B1Speed1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 5);
        p1B2Speed2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 10);
        p1B3Speed3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 16);

        p1B1Frequency1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 3);
        p1B3Frequency3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame, 1, 14);
    }

    private void initBullets()
    {
        // Holds references to the panel's lists, not copies. Removals here and the panel's re-adds
        // act on the same ArrayList objects.
        planeBullets1 = transform.parent.GetComponent<PlaneScrollPanel>().p1Bullets1;
        planeBullets2 = transform.parent.GetComponent<PlaneScrollPanel>().p1Bullets2;
        planeBullets3 = transform.parent.GetComponent<PlaneScrollPanel>().p1Bullets3;
    }
}
