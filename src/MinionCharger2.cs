using UnityEngine;
using System.Collections;

/// <summary>
/// The bullet pool of minion kind 2: bullets pointing down, shared by every minion that fires from
/// it, which also brings their explosions back.
/// </summary>
public class MinionCharger2 : ChargerGeneral {

	public ArrayList minionCharger2;
	public GameObject minionBullet;

	void Awake () {
		minionCharger2 = initCharger(40,minionBullet,transform,new Vector3(0,-1,0));
	}

	public void restoreMinionCharger2(GameObject obj,float time){
		StartCoroutine(restoreEnemyBullet(obj,time,minionCharger2,transform));
	}

	public void restoreExplosionParticle2(GameObject explosion,float time,Transform owner){
		StartCoroutine(restoreExplosion(explosion,time,owner));
	}
}
