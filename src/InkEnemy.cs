/*
 * A traffic car that, while within 25 z units of the player, fires three ink balls every cd
 * seconds. They go backward and diagonally backward to each side, and each is parented to the
 * object named Way. It logs an error when the prefab or Way is missing.
 */
using UnityEngine;

public class InkEnemy : CommonEnemy
{
	private float lastBall;
	public Transform wayTrans;
	public float cd = 5;
	private bool beginShoot;
	public GameObject inkBallPref;
	
	public override void Initialize ()
	{
		// Starting at -cd lets the first volley fire as soon as the player comes into range.
		lastBall = -cd;
		GameObject way = GameObject.Find ("Way");
		if (way) {
			wayTrans = way.transform;
		}
		if (!inkBallPref || !wayTrans)
			Debug.LogError ("Ink Enemy not set Ink Ball Prefab or Way Transform.");
	}
	
	void Update() 
	{
		// These two checks switch beginShoot on inside 25 units and off again at 25 or more,
		// whether the player is ahead or behind.
		if (!beginShoot && PlayerCar.Instance) {
			if(Mathf.Abs(PlayerCar.Instance.transform.position.z - transform.position.z) < 25)
				beginShoot = true;
		}
		
		if (beginShoot && PlayerCar.Instance) {
			if(Mathf.Abs(PlayerCar.Instance.transform.position.z - transform.position.z) >= 25)
				beginShoot = false;
		}
		
		if(!inkBallPref || !wayTrans || !beginShoot)
			return;
		if(lastBall + cd < Time.time) {
			lastBall = Time.time;
			GameObject inkBall = Instantiate(inkBallPref, transform.position - transform.forward * 2 + Vector3.up, Quaternion.identity) as GameObject;
			// Each ball is turned 150, 180 or 210 degrees about y to face its MoveDirect, and
			// records this transform as Creator.
			inkBall.transform.Rotate(Vector3.up, 150);
			inkBall.GetComponent<InkBall>().MoveDirect = Vector3.right - Vector3.forward;
			inkBall.GetComponent<InkBall>().Creator = transform;
			inkBall.transform.parent = wayTrans;
			
			inkBall = Instantiate(inkBallPref, transform.position - transform.forward * 2 + Vector3.up, Quaternion.identity) as GameObject;
			inkBall.transform.Rotate(Vector3.up, 180);
			inkBall.GetComponent<InkBall>().MoveDirect = -Vector3.forward;
			inkBall.GetComponent<InkBall>().Creator = transform;
			inkBall.transform.parent = wayTrans;
			
			inkBall = Instantiate(inkBallPref, transform.position - transform.forward * 2 + Vector3.up, Quaternion.identity) as GameObject;
			inkBall.transform.Rotate(Vector3.up, 210);
			inkBall.GetComponent<InkBall>().MoveDirect = -Vector3.right - Vector3.forward;
			inkBall.GetComponent<InkBall>().Creator = transform;
			inkBall.transform.parent = wayTrans;
		}
	}
}
