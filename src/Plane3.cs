/*
 * Drives the third plane's three attacks from touch input. Each attack takes bullets from a pool
 * list it shares with PlaneCharger1, 2 or 3. It launches them and hands each one back to that
 * charger, which passes it to restoreBullet once the bullet is inactive. Touch down starts the
 * repeating main shot, starts the small-ball shot 0.2 s later and fires any charged skill; lifting
 * the finger stops both shots and starts charging the skill. OnEnable runs initBullets, which
 * reads the plane level, caches the balls and skill slots, and loads speeds and intervals from
 * GameDataController. The main shot, the ball shot and the charge step all stop once Player sets
 * IS_PLAYER_DESTROY to 1.
 */
using UnityEngine;
using System.Collections;

public class Plane3 : MonoBehaviour {
	//获得对应父容器
	public GameObject planeCharger1;
	public GameObject planeCharger2;
	public GameObject planeCharger3;

	/// <summary>
	/// These counts and gaps stay zero when PLANE_3_LEVEL is 0 or above 13, because
	/// choosePlaneLevel sets nothing in those cases.
	/// </summary>
	private int BulletsForAttack1;						//集火子弹的数量
	private int BulletsForAttack2;						//集火子弹的数量
	/// <summary>
	/// This count also picks the skill slot pattern in skillAttackPrep, and only values 1 to 4
	/// charge any slot.
	/// </summary>
	private int BulletsForAttack3;						//集火子弹的数量
	private int skill2BallCount;						//辅助小球的数量
	private float bulletsAngleGap1;						//集火子弹每颗之间的夹角
	private float bulletsAngleGap2;						//集火子弹每颗之间的夹角
	private float planeBulletSpeed1;
	private float planeBulletSpeed2;
	private float planeBulletSpeed3;
	private float planeBulletFrequency1;
	private float planeBulletFrequency2;

	/// <summary>
	/// Only OnEnable sets this to false; skillAttackPrep sets it true, and skillAttackShoot and
	/// showSkill3Ball read it.
	/// </summary>
	private bool skill3Ready;							//技能三就绪
	
	//技能三所用携程
	private IEnumerator coroutine0;
	private IEnumerator coroutine1;
	private IEnumerator coroutine2;
	private IEnumerator coroutine3;
	private IEnumerator coroutine4;
	
	/// <summary>
	/// Both sets are indexed by skill slot, so skillAttackShoot can stop the same instances that
	/// skillAttackPrep started.
	/// </summary>
	private IEnumerator showCoroutine0;
	private IEnumerator showCoroutine1;
	private IEnumerator showCoroutine2;
	private IEnumerator showCoroutine3;
	private IEnumerator showCoroutine4;

	/// <summary>
	/// After initBullets these point at the chargers' own lists, so removing a bullet here takes it
	/// out of that pool.
	/// </summary>
	private ArrayList planeBullets1;			//用ArrayList（可变长）存储实际控制的所有子弹
	private ArrayList planeBullets2;			//用ArrayList（可变长）存储实际控制的所有子弹
	private ArrayList planeBullets3;			//用ArrayList（可变长）存储实际控制的所有子弹

	/// <summary>
	/// These are the children of child 3, and skill2BallCount must not exceed their number.
	/// </summary>
	private GameObject[] smallBall;
	/// <summary>
	/// It has five slots: 0 is the centre, 1 and 2 are the inner pair, and 3 and 4 are the outer
	/// pair.
	/// </summary>
	private GameObject[] skillBullet3;			//用数组存储技能子弹，始终携带这些子弹
	/// <summary>
	/// It is indexed like skillBullet3, so child 5 needs as many children as the highest slot in
	/// use plus one.
	/// </summary>
	private GameObject[] BallAnim;

	private GameObject ballBullet;				//存放用来显示辅助小球的子弹
	private GameObject skillBullet;
	private GameObject ballAnim;

	private GameDataController mainGameData;				//用来保存实际应该用的三个飞机参数
	// Use this for initialization
	void OnEnable () {
		// GameDataController must sit on the main camera, because chooseBulletAttribute reads
		// through it.
		mainGameData = Camera.main.transform.GetComponent<GameDataController>();

		// Child order matters: children 3, 4 and 5 must be the ball holder, the skill slot holder
		// and the charge-effect holder.
		ballBullet = transform.GetChild(3).gameObject;
		skillBullet = transform.GetChild(4).gameObject;
		ballAnim = transform.GetChild(5).gameObject;

		planeBullets1 = new ArrayList();
		planeBullets2 = new ArrayList();
		planeBullets3 = new ArrayList();
		skillBullet3 = new GameObject[5];
		
		// The chargers' pools must already be filled, and initSkillChild3 needs at least five
		// skill bullets.
		initBullets();
		skill3Ready = false;
	}
	
	// Update is called once per frame
	void Update () {
		getInputMoveItem();
	}

	//用来显示触摸的反应
	void getInputMoveItem(){						
		if(Input.touchCount > 0){
			Touch touch = Input.touches[0];
			// Touch down fires the main shot at once and the ball shot 0.2 s later, and it
			// launches any charge left from the last release.
			if(touch.phase == TouchPhase.Began){
				shootAttack();
				Invoke("assistantAttack",0.2f);
				skillAttackShoot();
			}else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				// On release the self-rescheduling Invoke chains are cancelled, and charging
				// begins for the next touch.
				CancelInvoke("shootAttack");
				cancelAssistantAttack();
				skillAttackPrep();
			}
		}
	}

	//玩家与怪物碰撞飞机销毁
	void OnTriggerEnter2D(Collider2D col) {
		// The plane is only hidden here; Player.planeOver sets the shared destroy flag and handles
		// the effects and the score.
		if(col.gameObject.tag == "Enemy"){
			transform.parent.transform.GetComponent<Player>().planeOver();
			gameObject.SetActive(false);
		}
	}

	//一级攻击
	void shootAttack(){
		// Returning here also ends the Invoke chain, so firing stays stopped until the next touch
		// down.
		if(planeBullets1.Count == 0 || PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1){
			return;
		}
		// The loop ends early if the pool runs dry. Angles fan evenly around zero: with 2 bullets
		// and a 10 degree gap, -(1)*10/2 gives -5 and then +5.
		for(int i=0;i<BulletsForAttack1 && planeBullets1.Count > 0;i++){
			GameObject bullet = planeBullets1[0] as GameObject;
			bullet.transform.rotation = Quaternion.Euler(0, 0, -(BulletsForAttack1-1)*bulletsAngleGap1/2 + i*bulletsAngleGap1);
			bullet.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 1.5f, 0);
			bullet.transform.parent = planeCharger1.transform.parent;
			bullet.SetActive(true);
			bullet.GetComponent<BulletGeneral>().bulletSpeed = planeBulletSpeed1;

			// Removing by reference takes out index 0. The charger gets the bullet back after 0.5
			// s, and only once it is inactive.
			planeBullets1.Remove(bullet);
			//设置子弹返回容器
			planeCharger1.transform.GetComponent<PlaneCharger1>().restorePlaneCharger(bullet,0.5f);
		}
		// It reschedules itself, so the main shot repeats every planeBulletFrequency1 seconds
		// until it is cancelled or a guard returns.
		Invoke("shootAttack",planeBulletFrequency1);
	}

	//二级攻击
	void assistantAttack(){
		if(planeBullets2.Count == 0 || PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1){
			return;
		}
		// Each of the first skill2BallCount balls is shown and fires its own fan from its own
		// position.
		for(int i=0;i<skill2BallCount;i++){
			smallBall[i].SetActive(true);
			for(int j=0;j<BulletsForAttack2 && planeBullets2.Count > 0;j++){
				GameObject bullet = planeBullets2[0] as GameObject;
				// The 180 degree base turns the fan around from the main shot; with 2 bullets and
				// an 8 degree gap the angles are 176 and 184.
				bullet.transform.rotation = Quaternion.Euler(0, 0, 180.0f -(BulletsForAttack2-1)*bulletsAngleGap2/2 + j*bulletsAngleGap2);
				bullet.transform.position = smallBall[i].transform.position;
				bullet.transform.parent = planeCharger2.transform.parent;
				bullet.SetActive(true);
				bullet.GetComponent<BulletGeneral>().bulletSpeed = planeBulletSpeed2;

				planeBullets2.Remove(bullet);
				//设置子弹返回容器
				planeCharger2.transform.GetComponent<PlaneCharger2>().restorePlaneCharger(bullet,0.5f);
			}	
		}
		// The ball shot repeats every planeBulletFrequency2 seconds while the finger stays down.
		Invoke("assistantAttack",planeBulletFrequency2);
	}

	void cancelAssistantAttack(){
		CancelInvoke("assistantAttack");
		// It hides every ball, not only the skill2BallCount balls that fired.
		for(int i=0;i<smallBall.Length;i++){
				smallBall[i].SetActive(false);
		}
	}

	//三级蓄力攻击准备
	void skillAttackPrep(){
		if(PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1){
			return;
		}

		ballAnim.SetActive(true);
		float skillAwakeTime = 0.5f;															//三次攻击点亮之间的时间
		// Slots by count: 1 uses slot 0, 2 uses slots 1 and 2, 3 uses slots 0, 3 and 4, and 4 uses
		// slots 1 to 4. The k-th slot's effect shows at (k-1)*0.5 s and its bullet at k*0.5 s, so
		// with 4 slots the last effect appears at 1.5 s and its bullet at 2.0 s.
		if(BulletsForAttack3 == 1){
			coroutine0 = showSkill3Ball(skillBullet3[0],skillAwakeTime);
			StartCoroutine(coroutine0);
			showCoroutine0 = showBallAnim(0,0);
			StartCoroutine(showCoroutine0);
		}else if(BulletsForAttack3 == 2){
			coroutine1 = showSkill3Ball(skillBullet3[1],skillAwakeTime);
			coroutine2 = showSkill3Ball(skillBullet3[2],skillAwakeTime*2);
			
			StartCoroutine(coroutine1);
			StartCoroutine(coroutine2);

			showCoroutine1 = showBallAnim(1,0);
			showCoroutine2 = showBallAnim(2,skillAwakeTime);

			StartCoroutine(showCoroutine1);
			StartCoroutine(showCoroutine2);
		}else if(BulletsForAttack3 == 3){
			coroutine0 = showSkill3Ball(skillBullet3[0],skillAwakeTime);
			coroutine3 = showSkill3Ball(skillBullet3[3],skillAwakeTime*2);
			coroutine4 = showSkill3Ball(skillBullet3[4],skillAwakeTime*3);
			
			StartCoroutine(coroutine0);
			StartCoroutine(coroutine3);
			StartCoroutine(coroutine4);

			showCoroutine0 = showBallAnim(0,0);
			showCoroutine3 = showBallAnim(3,skillAwakeTime);
			showCoroutine4 = showBallAnim(4,skillAwakeTime*2);

			StartCoroutine(showCoroutine0);
			StartCoroutine(showCoroutine3);
			StartCoroutine(showCoroutine4);
		}else if(BulletsForAttack3 == 4){
			coroutine1 = showSkill3Ball(skillBullet3[1],skillAwakeTime);
			coroutine2 = showSkill3Ball(skillBullet3[2],skillAwakeTime*2);
			coroutine3 = showSkill3Ball(skillBullet3[3],skillAwakeTime*3);
			coroutine4 = showSkill3Ball(skillBullet3[4],skillAwakeTime*4);
			
			StartCoroutine(coroutine1);
			StartCoroutine(coroutine2);
			StartCoroutine(coroutine3);
			StartCoroutine(coroutine4);

			showCoroutine1 = showBallAnim(1,0);
			showCoroutine2 = showBallAnim(2,skillAwakeTime);
			showCoroutine3 = showBallAnim(3,skillAwakeTime*2);
			showCoroutine4 = showBallAnim(4,skillAwakeTime*3);
			
			StartCoroutine(showCoroutine1);
			StartCoroutine(showCoroutine2);
			StartCoroutine(showCoroutine3);
			StartCoroutine(showCoroutine4);	
		}
		// This is set at once, not when the slots finish. A touch before 0.5 s therefore launches
		// no bullet, because skillAttackShoot fires only slots that are already active.
		skill3Ready = true;
	}

	/// <summary>
	/// After the delay it shows a slot bullet and reparents it to the charger's parent, keeping its
	/// world position, so it no longer moves with the plane.
	/// </summary>
	IEnumerator showSkill3Ball(GameObject obj,float time){
		yield return new WaitForSeconds(time > 0 ? time : 0);
		if(obj.activeSelf == false || skill3Ready == true){
			obj.SetActive (true);
			obj.transform.parent = planeCharger3.transform.parent;
			obj.GetComponent<BulletGeneral>().bulletDirection = new Vector3(0,1,0);
		}
	}

	IEnumerator showBallAnim(int num,float time){
		yield return new WaitForSeconds(time > 0 ? time : 0);
		// It reads the slot bullet's position when the effect appears, half a second before that
		// bullet is shown.
		BallAnim[num].transform.position = skillBullet3[num].transform.position;
		BallAnim[num].SetActive(true);
	}

	void skillAttackShoot(){
		if(skill3Ready == false){
			return;
		}
		for(int i=0;i<BallAnim.Length;i++){
			BallAnim[i].SetActive(false);
		}
		ballAnim.SetActive(false);
		// It stops the branch of coroutines that prep started for the same count, so slots still
		// waiting do not light up after the shot.
		if(BulletsForAttack3 == 1){
			StopCoroutine(coroutine0);
			StopCoroutine(showCoroutine0);
		}else if(BulletsForAttack3 == 2){
			StopCoroutine(coroutine1);
			StopCoroutine(coroutine2);

			StopCoroutine(showCoroutine1);
			StopCoroutine(showCoroutine2);
		}else if(BulletsForAttack3 == 3){
			StopCoroutine(coroutine0);
			StopCoroutine(coroutine3);
			StopCoroutine(coroutine4);

			StopCoroutine(showCoroutine0);
			StopCoroutine(showCoroutine3);
			StopCoroutine(showCoroutine4);
		}else if(BulletsForAttack3 == 4){
			StopCoroutine(coroutine1);
			StopCoroutine(coroutine2);
			StopCoroutine(coroutine3);
			StopCoroutine(coroutine4);

			StopCoroutine(showCoroutine1);
			StopCoroutine(showCoroutine2);
			StopCoroutine(showCoroutine3);
			StopCoroutine(showCoroutine4);

		}
		// Only lit slots fire. They are taken out of planeBullets3 here, since initSkillChild3
		// left them in it, and then handed to the charger.
		for(int i=0;i<skillBullet3.Length;i++){
			if(skillBullet3[i].activeSelf == true){
				skillBullet3[i].GetComponent<BulletGeneral>().bulletSpeed = planeBulletSpeed3;
				planeBullets3.Remove(skillBullet3[i]);
				restoreSkill(skillBullet3[i],0.5f);
			}	
		}
		// The rebuild goes through Invoke, so it runs after this method returns. The launched
		// bullets are gone from the list, so the next ones at its front fill the slots.
		Invoke("initSkillChild3",0);
	}

	void restoreSkill(GameObject obj,float time){
		planeCharger3.transform.GetComponent<PlaneCharger3>().restorePlaneCharger(obj,time);
	}

	IEnumerator restoreSkillBullet(GameObject obj,float time){
		yield return new WaitForSeconds(time > 0 ? time : 0);
		if(obj.activeSelf == false){
			planeBullets3.Add(obj);
			obj.transform.parent = planeCharger3.transform;
		}else{
			StartCoroutine(restoreSkillBullet(obj,0.3f));
		}
	}

	//根据飞机等级改变参数
	void choosePlaneLevel(){														
		// For example, level 8 gives two main bullets, two balls firing one bullet each, and four
		// skill slots.
		int planeLevel = PlayerPrefs.GetInt("PLANE_3_LEVEL");
		if(planeLevel == 0){
			return;
		}else if(planeLevel == 1){
			BulletsForAttack1 = 1;
			skill2BallCount = 1;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 2;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 2){
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 2;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 3){
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 2;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 4){
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 5){
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 6){
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 7){
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 8){
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 4;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 9){
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 4;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 10){
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 11){
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 12){
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}else if(planeLevel == 13){
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			bulletsAngleGap1 = 10.0f;
			bulletsAngleGap2 = 8.0f;
		}
	}

	void chooseBulletAttribute(){
		// The speeds are given to launched bullets, and the two frequencies set the Invoke
		// intervals of the main shot and the ball shot.
		planeBulletSpeed1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame,3,5);
		planeBulletSpeed2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame,3,10);
		planeBulletSpeed3 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame,3,16);
		planeBulletFrequency1 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame,3,3);
		planeBulletFrequency2 = mainGameData.readDataForLevel((int)GameDataFile.PlaneInGame,3,8);
	}

	//初始化小球
	void initBallChild2(){
		// The ball and effect holders are read by child index, and every item starts hidden.
		smallBall = new GameObject[ballBullet.transform.childCount];
		for(int i=0;i<smallBall.Length;i++){
			smallBall[i] = ballBullet.transform.GetChild(i).gameObject;
			smallBall[i].SetActive(false);
		}

		BallAnim = new GameObject[ballAnim.transform.childCount];
		for(int i=0;i<BallAnim.Length;i++){
			BallAnim[i] = ballAnim.transform.GetChild(i).gameObject;
			BallAnim[i].SetActive(false);
		}
	}

	void initSkillChild3(){
		// The loop counts down because reparenting a child removes it from skillBullet and shifts
		// the later indexes; it sends unlaunched slot bullets back to the pool object.
		for(int i=skillBullet.transform.childCount-1;i>=0;i--){
			skillBullet.transform.GetChild(i).parent = planeCharger3.transform;
		}
		System.Array.Clear(skillBullet3,0,skillBullet3.Length);
		// It takes the first five pool entries without removing them, so planeBullets3 must hold
		// at least five bullets or the indexer throws.
		for(int i=0;i<skillBullet3.Length;i++){
			skillBullet3[i] = planeBullets3[i] as GameObject;
			skillBullet3[i].transform.parent = skillBullet.transform;
			skillBullet3[i].GetComponent<BulletGeneral>().bulletSpeed = 0;
			skillBullet3[i].SetActive(false);
		}
		// These are local offsets under skillBullet: slot 0 is at the top centre, 1 and 2 form a
		// close pair beside it, and 3 and 4 sit wider and lower.
		skillBullet3[0].transform.localPosition = new Vector3(0,0.22f,0);
		skillBullet3[1].transform.localPosition = new Vector3(-0.085f,0.2f,0);
		skillBullet3[2].transform.localPosition = new Vector3(0.085f,0.2f,0);
		skillBullet3[3].transform.localPosition = new Vector3(-0.23f,0.10f,0);
		skillBullet3[4].transform.localPosition = new Vector3(0.23f,0.10f,0);
	}

	void initBullets(){
		// These are references to the chargers' public lists, so the pools are shared between here
		// and the chargers.
		planeBullets1 = planeCharger1.transform.GetComponent<PlaneCharger1>().planeCharger1;
		planeBullets2 = planeCharger2.transform.GetComponent<PlaneCharger2>().planeCharger2;
		planeBullets3 = planeCharger3.transform.GetComponent<PlaneCharger3>().planeCharger3;
		

		// choosePlaneLevel runs first, and initSkillChild3 depends on planeBullets3 being assigned
		// above.
		choosePlaneLevel();
		initBallChild2();
		initSkillChild3();
		chooseBulletAttribute();
	}
}
