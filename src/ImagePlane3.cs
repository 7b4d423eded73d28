/*
 * Runs a looping attack preview for a plane that alternates a normal volley with a charged skill.
 * In normal fire, p3ShootAttack shoots an upward fan from the plane and a downward fan from each
 * small ball, reusing bullets from the parent PlaneScrollPanel's lists, then reschedules itself.
 * While Update has isSkilling3 set, control passes to skillAttackPrep, which shows skill balls one
 * after another with a gathering animation; skillAttackShoot then launches them and returns to
 * p3ShootAttack after 0.5 s. Children 0 to 3 of this transform hold the particle effect, small
 * balls, skill balls and animations.
 */
using UnityEngine;
using System.Collections;

public class ImagePlane3 : MonoBehaviour {
        
	/// <summary>
	/// Refer to the panel's own p3Bullets1 and p3Bullets2 once initBullets runs, so removals here
	/// change those lists.
	/// </summary>
	ArrayList planeBullets1, planeBullets2;
	
	int BulletsForAttack1 = 0;
	int BulletsForAttack2 = 0;
	int BulletsForAttack3 = 0;
	/// <summary>
	/// Number of small balls that fire the downward fan; it indexes smallBall, so it must not
	/// exceed the ball container's child count.
	/// </summary>
	int skill2BallCount = 0;
	float bulletsAngleGap1 = 0.0f;
	float bulletsAngleGap2 = 0.0f;



	float speedRatio = 0.7f;
	float p3B1Speed1 = 0.0f;
	float p3B2Speed2 = 0.0f;
	float p3B3Speed3 = 0.0f;
	float p3B1Frequency1 = 0.0f;

	/// <summary>
	/// One field per skill-ball slot (0–4), so skillAttackShoot can pass the same IEnumerator
	/// instance to StopCoroutine. Which fields get set depends on BulletsForAttack3.
	/// </summary>
	IEnumerator coroutine0;
	IEnumerator coroutine1;
	IEnumerator coroutine2;
	IEnumerator coroutine3;
	IEnumerator coroutine4;

	IEnumerator showCoroutine0;
	IEnumerator showCoroutine1;
	IEnumerator showCoroutine2;
	IEnumerator showCoroutine3;
	IEnumerator showCoroutine4;

	/// <summary>
	/// skillBullet3 always has five slots; smallBall and BallAnim are sized from child counts in
	/// initBallChild2.
	/// </summary>
	GameObject[] smallBall, skillBullet3, BallAnim;
	GameObject ballBullet, skillBullet, ballAnim;
	ParticleSystem skillEffect;
	bool isSkilling3 = false;
	float lastTime3 = 0.0f;

	GameDataForMenu mainGameData;

	/// <summary>
	/// mainGameData must be set before initBullets, which ends in chooseBulletAttribute.
	/// </summary>
	void Awake () {

		mainGameData = Camera.main.transform.GetComponent<GameDataForMenu> ();
		skillEffect = this.transform.GetChild (0).gameObject.GetComponent<ParticleSystem> ();
		ballBullet = this.transform.GetChild (1).gameObject;
		skillBullet = this.transform.GetChild (2).gameObject;
		ballAnim = this.transform.GetChild (3).gameObject;
		planeBullets1 = new ArrayList ();
		planeBullets2 = new ArrayList ();
		skillBullet3 = new GameObject[5];
		initBullets ();

		timeControl = 2;
		isSkilling3 = false;
		skillEffect.Stop ();
	}

	float timeControl;
	/// <summary>
	/// isSkilling3 changes only here. skillAttackPrep reads it only at its start, so a running
	/// gather always finishes with its shot before the phase switch shows.
	/// </summary>
	void Update () {

		if (Time.time > lastTime3 + timeControl) {// avoid too large time gap (when switching worlds)
			if (isSkilling3) {
				isSkilling3 = false;
				lastTime3 = Time.time;
			} else if (!isSkilling3) {
				isSkilling3 = true;
				lastTime3 = Time.time;
			}
		}

	}

	/**
	 * the plane's auto attack and skill function 
	 * */
	public void stopAttackEffect3() {

		this.CancelInvoke ("p3ShootAttack");
		this.CancelInvoke ("skillAttackPrep");
		this.CancelInvoke ("skillAttackShoot");
		
		ballBullet.SetActive (false);
		skillBullet.SetActive (false);
		ballAnim.SetActive (false);
		skillEffect.Stop ();

	}
	
	public void showAttackEffect3() {

		isSkilling3 = false;
		lastTime3 = Time.time;
		// Each call queues its own Invoke; the phase restarts as normal fire.
		this.Invoke ("p3ShootAttack", 0.4f);
	}


	private void p3ShootAttack() {

		// The loops below take index 0 repeatedly, so each list needs as many entries as its fan
		// size.
		if (planeBullets1.Count < BulletsForAttack1 || planeBullets2.Count < BulletsForAttack2) { // check bullets forAttack is enough
			initBullets();
		}

		if (isSkilling3) {
			this.Invoke("skillAttackPrep", 0.2f);
			return;
		}

		choosePlaneLevel ();
		chooseBulletAttribute ();
		// Rebuilds smallBall and BallAnim with everything off; the loop below turns on only the
		// first skill2BallCount balls. Hiding skillBullet removes skill balls still in flight from
		// the last skill.
		initBallChild2 ();
		ballBullet.SetActive (true);
		skillBullet.SetActive (false);
		skillEffect.Stop ();

		for (int i = 0; i < BulletsForAttack1; i ++) {
			GameObject bullet = planeBullets1[0] as GameObject;
			// Symmetric around 0: level 0 has 2 bullets with gap 10, giving -5 and +5 degrees.
			// bDirection stays Vector3.up; only the rotation differs.
			bullet.transform.rotation = Quaternion.Euler (0, 0, - (BulletsForAttack1 - 1) * bulletsAngleGap1/2 + i * bulletsAngleGap1);
			bullet.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 1, 0);
			bullet.SetActive(true);
			bullet.GetComponent<B1>().bSpeed = p3B1Speed1 * speedRatio;
			bullet.GetComponent<B1>().bDirection = Vector3.up;
			
			planeBullets1.Remove(bullet);
			this.transform.parent.GetComponent<PlaneScrollPanel>().restoreP3B1(bullet, 0.2f);
			
		}

		for (int m = 0; m < skill2BallCount; m ++) {

			smallBall[m].SetActive (true);
			for (int i = 0; i < BulletsForAttack2; i ++) {
				GameObject bullet = planeBullets2[0] as GameObject;
				// Same spread centred on 180: level 0's 2 bullets with gap 8 get 176 and 184
				// degrees, each fired down from the ball's position.
				bullet.transform.rotation = Quaternion.Euler (0, 0, 180 - (BulletsForAttack2 - 1) * bulletsAngleGap2/2 + i * bulletsAngleGap2);
				bullet.transform.position = smallBall[m].transform.position;
				bullet.SetActive(true);
				bullet.GetComponent<B1>().bSpeed = p3B2Speed2 * speedRatio;
				bullet.GetComponent<B1>().bDirection = Vector3.down;
				
				planeBullets2.Remove(bullet);
				this.transform.parent.GetComponent<PlaneScrollPanel>().restoreP3B2(bullet, 0.2f);
				
			}
		}

		this.Invoke ("p3ShootAttack", p3B1Frequency1);

	}

	private void skillAttackPrep() {

		// Phase ended: resume normal fire after 0.2 s.
		if (!isSkilling3) {
			this.Invoke("p3ShootAttack", 0.2f);
			return;
		}
		
		
		ballBullet.SetActive (false);
		ballAnim.SetActive (true);
		skillEffect.Play ();
		rearrangeChild3 ();
		// For N balls, ball k (from 1) appears at k*0.5 s, its animation 0.5 s earlier, and the
		// shot comes at (N+1)*0.5 s. N=3: animations at 0, 0.5, 1.0; balls at 0.5, 1.0, 1.5; shot
		// at 2.0.
		float timeFlow = 0.5f;

		// Counts pick slots symmetric about the centre: 1 uses slot 0, 2 the inner pair, 3 the
		// centre plus the outer pair, 4 both pairs.
		if (BulletsForAttack3 == 1) {
			coroutine0 = showSkill3Ball (skillBullet3[0], timeFlow);
			this.StartCoroutine (coroutine0);

			showCoroutine0 = showBallAnim (0, 0);
			this.StartCoroutine (showCoroutine0);
			
			this.Invoke ("skillAttackShoot", timeFlow * 2);
		}else if (BulletsForAttack3 == 2) {
			coroutine1 = showSkill3Ball (skillBullet3[1], timeFlow);
			coroutine2 = showSkill3Ball (skillBullet3[2], timeFlow * 2);
			this.StartCoroutine (coroutine1);
			this.StartCoroutine (coroutine2);

			showCoroutine1 = showBallAnim (1, 0);
			showCoroutine2 = showBallAnim (2, timeFlow);
			this.StartCoroutine (showCoroutine1);
			this.StartCoroutine (showCoroutine2);
			
			this.Invoke ("skillAttackShoot", timeFlow * 3);
			
		}else if (BulletsForAttack3 == 3) {
			coroutine0 = showSkill3Ball (skillBullet3[0], timeFlow);
			coroutine3 = showSkill3Ball (skillBullet3[3], timeFlow * 2);
			coroutine4 = showSkill3Ball (skillBullet3[4], timeFlow * 3);
			this.StartCoroutine (coroutine0);
			this.StartCoroutine (coroutine3);
			this.StartCoroutine (coroutine4);

			showCoroutine0 = showBallAnim (0, 0);
			showCoroutine3 = showBallAnim (3, timeFlow);
			showCoroutine4 = showBallAnim (4, timeFlow * 2);
			this.StartCoroutine (showCoroutine0);
			this.StartCoroutine (showCoroutine3);
			this.StartCoroutine (showCoroutine4);
			
			this.Invoke ("skillAttackShoot", timeFlow * 4);
			
		}else if (BulletsForAttack3 == 4) {
			coroutine1 = showSkill3Ball (skillBullet3[1], timeFlow);
			coroutine2 = showSkill3Ball (skillBullet3[2], timeFlow * 2);
			coroutine3 = showSkill3Ball (skillBullet3[3], timeFlow * 3);
			coroutine4 = showSkill3Ball (skillBullet3[4], timeFlow * 4);
			this.StartCoroutine (coroutine1);
			this.StartCoroutine (coroutine2);
			this.StartCoroutine (coroutine3);
			this.StartCoroutine (coroutine4);

			showCoroutine1 = showBallAnim (1, 0);
			showCoroutine2 = showBallAnim (2, timeFlow);
			showCoroutine3 = showBallAnim (3, timeFlow * 2);
			showCoroutine4 = showBallAnim (4, timeFlow * 3);
			this.StartCoroutine (showCoroutine1);
			this.StartCoroutine (showCoroutine2);
			this.StartCoroutine (showCoroutine3);
			this.StartCoroutine (showCoroutine4);
			
			this.Invoke ("skillAttackShoot", timeFlow * 5);
		}

	}


	/// <summary>
	/// Clamps a negative wait to zero. Balls already active are left alone; speed stays 0 from
	/// rearrangeChild3 until skillAttackShoot.
	/// </summary>
	IEnumerator showSkill3Ball(GameObject obj, float time) {
		yield return new WaitForSeconds (time > 0 ? time : 0);

		if (!obj.activeSelf) {
			obj.SetActive (true);
			obj.GetComponent<B1> ().bDirection = new Vector3 (0, 1, 0);
		}
	}

	/**
	 * added the animation when gather skill 3 balls
	 * */
	IEnumerator showBallAnim(int num, float time) {
		// Copies the slot's skill-ball position, set earlier by rearrangeChild3, even though that
		// ball is still inactive.
		yield return new WaitForSeconds (time > 0 ? time : 0);
		
		BallAnim [num].transform.position = skillBullet3 [num].transform.position;
		BallAnim [num].SetActive (true);
	}
	/**
	 * the plane's auto attack and skill function 
	 * */
	private void skillAttackShoot() {

		for (int m = 0; m < BallAnim.Length; m ++) {
			BallAnim[m].SetActive(false);
		}
		ballAnim.SetActive (false);
		// Uses the same BulletsForAttack3 as skillAttackPrep; only Invokes run between the two
		// calls, and neither changes it.
		if (BulletsForAttack3 == 1) {
			this.StopCoroutine(coroutine0);
			this.StopCoroutine(showCoroutine0);
		} else if (BulletsForAttack3 == 2) {
			this.StopCoroutine(coroutine1);
			this.StopCoroutine(coroutine2);
			this.StopCoroutine(showCoroutine1);
			this.StopCoroutine(showCoroutine2);
		} else if (BulletsForAttack3 == 3) {
			this.StopCoroutine(coroutine0);
			this.StopCoroutine(coroutine3);
			this.StopCoroutine(coroutine4);
			this.StopCoroutine(showCoroutine0);
			this.StopCoroutine(showCoroutine3);
			this.StopCoroutine(showCoroutine4);
		} else if (BulletsForAttack3 == 4) {
			this.StopCoroutine(coroutine1);
			this.StopCoroutine(coroutine2);
			this.StopCoroutine(coroutine3);
			this.StopCoroutine(coroutine4);
			this.StopCoroutine(showCoroutine1);
			this.StopCoroutine(showCoroutine2);
			this.StopCoroutine(showCoroutine3);
			this.StopCoroutine(showCoroutine4);
		}
		
		
		// Only balls their coroutines switched on get speed. If the phase is still skill,
		// p3ShootAttack sends control straight back to skillAttackPrep for another gather.
		for (int m = 0; m < skillBullet3.Length; m ++) {
			if(skillBullet3[m].activeSelf) {
				skillBullet3[m].GetComponent<B1>().bSpeed = p3B3Speed3;
			}

		}
		this.Invoke ("p3ShootAttack", 0.5f);
	}

	/// <summary>
	/// A missing PLANE_3_LEVEL key reads as 0 and selects level 0's row. Skill-ball counts run 2–4;
	/// levels outside 0–13 keep the previous values.
	/// </summary>
	private void choosePlaneLevel() {
		
		int level3Current = PlayerPrefs.GetInt("PLANE_3_LEVEL");
		
		if (level3Current == 0) {
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;

		}else if (level3Current == 1) {

			BulletsForAttack1 = 1;
			skill2BallCount = 1;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 2;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}
		
		else if (level3Current == 2) {

			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 2;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}else if (level3Current == 3) {

			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 2;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}
		
		else if (level3Current == 4) {

			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}else if (level3Current == 5) {

			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}
		
		else if (level3Current == 6) {
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;

		}else if (level3Current == 7) {
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}
		
		else if (level3Current == 8) {
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}else if (level3Current == 9) {
			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 1;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}
		
		else if (level3Current == 10) {
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}else if (level3Current == 11) {
			BulletsForAttack1 = 1;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}
		
		else if (level3Current == 12) {

			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
			
		}else if (level3Current == 13) {

			BulletsForAttack1 = 2;
			skill2BallCount = 2;
			BulletsForAttack2 = 2;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 10;
			bulletsAngleGap2 = 8;
		}
	}

	private void chooseBulletAttribute() {
		// These become the upward fan's speed, the downward fans' speed (both scaled by
		// speedRatio), the skill balls' unscaled launch speed, and the delay between volleys.
		p3B1Speed1 = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 3, 5);
		p3B2Speed2 = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 3, 10);
		p3B3Speed3 = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 3, 16);
		p3B1Frequency1 = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 3, 3);
	}

	/// <summary>
	/// Shows the container but turns all five balls off at speed 0, at fixed offsets: centre (0,
	/// 0.22), inner pair at x ±0.085, y 0.2, outer pair at x ±0.23, y 0.1.
	/// </summary>
	private void rearrangeChild3() {
		skillBullet.SetActive (true);

		for (int m = 0; m < 5; m ++) {
			skillBullet3 [m].GetComponent<B1> ().bSpeed = 0;
			skillBullet3 [m].SetActive (false);
		}
		skillBullet3 [0].transform.localPosition = new Vector3 (0, 0.22f, 0);
		skillBullet3 [1].transform.localPosition = new Vector3 (-0.085f, 0.2f, 0);
		skillBullet3 [2].transform.localPosition = new Vector3 (0.085f, 0.2f, 0);
		skillBullet3 [3].transform.localPosition = new Vector3 (-0.23f, 0.1f, 0);
		skillBullet3 [4].transform.localPosition = new Vector3 (0.23f, 0.1f, 0);
	}
	
	private void initBallChild2() {
		// Rebuilt from current child counts on each call.
		smallBall = new GameObject[ballBullet.transform.childCount];
		for (int m = 0; m < smallBall.Length; m ++) {
			smallBall[m] = ballBullet.transform.GetChild(m).gameObject;
			smallBall[m].SetActive(false);
		}

		BallAnim = new GameObject[ballAnim.transform.childCount];
		for (int m = 0; m < BallAnim.Length; m ++) {
			BallAnim[m] = ballAnim.transform.GetChild(m).gameObject;
			BallAnim[m].SetActive(false);
		}
	}

	private void initBullets() {	
		planeBullets1 = this.transform.parent.GetComponent<PlaneScrollPanel> ().p3Bullets1;	
		planeBullets2 = this.transform.parent.GetComponent<PlaneScrollPanel> ().p3Bullets2;
		

		
		// Needs at least five children under skillBullet.
		for (int m = 0; m < 5; m ++) {
			skillBullet3 [m] = skillBullet.transform.GetChild (m).gameObject;
			skillBullet3 [m].GetComponent<B1> ().bSpeed = 0;
			skillBullet3 [m].SetActive (false);
		}

		// Level first, so the following steps use the current counts; chooseBulletAttribute needs
		// mainGameData.
		choosePlaneLevel ();
		initBallChild2 ();
		rearrangeChild3 ();

		chooseBulletAttribute ();
	}
}
