/*
 * A pickup that, on its first contact with a PlayerCar, adds one to the static Collect count and
 * to TotalMoney in PlayerPrefs. It then destroys itself and spawns an optional effect under its
 * parent.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public static int Collect;
	public GameObject collisionEffect;
	private bool sold;
	private float destroyTime;
	
	private Transform thisTransform;
	public Transform transform{
		get{
			if(!thisTransform){
				thisTransform = base.transform;
			}
			return thisTransform;
		}
	}
	
	void OnTriggerEnter(Collider c){
		// sold stops a second trigger from counting again before Destroy takes effect at the end
		// of the frame.
		if(sold){
			return;	
		}
		
		if(c.GetComponent<PlayerCar>()){
			sold = true;
			Collect ++;
			int totalMoney = PlayerPrefs.GetInt("TotalMoney",0);
			totalMoney ++;
			PlayerPrefs.SetInt("TotalMoney",totalMoney);
			Destroy(gameObject);
			if(collisionEffect){
				GameObject effect = Instantiate(collisionEffect,transform.position, transform.rotation)as GameObject;
				effect.transform.parent = transform.parent;
			}
		}
	}
}
