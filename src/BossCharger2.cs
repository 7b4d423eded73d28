using UnityEngine;
using System.Collections;

/// <summary>
/// The pool of the boss's aimed shots: bullets pointing down, turned toward the player as they
/// are fired four at a time.
/// </summary>
public class BossCharger2 : ChargerGeneral {

	public ArrayList bossCharger2;
	public GameObject bossBullet;

	void Awake () {
		bossCharger2 = initCharger(60,bossBullet,transform,new Vector3(0,-1,0));
	}

	public void restoreBossCharger2(GameObject obj,float time){
		StartCoroutine(restoreEnemyBullet(obj,time,bossCharger2,transform));
	}
}
