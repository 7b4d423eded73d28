/*
 * Moves a coin group downward each physics step and deactivates it once it has passed below the
 * view. Deactivation lets the object be enabled again later. OnEnable then restores its speed and
 * direction.
 */
using UnityEngine;

public class CoinsMove : MonoBehaviour {
	//翻好的向下移动coins
	public float coinSpeed;
	public Vector3 coinDirection;
	private Vector2 screenRightTopPoint;

	/// <summary>
	/// Runs on every activation, so a reused object starts again at speed 5 moving down.
	/// </summary>
	private void OnEnable(){
		coinSpeed = 5.0f;
		coinDirection = Vector3.down;
	}

	// Use this for initialization
	void Start () {
		//获取屏幕右上角
		screenRightTopPoint = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height));
	}

	void FixedUpdate () {
		//如果正常游戏
		if (PlayerPrefs.GetInt ("IS_PLAYER_DESTROY") == 0) {
			transform.Translate (coinDirection * Time.deltaTime * coinSpeed);
		} 
		//如果玩家被撞毁，这时候物体沿y轴移动的速度调快
		else { 
			transform.Translate (Vector3.down * 5.0f * Time.deltaTime);
		}
		//如果物体移出下方视野边线，则取消激活
		if (transform.position.y < -screenRightTopPoint.y - 0.5f)	
			gameObject.SetActive (false);
	}
}
