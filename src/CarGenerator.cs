/*
 * Spawns enemy cars 40 units ahead of this object whenever Reset.length passes a randomly spaced
 * mark. Difficulty rises every moveLenPerLevel of Reset.Length: the spacing shrinks toward
 * maxDensity and more of the cars array unlocks. After three seconds below speedThreshold, a car
 * also appears behind the player. A helicopter cycle repeats: a warning that pauses traffic, boss
 * mode after two seconds, a helicopter after five, and a new cycle heliInterval seconds after a
 * spawned helicopter is gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarGenerator : MonoBehaviour
{
	public float startDensity = 3;//単位距離に存在する敵車の数
	public float maxDensity = 1.5f;
	public float wide = 7.5f;
	
	private int presentLevel;
	private float presentDensity;
	
	//生成する敵車
	public Enemy[] cars;//生成する敵車のプレハブ
	
	[System.Serializable]
	public class Enemy
	{
		public GameObject prefab;
		public bool generateDuringBoss = true;
	}
	
	private float nextRandom;//次に次の敵車が生成する距離
	
	//ヘリコプターのパラメーター
	public GameObject[] helicopters;//ヘリコプターのプレハブ
	public float heliInterval = 60;
	
	//カウントダウンと強制的に車を生成するパラメーター
	public float speedThreshold = 20;
	
	public GUISkin skin;
	
	public bool testMode = false;
	
	void Start()
	{
		MoveLengthInit ();
		presentDensity = startDensity;
		if(highLevel)
		{
			presentDensity = maxDensity;
			presentLevel = 30;
		}
		nextRandom = CalNextRandom();
		Invoke("StartHelicopter",heliInterval);
	}
	
	float CalNextRandom()
	{
		// Example: with presentDensity 3, the next spawn comes 120 to 180 length units past the
		// current Reset.length.
		return Reset.length + presentDensity * Random.Range(0.8f, 1.2f) * 50;
	}
	
	//ボスモードのカウントダウン
	void StartHelicopter()
	{
		heliWarning = true;
		Invoke("GenerateHelicopter", 5);
		Invoke("EnterSpecialMode",2);
	}
	
	//ボスモードを開始する
	void EnterSpecialMode()
	{
		PlayerCar.Instance.SpecialMode = true;
	}

	private GameObject presentHeli;
	private bool heliStart;

	//ヘリコプターを生成する
	void GenerateHelicopter()
	{
		if(helicopters == null || helicopters.Length == 0) {
			// With no helicopter to send, the warning and boss mode end so traffic comes again.
			heliWarning = false;
			PlayerCar.Instance.SpecialMode = false;
			return ;
		}

		// The index follows difficulty: it is 0 at startDensity and the last prefab at maxDensity.
		// For example, three prefabs at halfway density give (int)(2*0.5) = 1.
		int heliIndex = (int)((helicopters.Length - 1) * (startDensity - presentDensity) / (startDensity - maxDensity));

		InstantiateHelicopter (helicopters [heliIndex]);
	}
	
	void InstantiateHelicopter(GameObject prefab)
	{
		if(prefab && PlayerCar.Instance) {
			heliStart = true;

			presentHeli = Instantiate(prefab,PlayerCar.Instance.transform.position + Vector3.forward * 50 + Vector3.up * 5, new Quaternion(0,0,0,0))as GameObject;
		}

		// The warning ends even when nothing was created, and heliStart then stays false, so
		// Update does not start a new cycle.
		heliWarning = false;
	}

	public bool highLevel;
	
	bool countingDown;
	float countingDownStart;
	
	bool heliWarning;
	
	void Update()
	{
		MoveLengthUpdate ();

		//生成する距離が来たら、敵車を作る
		if(nextRandom < Reset.length && !heliWarning){
			Vector3 pos = new Vector3(Mathf.Clamp(transform.position.x + Random.Range(-3,3), -wide, wide),transform.position.y,transform.position.z + 40);
			RandomEnemy(pos);
			nextRandom = CalNextRandom ();
		}
		
		//速さが遅くなったら、カウントダウンを開始する
		if(countingDown){
			// Getting back above the threshold cancels the countdown with no spawn. Otherwise,
			// after 3 seconds a car appears 50 units behind the player, except in testMode.
			if(PlayerCar.Instance && PlayerCar.Instance.PresentSpeed > speedThreshold){
				countingDown = false;
			} else if(countingDownStart + 3 < Time.time){
				countingDown = false;
				//カウントダウンが終わったら、車を生成する
				if(!testMode){
					RandomEnemy (PlayerCar.Instance.transform.position - Vector3.forward * 50);
				}
			}
		} else if(PlayerCar.Instance && PlayerCar.Instance.PresentSpeed < speedThreshold){
			countingDown = true;
			countingDownStart = Time.time;	
		}
		
		//ヘリコプターの生成
		
		if(heliStart && PlayerCar.Instance && !heliWarning && !presentHeli){
			heliStart = false;
			PlayerCar.Instance.SpecialMode = false;
			Invoke("StartHelicopter",heliInterval);
		}
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		if(heliWarning && (int)(Time.time % 2) == 0)//危機迫るの背景板
		{
			GUIStyle crashStyle = new GUIStyle(GUI.skin.box);
			crashStyle.alignment = TextAnchor.MiddleCenter;
			GUI.Box(new Rect(Screen.width/2 - 100, Screen.height/2-50, 200,100),"Warning",crashStyle);
		}
	}
	
	void LevelUp()
	{
		presentLevel++;
		// Each level moves density one thirtieth of the way from startDensity to maxDensity. With
		// 3 and 1.5 that is 0.05 per level, reaching maxDensity after 30 levels.
		presentDensity -= (startDensity - maxDensity) / 30;
		presentDensity = Mathf.Max (maxDensity, presentDensity);
	}
	
	//敵車を作る
	public void RandomEnemy(Vector3 position)
	{
		if(presentDensity > maxDensity) {
			// The unlocked prefab count grows with difficulty; the small addition keeps the
			// index within cars when the density is just above maxDensity.
			int generateIndex = (int)(cars.Length*(startDensity-presentDensity)/(startDensity-maxDensity + 0.01f)) + 1;
			// Example: four cars at density 2.25, with startDensity 3 and maxDensity 1.5, give
			// (int)(3/1.51)+1 = 2 prefabs. In boss mode, prefabs whose generateDuringBoss is false
			// are left out.
			List<GameObject> canGenerateEnemy = new List<GameObject>();
			
			for(int i=0; i<generateIndex; i++) {
				if(!PlayerCar.Instance || !PlayerCar.Instance.SpecialMode || cars[i].generateDuringBoss) {
					canGenerateEnemy.Add(cars[i].prefab);
				}
			}
			GameObject generateEnemy = canGenerateEnemy[Random.Range(0, canGenerateEnemy.Count)];
			GameObject car = Instantiate(generateEnemy, position, new Quaternion(0, 0, 0, 0)) as GameObject;
		}
		else {
			// At full difficulty every allowed prefab can spawn, but the pick starts at a random
			// index in the first half of the list, so later entries come up more often. The Min
			// keeps that start inside the filtered list.
			int startIndex = Random.Range(0, cars.Length/2);
			List<GameObject> canGenerateEnemy = new List<GameObject>();

			for (int i = 0; i < cars.Length; i++) {
				if (!PlayerCar.Instance || !PlayerCar.Instance.SpecialMode || cars [i].generateDuringBoss) {
					canGenerateEnemy.Add (cars [i].prefab);
				}
			}

			print (canGenerateEnemy.Count);

			GameObject generateEnemy = canGenerateEnemy[Random.Range(Mathf.Min(startIndex, canGenerateEnemy.Count - 1),canGenerateEnemy.Count)];
			GameObject car = Instantiate(generateEnemy, position, new Quaternion(0, 0, 0, 0)) as GameObject;
		}
	}
	
	int lastLevelUpLen = 0;
	
	public int moveLenPerLevel = 5;
	
	void MoveLengthInit()
	{
		lastLevelUpLen = 0;
	}
	
	void MoveLengthUpdate()
	{
		// Level-up runs at most once per frame and restarts from the current Reset.Length. For
		// example, with a step of 5, reaching 7 from 0 levels up once, and the next level needs
		// 12.
		if (lastLevelUpLen + moveLenPerLevel <= Reset.Length) {
			lastLevelUpLen = Reset.Length;
			LevelUp ();
		}
	}
}
