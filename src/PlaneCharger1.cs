/*
 * Keeps the main-shot bullet pool that Plane3 uses. Awake fills planeCharger1 with 10 bullets.
 * restorePlaneCharger waits, then polls every 0.3 s until the bullet is inactive and passes it to
 * restoreBullet with this pool and transform.
 */
using UnityEngine;
using System.Collections;

public class PlaneCharger1 : ChargerGeneral {

	public ArrayList planeCharger1;
	public GameObject[] planesBullet1;

	private int bulletsCount;
	private Vector3 bulletDirection;
	private Transform charger;

	// Use this for initialization
	void Awake () {
		planeCharger1 = new ArrayList();
		bulletsCount = 10;
		charger = this.transform;
		bulletDirection = new Vector3(0,1,0);

		initCharger();
	}
	
	//单独设置控制该子弹返回容器
	public void restorePlaneCharger(GameObject obj,float time){											
		StartCoroutine(restorePlaneBullet(obj,time));
	}
	
	public IEnumerator restorePlaneBullet(GameObject obj,float time){
		yield return new WaitForSeconds(time > 0 ? time : 0);
		if(obj.activeSelf == false){
			restoreBullet(obj,time,planeCharger1,charger);
		}else{
			StartCoroutine(restorePlaneBullet(obj,0.3f));
		}
	}

	//根据实际飞机改变子弹类型及数量
	void initCharger(){
		// Only plane numbers 0 and 2 fill the pool, with prefab 0 or prefab 1; any other number
		// leaves it empty.
		if(PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 0){
			planeCharger1 = initCharger(bulletsCount,planesBullet1[0],charger,bulletDirection);
		}else if(PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 2){
			planeCharger1 = initCharger(bulletsCount,planesBullet1[1],charger,bulletDirection);
		}
	}
}
