/*
 * Owns the player object that holds the plane children. It activates the chosen plane, shows the
 * start tips, moves with the dragged finger, and pulls in and counts coins. Start sets
 * IS_PLAYER_DESTROY to 0. When a plane calls planeOver, it sets the flag to 1, saves the score,
 * and after 0.5 s shows the game-over panel and destroys this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	public GameObject tipPanel1;
	public GameObject tipPanel2;
	public GameObject gameOverPanel;
	public GameObject whiteFlash;
	public GameObject explosionEffect;

	public ParticleSystem skillAttack;

	public AudioSource explosionSound;
	public AudioSource scoreSound;

	public Text coinsText;
	public Text milesText;

	private bool oneTime = false;		//用来解决是不是第一次进入关卡

	private IEnumerator stopTip1;
	private IEnumerator stopTip2;
	
	private GameObject[] planes;

	/// <summary>
	/// Clamping uses the negation of this point as the bottom-left, which holds only while the
	/// camera is centred on the origin.
	/// </summary>
	private Vector2 screenRightTopPoint;				//屏幕右上角和左下角点的世界坐标

	/// <summary>
	/// This is the finger-to-plane offset, kept so that dragging does not snap the plane under the
	/// finger.
	/// </summary>
	private Vector3 offsetPosition;
	private Vector3 coinDirection;

	// Use this for initialization
	void Start () {
		screenRightTopPoint = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width,Screen.height));

		PlayerPrefs.SetInt("IS_PLAYER_DESTROY",0);				//用来给其他子弹指示游戏
		initPlanes();
		
		explosionEffect.SetActive(false);
		whiteFlash.SetActive(false);
		skillAttack.Stop();
		oneTime = false;

		tipPanel1.SetActive(true);

	}
	
	// Update is called once per frame
	void Update () {
		if(oneTime == false){
			showHelpTips();
		}
		getInputMoveItem();
		// Release plays the particle in getInputMoveItem, so after destruction it is stopped again
		// in the same frame.
		if(PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1){
			skillAttack.Stop();
		}
	}
	
	public void planeOver(){
		PlayerPrefs.SetInt("IS_PLAYER_DESTROY",1);
		explosionSound.Play();
		Camera.main.transform.GetComponent<ShakeCamera>().PlayShake();

		whiteFlash.transform.position = this.gameObject.transform.position;
		whiteFlash.SetActive(true);

		explosionEffect.transform.position = this.transform.position;
		explosionEffect.SetActive(true);

		// int.Parse throws if milesText is not a plain integer, which would skip the score save
		// and the scheduled gameOver.
		int thisScore = int.Parse(milesText.text);
		PlayerPrefs.SetInt("CURRENT_SCORE",thisScore);
		int bestScore = PlayerPrefs.GetInt("BEST_SCORE");
		if(thisScore > bestScore){
			PlayerPrefs.SetInt("BEST_SCORE",thisScore);
		}
		// gameOver runs 0.5 s later and destroys this object together with its plane children.
		Invoke("gameOver",0.5f);
	}
	
	//游戏结束
	void gameOver(){		
		gameOverPanel.SetActive(true);
		AdPlugin.showBannerAd();
		Destroy(this.gameObject);
	}
	
	//吃金币飞向飞机
	void OnTriggerStay2D(Collider2D col) {
		// On each physics step while a coin overlaps, it is steered at speed 16 toward the plane.
		// Once it is within 0.5 on both axes, it is hidden and CURRENT_COINS goes up by one.
		if(col.gameObject.tag == "coin"){
			findPlayerDirection(col.transform.position);

			col.GetComponent<CoinsMove>().coinSpeed = 16;
			col.GetComponent<CoinsMove>().coinDirection = coinDirection;
			float xOffset = Mathf.Abs(col.transform.position.x - this.transform.position.x);
			float yOffset = Mathf.Abs(col.transform.position.y - this.transform.position.y);
			if(xOffset < 0.5 && yOffset < 0.5){
				scoreSound.Play();

				col.gameObject.SetActive(false);

				int currentCoins = PlayerPrefs.GetInt("CURRENT_COINS");
				currentCoins++;
				PlayerPrefs.SetInt("CURRENT_COINS",currentCoins);
				coinsText.text = string.Empty + currentCoins;
			}
		}
	}
	
	//根据吸引的金币和飞机中心来确定吸引方向
	void findPlayerDirection(Vector3 coinPosition){
		// After destruction, coins move straight up; otherwise the direction is normalized to
		// length 1.
		if(PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1){
			coinDirection = new Vector3(0,1,0);
		}else{
			float xOffset = transform.position.x - coinPosition.x;
			float yOffset = transform.position.y - coinPosition.y;
			coinDirection = new Vector3(xOffset,yOffset,0).normalized;
		}
	}
	
	IEnumerator stopShowHelpTips(GameObject obj,float time){
		yield return new WaitForSeconds(time > 0 ? time : 0);
		// The first tip coroutine to finish while panel 2 is visible starts the game and records
		// lastBossTime. A later one finds the panel hidden and stops both coroutines.
		if(obj.activeSelf == true){
			obj.SetActive(false);
			oneTime = true;
			PlayerPrefs.SetInt("IS_GAME_BEGIN",1);
			Camera.main.transform.GetComponent<Game>().lastBossTime = Time.time;
		}else{
			StopCoroutine(stopTip1);
			StopCoroutine(stopTip2);
		}
	}
	
	void showHelpTips(){
		if(Input.touchCount > 0){
			Touch touch = Input.touches[0];
			// The first touch swaps the panels and hides panel 2 after 3 s; releasing sooner hides
			// it at once through a zero-delay coroutine.
			if(touch.phase == TouchPhase.Began){
				tipPanel1.SetActive(false);
				tipPanel2.SetActive(true);
				stopTip1 = stopShowHelpTips(tipPanel2,3.00f);
				StartCoroutine(stopTip1);
			}else if(touch.phase == TouchPhase.Moved){		
			}else if(touch.phase == TouchPhase.Ended){
				StopCoroutine(stopTip1);
				stopTip2 = stopShowHelpTips(tipPanel2,0);
				StartCoroutine(stopTip2);
			}
		}
	}
	
	void getInputMoveItem(){
		if(Input.touchCount > 0){
			Touch touch = Input.touches [0];
			if(touch.phase == TouchPhase.Began){
				skillAttack.Stop();
				refreshOffsetPosition();
			}else if(touch.phase == TouchPhase.Moved){
				// Each axis is clamped to the screen, then the offset is refreshed so the plane
				// follows the finger back at once. For example, with a right edge of 2.8, a push
				// to 3.5 leaves the plane at 2.8.
				this.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) - offsetPosition;
				if(this.transform.position.x < -screenRightTopPoint.x){
					this.transform.position = new Vector3(-screenRightTopPoint.x,this.transform.position.y,this.transform.position.z);
					refreshOffsetPosition();
				}else if(this.transform.position.x > screenRightTopPoint.x){
					this.transform.position = new Vector3(screenRightTopPoint.x,this.transform.position.y,this.transform.position.z);
					refreshOffsetPosition();
				}
				if(this.transform.position.y < -screenRightTopPoint.y){
					this.transform.position = new Vector3(this.transform.position.x,-screenRightTopPoint.y,this.transform.position.z);
					refreshOffsetPosition();
				}else if(this.transform.position.y > screenRightTopPoint.y){
					this.transform.position = new Vector3(this.transform.position.x,screenRightTopPoint.y,this.transform.position.z);
					refreshOffsetPosition();
				}
			}else if(touch.phase == TouchPhase.Ended){
				skillAttack.transform.position = this.transform.position;
				skillAttack.Play();
			}
		}
	}
	
	//刷新偏移值
	void refreshOffsetPosition(){														
		Touch touch = Input.touches [0];
		float x = Camera.main.ScreenToWorldPoint(touch.position).x - this.transform.position.x;
		float y = Camera.main.ScreenToWorldPoint(touch.position).y - this.transform.position.y;
		offsetPosition = new Vector3(x,y,-10);
	}
	
	//初始化飞机
	void initPlanes(){
		// Only the child whose index equals CURRENT_PLANE_NO stays active; a number outside the
		// child range leaves every plane hidden.
		int count = transform.childCount;
		planes = new GameObject[count];
		for (int i=0;i<count;i++) {
			planes[i] = transform.GetChild(i).gameObject;
			if(PlayerPrefs.GetInt("CURRENT_PLANE_NO") == i){
				planes[i].SetActive(true);
			}else{
				planes[i].SetActive(false);
			}
		}
	}
}
