using UnityEngine;
using System.Collections;

/// <summary>
/// The bullet pool of minion kind 1: bullets pointing down, shared by every minion that fires from
/// it, which also brings their explosions back.
/// </summary>
public class MinionCharger1 : ChargerGeneral {

	public ArrayList minionCharger1;
	public GameObject minionBullet;

	void Awake () {
		minionCharger1 = initCharger(40,minionBullet,transform,new Vector3(0,-1,0));
	}

	public void restoreMinionCharger1(GameObject obj,float time){
		StartCoroutine(restoreEnemyBullet(obj,time,minionCharger1,transform));
	}

	public void restoreExplosionParticle1(GameObject explosion,float time,Transform owner){
		StartCoroutine(restoreExplosion(explosion,time,owner));
	}
}
