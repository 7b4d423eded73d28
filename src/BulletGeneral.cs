/*
 * Moves a bullet each physics step and hides it past the screen edges, or, for one tag, once the
 * player is flagged destroyed.
 */
using UnityEngine;

//这个脚本是通用的子弹生成脚本
public class BulletGeneral : MonoBehaviour {
	
	public float bulletSpeed;
	public Vector3 bulletDirection;
	
	private Vector2 screenRightTopPoint; //屏幕右上角的点
	
	void Start ()
	{
		//获取屏幕右上角的点
		screenRightTopPoint = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
	}
	
	//刷新子弹
	void FixedUpdate ()
	{
		if (gameObject.activeSelf) {
			transform.Translate(bulletDirection * Time.deltaTime * bulletSpeed);
		}
		
		//飞机死掉后，子弹hehe消失
		if (gameObject.tag == "SkillAttack3") {
			if(PlayerPrefs.GetInt ("IS_PLAYER_DESTROY") == 1){
				gameObject.SetActive(false);
			}
		}
		
		boundaryCheck ();
	}
	
	private void boundaryCheck()
	{
		// Bottom and left limits mirror the top-right corner, so with a corner at (5, 9) a bullet
		// hides beyond y ±10 or x ±6.
		if (transform.position.y > screenRightTopPoint.y + 1) {
			gameObject.SetActive(false);
		} else if (transform.position.y < - screenRightTopPoint.y - 1) {
			gameObject.SetActive(false);
		} else if (transform.position.x < -screenRightTopPoint.x - 1) {
			gameObject.SetActive(false);
		} else if (transform.position.x > screenRightTopPoint.x + 1) {
			gameObject.SetActive(false);
		}
	}
}
