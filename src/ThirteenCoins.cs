/*
 * Arranges thirteen child coins when the object is enabled. Positions are whole-number grid points
 * scaled by 1.3. They form a 3x3 block with one more coin two steps out in each direction, so the
 * shape is a diamond with a full centre. It then activates all children. The object needs at least
 * thirteen children.
 */
using UnityEngine;

//生成一个用13个coin拼成的一个“十字样式”
//激活“0”、“1”、“2”、“3”、“4”、“5”、“6”、“7”、“8”、“9”、“10”、“11”、“12”十三个子物体，放在指定的位置
public class ThirteenCoins : MonoBehaviour {
	private void OnEnable(){
		// Example: child 0 goes to (0, 2.6, 0) and child 12 goes to (2.6, 0, 0).
		transform.GetChild (0).transform.localPosition = new Vector3 (0, 2, 0) * 1.3f;
		transform.GetChild (1).transform.localPosition = new Vector3 (-1, 1, 0) * 1.3f;
		transform.GetChild (2).transform.localPosition = new Vector3 (0, 1, 0) * 1.3f;
		transform.GetChild (3).transform.localPosition = new Vector3 (1, 1, 0) * 1.3f;
		transform.GetChild (4).transform.localPosition = new Vector3 (-1, 0, 0) * 1.3f;
		transform.GetChild (5).transform.localPosition = new Vector3 (0, 0, 0) * 1.3f;
		transform.GetChild (6).transform.localPosition = new Vector3 (1, 0, 0) * 1.3f;
		transform.GetChild (7).transform.localPosition = new Vector3 (-1, -1, 0) * 1.3f;
		transform.GetChild (8).transform.localPosition = new Vector3 (0, -1, 0) * 1.3f;
		transform.GetChild (9).transform.localPosition = new Vector3 (1, -1, 0) * 1.3f;
		transform.GetChild (10).transform.localPosition = new Vector3 (0, -2, 0) * 1.3f;
		transform.GetChild (11).transform.localPosition = new Vector3 (-2, 0, 0) * 1.3f;
		transform.GetChild (12).transform.localPosition = new Vector3 (2, 0, 0) * 1.3f;

		foreach (Transform child in this.transform)
			child.gameObject.SetActive (true);
	}
}
