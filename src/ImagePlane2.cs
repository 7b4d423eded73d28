/*
 * Runs a looping attack preview for one plane: fans of bullets taken from the parent
 * PlaneScrollPanel's list alternate with a ring of darts moved by B2. Update flips isSkilling2
 * every timeControl seconds, and two Invoke chains read that flag. p2ShootAttack either fires a
 * fan and reschedules itself, or hands off to skillAttack, which keeps the ring shown every 0.2 s
 * until the flag clears and then hands back. showAttackEffect2 starts the chain and
 * stopAttackEffect2 cancels both methods.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Menu preview for the second plane: repeats a fan of normal shots and, every timeControl
/// seconds, swaps to a ring of darts until the next switch.
/// </summary>
public class ImagePlane2 : MonoBehaviour {
        
	/// <summary>
	/// Parent of the darts; initBullets caches its first four children into darts, so it needs at
	/// least four.
	/// </summary>
	public GameObject dartBullet;
	/// <summary>
	/// Refers to the panel's own p2Bullets1 list once initBullets runs, so removing a bullet here
	/// removes it from the panel's list too.
	/// </summary>
	ArrayList planeBullets1;

	GameObject[] darts;
	int BulletsForAttack1 = 0;
	int BulletsForAttack3 = 0;
	float bulletsAngleGap1 = 0.0f;
	float bulletsRadius3 = 0.0f;
	float speedRatio = 0.7f;
	float p2B1Speed1 = 0.0f;
	float p2B3Speed3 = 0.0f;
	float p2B1Frequency1 = 0.0f;
	ParticleSystem skillEffect;
	bool isSkilling2 = false;
	float lastTime2 = 0.0f;

	GameDataForMenu mainGameData;
	/// <summary>
	/// Order matters: mainGameData must be set before chooseBulletAttribute reads it, and darts
	/// must be allocated before initBullets fills it. The first shot waits for showAttackEffect2.
	/// </summary>
	void Awake () {

		mainGameData = Camera.main.transform.GetComponent<GameDataForMenu> ();
		skillEffect = this.transform.GetChild (0).gameObject.GetComponent<ParticleSystem> ();
		darts = new GameObject[4];
		planeBullets1 = new ArrayList ();
		choosePlaneLevel ();
		chooseBulletAttribute ();
		initBullets ();
		rearrangeSkillDart ();
		timeControl = 2;
		isSkilling2 = false;
		skillEffect.Stop ();
	}

	/// <summary>
	/// Seconds each phase lasts; Awake sets 2. The chains only read the flag at their next
	/// scheduled call, so the visible switch can lag by up to one delay.
	/// </summary>
	float timeControl;
	void Update () {
		// Flips between normal fire and skill every timeControl seconds. lastTime2 is reset to
		// now rather than advanced, so a long pause yields one flip, not a burst of them.
		if (Time.time > lastTime2 + timeControl) {// avoid too large time gap (when switching worlds)
			if (isSkilling2) {
				isSkilling2 = false;
				lastTime2 = Time.time;
			} else if (!isSkilling2) {
				isSkilling2 = true;
				lastTime2 = Time.time;
			}
		}

	}

	void OnDestroy() {
		isSkilling2 = false;
	}
	// avoid coroutine trouble when onDestroy;

	/**
	 * the plane's auto attack and skill function 
	 * */
	public void stopAttackEffect2() {

		this.CancelInvoke ("p2ShootAttack");
		this.CancelInvoke ("skillAttack");
		dartBullet.SetActive (false);
		skillEffect.Stop ();
	}

	/// <summary>
	/// Restarts the phase as normal fire. Each call queues its own Invoke, so two calls without
	/// stopAttackEffect2 between them run two chains.
	/// </summary>
	public void showAttackEffect2() {
		isSkilling2 = false;
		lastTime2 = Time.time;
		this.Invoke ("p2ShootAttack", 0.4f);
	}
	
	private void p2ShootAttack() {

		// The loop below takes planeBullets1[0] BulletsForAttack1 times, so the list needs at
		// least that many entries.
		if (planeBullets1.Count < BulletsForAttack1) { // check bullets forAttack is enough
			initBullets();
		}

		if (isSkilling2) {
			this.Invoke("skillAttack", 0.2f);
			return;
		}

		initBullets ();
		choosePlaneLevel ();
		chooseBulletAttribute ();
		dartBullet.SetActive (false);
		skillEffect.Stop ();

		for (int i = 0; i < BulletsForAttack1; i ++) {
			GameObject bullet = planeBullets1[0] as GameObject;
			bullet.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.8f, 0);
			bullet.SetActive(true);
			bullet.GetComponent<B1>().bSpeed = p2B1Speed1 * speedRatio;
			// Spreads the fan symmetrically around 90 degrees (straight up) in steps of gap+10.
			// Level 0: 6 bullets, gap 7, step 17; i=0 gives 90+42.5=132.5 and i=5 gives
			// 90-85+42.5=47.5 degrees.
			float angle = (90 - i * (bulletsAngleGap1 + 10) + (BulletsForAttack1 - 1) * (bulletsAngleGap1 + 10) / 2) / 180f * Mathf.PI;
			bullet.GetComponent<B1>().bDirection = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
			bullet.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 1 + i;
			
			// After removal, index 0 is the next unused bullet.
			planeBullets1.Remove(bullet);
			this.transform.parent.GetComponent<PlaneScrollPanel>().restoreP2B1(bullet, 0.2f);
			
		}
		this.Invoke ("p2ShootAttack", p2B1Frequency1);
	}

	private void skillAttack() {

		// Phase ended: hide the darts and resume normal fire in 0.2 s.
		if (!isSkilling2) {
			this.Invoke("p2ShootAttack", 0.2f);
			dartBullet.SetActive(false);
			return;
		}
		
		rearrangeSkillDart ();
		dartBullet.SetActive (true);
		skillEffect.Play ();

		this.Invoke("skillAttack", 0.2f);
	}

	/// <summary>
	/// A missing PLANE_2_LEVEL key reads as 0 and selects level 0's row. Dart counts stay between 2
	/// and 4, within the four darts slots; levels outside 0–13 keep the previous values.
	/// </summary>
	private void choosePlaneLevel() {
		
		int level2Current = PlayerPrefs.GetInt("PLANE_2_LEVEL");
		
		if (level2Current == 0) {
			BulletsForAttack1 = 6;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 7;

			bulletsRadius3 = 3.5f;
		}else if (level2Current == 1) {
			BulletsForAttack1 = 2;
			BulletsForAttack3 = 2;
			
			bulletsAngleGap1 = 10;

			bulletsRadius3 = 3.5f;
		}
		
		else if (level2Current == 2) {
			BulletsForAttack1 = 3;
			BulletsForAttack3 = 2;
			
			bulletsAngleGap1 = 9;
			bulletsRadius3 = 3.5f;
		}else if (level2Current == 3) {
			BulletsForAttack1 = 3;
			BulletsForAttack3 = 2;
			
			bulletsAngleGap1 = 8;
			bulletsRadius3 = 3.5f;
		}
		
		else if (level2Current == 4) {
			BulletsForAttack1 = 3;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 9;
			bulletsRadius3 = 3.5f;
		}else if (level2Current == 5) {
			BulletsForAttack1 = 3;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 9;
			bulletsRadius3 = 3.5f;
		}
		
		else if (level2Current == 6) {
			BulletsForAttack1 = 4;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}else if (level2Current == 7) {
			BulletsForAttack1 = 4;
			BulletsForAttack3 = 3;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}
		
		else if (level2Current == 8) {
			BulletsForAttack1 = 4;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}else if (level2Current == 9) {
			BulletsForAttack1 = 4;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}
		
		else if (level2Current == 10) {
			BulletsForAttack1 = 5;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}else if (level2Current == 11) {
			BulletsForAttack1 = 5;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}
		
		else if (level2Current == 12) {
			BulletsForAttack1 = 6;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}else if (level2Current == 13) {
			BulletsForAttack1 = 6;
			BulletsForAttack3 = 4;
			
			bulletsAngleGap1 = 7;
			bulletsRadius3 = 3.5f;
		}
	}

	private void rearrangeSkillDart() {
		// Spaces darts evenly on a circle of radius bulletsRadius3*0.1. With 4 darts and radius
		// 3.5 the step is π/2, giving (0.35,0), (0,0.35), (-0.35,0), (0,-0.35).
		float angleGap = 2 * Mathf.PI / BulletsForAttack3;

		for (int i = 0; i < BulletsForAttack3; i ++) {
			darts[i].transform.localScale = new Vector3(1, 1, 1);
			darts[i].transform.localPosition = new Vector3(bulletsRadius3 * 0.1f * Mathf.Cos(angleGap * i),
			                                               bulletsRadius3 * 0.1f * Mathf.Sin(angleGap * i), 0);
			darts[i].SetActive(true);
		}
	}

	private void chooseBulletAttribute() {
		// These become the fan's bSpeed before speedRatio, the dart parent's planetRotationSpeed,
		// and the delay between fans.
		p2B1Speed1 = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 2, 5);
		p2B3Speed3 = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 2, 16);
		p2B1Frequency1 = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 2, 3);
	}

	private void initBullets() {
		planeBullets1 = this.transform.parent.GetComponent<PlaneScrollPanel> ().p2Bullets1;
		// Hides all four darts; rearrangeSkillDart later shows only the first BulletsForAttack3.
		dartBullet.GetComponent<B2> ().planetRotationSpeed = p2B3Speed3;
		dartBullet.SetActive (false);

		for (int i = 0; i < darts.Length; i ++) {
			darts[i] = dartBullet.transform.GetChild(i).gameObject;
			darts[i].SetActive(false);
		}
	}
}
