using UnityEngine;
using System.Collections;

public class ChargerGeneral : MonoBehaviour {
	
	/// <summary>
	/// One list is shared by every call, so each initCharger call adds to the bullets made by
	/// earlier calls.
	/// </summary>
	private ArrayList charger = new ArrayList();

	//初始化子弹冲洗
	public ArrayList initCharger(int count, GameObject bullet, Transform parent, Vector3 direction)
	{
		for (int i = 0; i < count; i++) {
			GameObject theBullet = Instantiate(bullet);
			theBullet.transform.SetParent(parent);
			theBullet.transform.localScale = new Vector3(8f, 8f, 1f);
			theBullet.GetComponent<BulletGeneral>().bulletDirection = direction;
			charger.Add(theBullet);
		}
		return charger;
	}
	
	//把子弹放置重新放入charger并设置到原来父容器，把单词释放次序也设置到数组最后
	public void restoreBullet(GameObject obj, float time, ArrayList pool, Transform parent)
	{
		obj.transform.SetParent(parent);
		pool.Add(obj);
	}

	/// <summary>
	/// Waits until the bullet is inactive, checking again every 0.3 s, then hands it back to the
	/// pool.
	/// </summary>
	public IEnumerator restoreEnemyBullet(GameObject obj, float time, ArrayList pool, Transform parent)
	{
		yield return new WaitForSeconds(time > 0 ? time : 0);
		if (obj.activeSelf == false) {
			restoreBullet(obj, time, pool, parent);
		} else {
			StartCoroutine(restoreEnemyBullet(obj, 0.3f, pool, parent));
		}
	}

	/// <summary>
	/// After the explosion has played it goes back under the enemy it came from as the last child,
	/// where the enemy's OnEnable looks it up again.
	/// </summary>
	public IEnumerator restoreExplosion(GameObject explosion, float time, Transform owner)
	{
		yield return new WaitForSeconds(time > 0 ? time : 0);
		explosion.GetComponent<ParticleSystem>().Stop();
		explosion.transform.SetParent(owner);
		explosion.transform.localPosition = Vector3.zero;
	}
}
