using UnityEngine;
using System.Collections;

public class ChargerGeneral : MonoBehaviour {
	
	/// <summary>
	/// One list is shared by every call, so each initCharger call adds to the bullets made by
	/// earlier calls.
	/// </summary>
	private ArrayList charger = new ArrayList();

	//初始化子弹冲洗
	public ArrayList initCharger(int co, GameObject bu, Transform pa, Vector3 di)
	{
		for (int i = 0; i < co; i++) {
			GameObject theBullet = Instantiate(bu);
			theBullet.transform.SetParent(pa);
			theBullet.transform.localScale = new Vector3(8f, 8f, 1f);
			theBullet.GetComponent<BulletGeneral>().bulletDirection = di;
			charger.Add(theBullet);
		}
		return charger;
	}
	
	//把子弹放置重新放入charger并设置到原来父容器，把单词释放次序也设置到数组最后
	public void restoreBullet(GameObject obj, float time, ArrayList ar, Transform pa)
	{
		obj.transform.SetParent(pa);
		ar.Add(obj);
	}
}
