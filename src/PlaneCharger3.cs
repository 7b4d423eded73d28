/*
 * Keeps the skill bullet pool that Plane3 draws its five charge slots from. Awake picks the prefab
 * whose index equals CURRENT_PLANE_NO and takes its count from bulletsCount, so plane 2 gets 20
 * bullets. A handed-back bullet is polled every 0.3 s until it is inactive, then passed to
 * restoreBullet with this pool.
 */
using UnityEngine;
using System.Collections;

public class PlaneCharger3 : ChargerGeneral {
	public ArrayList planeCharger3;
	public GameObject[] planesBullet3;
	
	private int[] bulletsCount;
	private Vector3 bulletDirection;
	private Transform charger;
	
	// Use this for initialization
	void Awake () {
		planeCharger3 = new ArrayList();
		bulletsCount = new int[] {40,40,20};
		charger = this.transform;
		bulletDirection = new Vector3(0,1,0);
		
		initCharger();
	}
	
	public void restorePlaneCharger(GameObject obj,float time){
		StartCoroutine(restorePlaneBullet(obj,time));
	}
	public IEnumerator restorePlaneBullet(GameObject obj,float time){
		yield return new WaitForSeconds(time > 0 ? time : 0);
		if(obj.activeSelf == false){
			restoreBullet(obj,time,planeCharger3,charger);
		}else{
			StartCoroutine(restorePlaneBullet(obj,0.3f));
		}
	}
	
	void initCharger(){
		for (int i=0; i<planesBullet3.Length; i++) {
			if(i == PlayerPrefs.GetInt("CURRENT_PLANE_NO")){
				planeCharger3 = initCharger(bulletsCount[i], planesBullet3[i], charger, bulletDirection);
			}
		}
	}
}
