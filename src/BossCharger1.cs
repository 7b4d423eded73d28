using UnityEngine;
using System.Collections;

/// <summary>
/// The boss fan's bullet pool: bullets pointing down, enough for several six-bullet volleys in the
/// air at once. It also brings the boss explosion back.
/// </summary>
public class BossCharger1 : ChargerGeneral {

	public ArrayList bossCharger1;
	public GameObject bossBullet;

	void Awake () {
		bossCharger1 = initCharger(90,bossBullet,transform,new Vector3(0,-1,0));
	}

	public void restoreBossCharger1(GameObject obj,float time){
		StartCoroutine(restoreEnemyBullet(obj,time,bossCharger1,transform));
	}

	public void restoreBossExplosionParticle(GameObject explosion,float time,Transform owner){
		StartCoroutine(restoreExplosion(explosion,time,owner));
	}
}
