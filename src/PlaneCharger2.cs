/*
 * Keeps the pool for Plane3's small-ball shot, set up with direction (0,-1,0). Awake fills it by
 * CURRENT_PLANE_NO: plane 0 gets 40 bullets of prefab 0, plane 2 gets 20 of prefab 1, and any
 * other number leaves it empty. A handed-back bullet is polled every 0.3 s until it is inactive,
 * then passed to restoreBullet.
 */
using UnityEngine;
using System.Collections;

public class PlaneCharger2 : ChargerGeneral {
	public ArrayList planeCharger2;
	public GameObject[] planesBullet2;
	
	private int[] bulletsCount;
	private Vector3 bulletDirection;
	private Transform charger;
	
	// Use this for initialization
	void Awake () {
		planeCharger2 = new ArrayList();
		bulletsCount = new int[] {40,20};
		charger = this.transform;
		bulletDirection = new Vector3(0,-1,0);
		
		initCharger();
	}
	
	public void restorePlaneCharger(GameObject obj,float time){
		StartCoroutine(restorePlaneBullet(obj,time));
	}
	
	public IEnumerator restorePlaneBullet(GameObject obj,float time){
		yield return new WaitForSeconds(time > 0 ? time : 0);
		if(obj.activeSelf == false){
			restoreBullet(obj,time,planeCharger2,charger);
		}else{
			StartCoroutine(restorePlaneBullet(obj,0.3f));
		}
	}
	
	void initCharger(){
		if(PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 0){
			planeCharger2 = initCharger(bulletsCount[0],planesBullet2[0],charger,bulletDirection);
		}else if(PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 2){
			planeCharger2 = initCharger(bulletsCount[1],planesBullet2[1],charger,bulletDirection);
		}
	}
}
