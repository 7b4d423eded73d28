using UnityEngine;
using System.Collections;

/// <summary>
/// The bullet pool of minion kind 3: bullets pointing down, shared by every minion that fires from
/// it, which also brings their explosions back.
/// </summary>
public class MinionCharger3 : ChargerGeneral {

	public ArrayList minionCharger3;
	public GameObject minionBullet;

	void Awake () {
		minionCharger3 = initCharger(40,minionBullet,transform,new Vector3(0,-1,0));
	}

	public void restoreMinionCharger3(GameObject obj,float time){
		StartCoroutine(restoreEnemyBullet(obj,time,minionCharger3,transform));
	}

	public void restoreExplosionParticle3(GameObject explosion,float time,Transform owner){
		StartCoroutine(restoreExplosion(explosion,time,owner));
	}
}
