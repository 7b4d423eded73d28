/*
 * Keeps three pools of pre-made coin copies and puts each used coin back into its pool once it has
 * finished showing. Start clones the first grandchild of each of the first three children 20, 10
 * and 2 times, under that same child. The restoreCoins methods then poll a coin until it counts as
 * done, and re-parent and re-add it.
 */
using UnityEngine;
using System.Collections;

//控制3种硬币释放
public class CoinsGeneral : MonoBehaviour {
	///1-2-5 / 20-10-2
	public ArrayList Coins1;
	public ArrayList Coins2;
	public ArrayList Coins3;
	
	private GameObject coin1;
	private GameObject coin2;
	private GameObject coin3;
	
	private int coinsCount1;
	private int coinsCount2;
	private int coinsCount3;
	
	private Transform charger1;
	private Transform charger2;
	private Transform charger3;
	
	void Start () {
		//获取3种硬币
		coin1 = transform.GetChild(0).transform.GetChild(0).gameObject;
		coin2 = transform.GetChild(1).transform.GetChild(0).gameObject;
		coin3 = transform.GetChild(2).transform.GetChild(0).gameObject;
		//设置3种硬币数组
		Coins1 = new ArrayList();
		Coins2 = new ArrayList();
		Coins3 = new ArrayList();
		//设置3种硬币数量
		coinsCount1 = 20;
		coinsCount2 = 10;
		coinsCount3 = 2;
		//获取3种硬币charger
		charger1 = coin1.transform.parent.transform;
		charger2 = coin2.transform.parent.transform;
		charger3 = coin3.transform.parent.transform;
		//放置3种硬币数组中
		Coins1 = initCharger (coinsCount1, coin1, charger1);
		Coins2 = initCharger (coinsCount2, coin2, charger2);
		Coins3 = initCharger (coinsCount3, coin3, charger3);
	}
	
	//重新设置硬币数组及其他
	public void restoreCoins1(GameObject obj, float time)
	{
		StartCoroutine(restoreCoin1 (obj, time));
	}
	
	//重新设置硬币数组及其他
	public void restoreCoins2(GameObject obj, float time)
	{
		StartCoroutine(restoreCoin2 (obj, time));
	}
	
	//重新设置硬币数组及其他
	public void restoreCoins3(GameObject obj, float time)
	{
		StartCoroutine(restoreCoin3 (obj, time));
	}
	
	//重新设置硬币数组及其他(必须走完硬币内闪烁才放入数组)
	public IEnumerator restoreCoin1(GameObject obj, float time)
	{
		yield return new WaitForSeconds (time > 0 ? time : 0);
		// Coin 1 is done when the coin itself is inactive; otherwise this checks again every 0.5
		// seconds.
		if (!obj.activeSelf) {
			obj.transform.SetParent(charger1);
			Coins1.Add (obj);
		} else {
			StartCoroutine(restoreCoin1 (obj, 0.5f));
		}
	}
	
	//重新设置硬币数组及其他
	public IEnumerator restoreCoin2(GameObject obj, float time)
	{
		yield return new WaitForSeconds (time > 0 ? time : 0);
		// Coins 2 and 3 are done when their first child is inactive, and they are hidden here
		// before going back into the pool.
		if (!obj.transform.GetChild (0).gameObject.activeSelf) {
			obj.SetActive(false);
			obj.transform.SetParent(charger2);
			Coins2.Add (obj);
		} else {
			StartCoroutine(restoreCoin2 (obj, 0.5f));
		}
	}
	
	//重新设置硬币数组及其他
	public IEnumerator restoreCoin3(GameObject obj, float time)
	{
		yield return new WaitForSeconds (time > 0 ? time : 0);
		if (!obj.transform.GetChild (0).gameObject.activeSelf) {
			obj.SetActive(false);
			obj.transform.SetParent(charger3);
			Coins3.Add (obj);
		} else {
			StartCoroutine(restoreCoin3 (obj, 0.5f));
		}
	}
	
	//初始化硬币容器
	private ArrayList initCharger(int count, GameObject coin, Transform parent)
	{
		ArrayList charger = new ArrayList();
		for (int i = 0; i < count; i++) {
			// The template stays where it is and is never added, so each pool holds only its
			// copies.
			GameObject theCoin = Instantiate(coin);
			theCoin.transform.SetParent(parent);
			charger.Add(theCoin);
		}
		return charger;
	}	
}
