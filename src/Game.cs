/*
 * Runs enemy spawning for a level through a self-rescheduling Invoke chain. It pre-builds five
 * pools of 30 minions and a queue of three bosses in one of six random orders. Each spawned enemy
 * moves under usingEnemies, and a coroutine returns it to its pool once it is inactive. When a
 * boss is due, the chain spawns the boss and stops, and Update restarts it once BOSS_BE_KILLED is
 * set. State is shared with other scripts through PlayerPrefs flags.
 */
using UnityEngine;
using System.Collections;

//总游戏控制脚本
public class Game : MonoBehaviour {
	public GameObject Sounds;
	public GameObject usingEnemies;				//场景上的怪物
	public GameObject boss;						//Boss放置位置
	public GameObject minion1;					//小怪放置位置
	public GameObject minion2;
	public GameObject minion3;
	public GameObject minion4;
	public GameObject minion5;
		
	private int numOfMinionsOneKinds = 30;
	private int lastXNo;
	private float showRate1,showRate2,showRate3,showRate4,showRate5;			//刷新怪物概率
	private float spawnTime;													//刷新怪物的时间
	private float bossShowThreshold;												//boss刷新的时间
	private int bossOrder;														//boss刷新次序																		
	private bool isBossReady;													//boss准备好
	/// <summary>
	/// Set when a minion spawns and cleared only by generateBoss; while it is false, Update
	/// restarts the spawn chain once BOSS_BE_KILLED is 1.
	/// </summary>
	private bool oneTime;														//one time
	
	private ArrayList minionsSet1, minionsSet2, minionsSet3, minionsSet4, minionsSet5;		//按概率五组怪物
	private ArrayList Bosses;																//boss
	private GameDataController mainGameData;
	/// <summary>
	/// Stays 0 until Update sees a boss kill, so boss timing counts from game start at first and
	/// from each kill afterwards.
	/// </summary>
	[HideInInspector] public float lastBossTime;
	private Vector2 screenRightTopPoint;
	
	void Awake()
	{
		// generateSingleEnemy keeps rescheduling itself while this stays 0.
		PlayerPrefs.SetInt ("IS_GAME_BEGIN", 0);
	}
	
	void Start ()
	{
		//获取屏幕右上角的错标
		screenRightTopPoint = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		//获取主控制
		mainGameData = Camera.main.transform.GetComponent<GameDataController> ();
		if (PlayerPrefs.GetInt ("SOUND_ON_OR_OFF") == 1) {
			Sounds.SetActive(false);
		}
		PlayerPrefs.SetInt ("BOSS_BE_KILLED", 0);
		//按概率怪物列表
		minionsSet1 = new ArrayList();
		minionsSet2 = new ArrayList();
		minionsSet3 = new ArrayList();
		minionsSet4 = new ArrayList();
		minionsSet5 = new ArrayList();
		//初始化碰撞怪物
		initEnemies ();
		// The first boss waits on a 30-second threshold; generateBoss raises it to 60 for later
		// ones.
		bossShowThreshold = 30;
		// Must exist before initAndRandomBoss adds to it, as the minion lists must exist before
		// initEnemies.
		Bosses = new ArrayList();
		isBossReady = false;
		oneTime = false;
		
		//随机一个boss顺序，一共有六种
		bossOrder = Random.Range(0, 6);
		//随机布置boss
		initAndRandomBoss (bossOrder);
		
		//开启游戏中的刷新怪物
		chooseSpawnTime ();
		Invoke ("generateSingleEnemy",spawnTime);
		
		AdPlugin.loadBannerAd();
		AdPlugin.loadInterstitialAd();
		Debug.Log ("ad init");
	}
	
	void Update ()
	{
		if (PlayerPrefs.GetInt ("BOSS_BE_KILLED") == 1 && oneTime == false) {
			Invoke ("generateSingleEnemy", spawnTime);
			oneTime = true;
			// Restarting the boss timer here makes the next boss due 60 seconds after this kill is
			// noticed.
			lastBossTime = Time.time;
		}
	}
	
	//刷新怪物
	private void generateSingleEnemy()
	{
		// Before the game begins this only waits and retries; once the player is flagged
		// destroyed, or if any pool is empty, nothing spawns and no next call is scheduled.
		if (PlayerPrefs.GetInt ("IS_GAME_BEGIN") == 0) {
			Invoke ("generateSingleEnemy", spawnTime);
		} else {
			if(PlayerPrefs.GetInt ("IS_PLAYER_DESTROY") != 1)
			{
				//保证刷新两个怪物之间不重叠
				if(minionsSet1.Count > 0 && minionsSet2.Count > 0 && minionsSet3.Count > 0 && 
				   minionsSet4.Count > 0 && minionsSet5.Count > 0)	
				{
					oneTime = true;
					
					// With a corner x of 7.8, halfHorizon is 3 and the column is drawn from -3 to
					// 1, shifted by one if it repeats the last; column -3 gives X = -6.8 on a
					// 2.6-wide grid.
					int halfHorizon = (int)(screenRightTopPoint.x / 2.6f);
					int newXNo = Random.Range(-halfHorizon, halfHorizon - 1);
					if(newXNo == lastXNo)
					{
						newXNo += 1;
					}
					lastXNo = newXNo;
					float Xposition = newXNo * 2.6f + 1;													
					// Y is 0 to 2 units above the top edge, so minions enter from off screen.
					float Yposition = Random.Range (0.0f, 2.0f) + screenRightTopPoint.y;					
					
					//随机一个数5(包括几率--很高的)
					int setNo = randomSetNum(Random.Range(0,100));
					//从随机数选择怪物集合
					ArrayList theMinionSet = chooseMinionSet (setNo);
					//从集合里面取出第一个怪物
					GameObject newMinion = theMinionSet[0] as GameObject;
					//给怪物定位置
					newMinion.transform.position = new Vector3 (Xposition, Yposition, 0);
					//放到控制下场景控制怪物下面
					newMinion.transform.SetParent(usingEnemies.transform);
					//重新启动怪物
					newMinion.SetActive(true);
					
					//在原来的集合删除该怪物
					removeUsedMinionFromSet (setNo);
					//将怪物重新放回原来集合
					StartCoroutine(restoreMinion (setNo, newMinion, 1.0f));
					
					chooseSpawnTime ();
					checkIfBossReady ();
					// After each spawn the chain either schedules the next minion or, once the
					// boss is due, spawns the boss and stops until Update restarts it.
					if (isBossReady == false) {
						Invoke ("generateSingleEnemy", spawnTime);
					} else {
						generateBoss ();
					}
				}
			}
		}
	}
	
	//生成boss
	private void generateBoss()
	{
		if (Bosses.Count != 0) {
			GameObject newBoss = Bosses [0] as GameObject;
			float Xposition = 0;
			float Yposition = 0 + screenRightTopPoint.y;
			newBoss.transform.position = new Vector3 (Xposition, Yposition + 2, 0);

			newBoss.transform.SetParent(usingEnemies.transform);
			newBoss.SetActive (true);
			Bosses.RemoveAt (0);
			
			// Clearing the kill flag and oneTime lets Update restart minion spawns only after
			// BOSS_BE_KILLED is next set to 1.
			PlayerPrefs.SetInt ("BOSS_BE_KILLED", 0);
			isBossReady = false;
			oneTime = false;
			bossShowThreshold = 60;
			
			// restoreBoss requeues the boss at the back once inactive, so the three bosses cycle
			// in their chosen order.
			StartCoroutine(restoreBoss (newBoss, 3.0f));

		}
	}
	
	//是否刷新boss
	private void checkIfBossReady()
	{
		if (Time.time > lastBossTime + bossShowThreshold) {
			isBossReady = true;
		}
	}
	
	IEnumerator restoreBoss(GameObject obj, float time)
	{
		yield return new WaitForSeconds (time > 0 ? time : 0);
		if (!obj.activeSelf) {
			obj.transform.SetParent(boss.transform);
			Bosses.Add (obj);
		} else {
			StartCoroutine(restoreBoss (obj, 2.0f));
		}
	}
	
	IEnumerator restoreMinion(int mSet, GameObject obj, float time)
	{
		yield return new WaitForSeconds (time > 0 ? time : 0);
		// An inactive minion goes back under its template's parent and to the back of its set; an
		// active one is rechecked every second.
		if (!obj.activeSelf) {
			if (mSet == 0) {
				obj.transform.SetParent(minion1.transform.parent);
				minionsSet1.Add (obj);
			} else if (mSet == 1) {
				obj.transform.SetParent(minion2.transform.parent);
				minionsSet2.Add (obj);
			} else if (mSet == 2) {
				obj.transform.SetParent(minion3.transform.parent);
				minionsSet3.Add (obj);
			} else if (mSet == 3) {
				obj.transform.SetParent(minion4.transform.parent);
				minionsSet4.Add (obj);
			} else if (mSet == 4) {
				obj.transform.SetParent(minion5.transform.parent);
				minionsSet5.Add (obj);
			}
		} else {
			StartCoroutine(restoreMinion (mSet, obj, 1.0f));
		}
	}
	
	private void removeUsedMinionFromSet(int nSet)
	{
		if (nSet == 0) {
			minionsSet1.RemoveAt (0);
		} else if (nSet == 1) {
			minionsSet2.RemoveAt (0);
		} else if (nSet == 2) {
			minionsSet3.RemoveAt (0);
		} else if (nSet == 3) {
			minionsSet4.RemoveAt (0);
		} else if (nSet == 4) {
			minionsSet5.RemoveAt (0);
		}
	}
	
	private ArrayList chooseMinionSet(int num)
	{
		// Returns the pool itself, so the caller's removal changes the pool; an index outside 0 to
		// 4 gives a new empty list.
		ArrayList theMinionSet = new ArrayList();
		if (num == 0) {
			theMinionSet = minionsSet1;
		} else if (num == 1) {
			theMinionSet = minionsSet2;
		} else if (num == 2) {
			theMinionSet = minionsSet3;
		} else if (num == 3) {
			theMinionSet = minionsSet4;
		} else if (num == 4) {
			theMinionSet = minionsSet5;
		}
		return theMinionSet;
	}
	
	/// <summary>
	/// Rates are read fresh on each roll and tested from set 5 down to set 1, so they act as rising
	/// cumulative bounds on a 0 to 99 roll. With set 5 to set 1 rates of 5, 15, 35, 60 and 100, a
	/// roll of 20 gives index 2. A roll at or above every threshold also gives 0.
	/// </summary>
	private int randomSetNum(int roll)
	{
		chooseShowMinionRate ();
		int theSetIndex = 0;
		
		if (roll < showRate5) {
			theSetIndex = 4;
		} else if(roll < showRate4)
		{
			theSetIndex = 3;
		}else if(roll < showRate3){
			theSetIndex = 2;
		}else if(roll < showRate2){
			theSetIndex = 1;
		}else if(roll < showRate1){
			theSetIndex = 0;
		}
		
		return theSetIndex;
	}
	
	private void chooseShowMinionRate()
	{
		showRate1 = mainGameData.readDataForLevel ((int)GameDataFile.MinionInGame, 1, (int)MinionAttribute.ShowRate);
		showRate2 = mainGameData.readDataForLevel ((int)GameDataFile.MinionInGame, 2, (int)MinionAttribute.ShowRate);
		showRate3 = mainGameData.readDataForLevel ((int)GameDataFile.MinionInGame, 3, (int)MinionAttribute.ShowRate);
		showRate4 = mainGameData.readDataForLevel ((int)GameDataFile.MinionInGame, 4, (int)MinionAttribute.ShowRate);
		showRate5 = mainGameData.readDataForLevel ((int)GameDataFile.MinionInGame, 5, (int)MinionAttribute.ShowRate);
	}
	
	private void chooseSpawnTime(){
		// Spawn delay is baseTime plus a random 0 to randomTime seconds.
		float baseTime = mainGameData.readDataForLevel ((int)GameDataFile.LevelInGame, 1, (int)LevelAttribute.SpawnTime);
		float randomTime = mainGameData.readDataForLevel ((int)GameDataFile.LevelInGame, 1, (int)LevelAttribute.RandomSpawnTime);
		spawnTime = baseTime + Random.Range (0.0f, randomTime);
	}
	
	private void initAndRandomBoss(int nBoss)
	{
		GameObject boss1 = boss.transform.GetChild (0).gameObject;
		GameObject boss2 = boss.transform.GetChild (1).gameObject;
		GameObject boss3 = boss.transform.GetChild (2).gameObject;
		boss1.SetActive (false);
		boss2.SetActive (false);
		boss3.SetActive (false);
		// Each case adds one of the six orderings of the three bosses.
		switch (nBoss) {
		case 0: //012
			Bosses.Add (boss1);
			Bosses.Add (boss2);
			Bosses.Add (boss3);
			break;
		case 1: //021
			Bosses.Add (boss1);
			Bosses.Add (boss3);
			Bosses.Add (boss2);
			break;
		case 2: //102
			Bosses.Add (boss2);
			Bosses.Add (boss1);
			Bosses.Add (boss3);
			break;
		case 3: //120
			Bosses.Add (boss2);
			Bosses.Add (boss3);
			Bosses.Add (boss1);
			break;
		case 4: //201
			Bosses.Add (boss3);
			Bosses.Add (boss1);
			Bosses.Add (boss2);
			break;
		case 5: //210
			Bosses.Add (boss3);
			Bosses.Add (boss2);
			Bosses.Add (boss1);
			break;
		}
	}
	
	private void initEnemies()
	{
		// Builds 30 copies of each of the five templates under the template's own parent at scale
		// 8, 8, 1; the templates themselves are never pooled.
		for(int i = 0; i < numOfMinionsOneKinds; i++)
		{
			GameObject minionS1 = Instantiate(minion1);
			GameObject minionS2 = Instantiate(minion2);
			GameObject minionS3 = Instantiate(minion3);
			GameObject minionS4 = Instantiate(minion4);
			GameObject minionS5 = Instantiate(minion5);
			
			minionS1.transform.SetParent(minion1.transform.parent);
			minionS2.transform.SetParent(minion2.transform.parent);
			minionS3.transform.SetParent(minion3.transform.parent);
			minionS4.transform.SetParent(minion4.transform.parent);
			minionS5.transform.SetParent(minion5.transform.parent);
			
			minionS1.transform.localScale = new Vector3(8f, 8f, 1f);
			minionS2.transform.localScale = new Vector3(8f, 8f, 1f);
			minionS3.transform.localScale = new Vector3(8f, 8f, 1f);
			minionS4.transform.localScale = new Vector3(8f, 8f, 1f);
			minionS5.transform.localScale = new Vector3(8f, 8f, 1f);
						
			minionsSet1.Add(minionS1);
			minionsSet2.Add(minionS2);
			minionsSet3.Add(minionS3);
			minionsSet4.Add(minionS4);
			minionsSet5.Add(minionS5);
		}
	}

}
