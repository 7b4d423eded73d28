/*
 * On each activation, places the first four children one unit above, left of, below and right of
 * the centre. It then activates every child. The object needs at least four children.
 */
using UnityEngine;

//生成一个“田”组成的四个coin，激活“0”、“1”、“2”、“3”四个子物体，放在指定位置
public class FourCoins : MonoBehaviour {
	private void OnEnable(){
		transform.GetChild (0).transform.localPosition = new Vector3 (0, 1, 0);
		transform.GetChild (1).transform.localPosition = new Vector3 (-1, 0, 0);
		transform.GetChild (2).transform.localPosition = new Vector3 (0, -1, 0);
		transform.GetChild (3).transform.localPosition = new Vector3 (1, 0, 0);

		foreach (Transform child in this.transform)
			child.gameObject.SetActive (true);
	}
}
