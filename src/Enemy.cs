/*
 * Base for enemies: Start runs the subclass's Initialize and then adds the enemy to a static list,
 * which OnDestroy removes it from. ResetPosition rebases each enemy's z around -235 while keeping
 * its offset from the player; for example, an enemy 30 units ahead ends at -205. The transform and
 * rigidbody are cached on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Enemy : MonoBehaviour
{
	public int money = 2;
	protected static List<Enemy> enemies = new List<Enemy>();

	public int hp = 2;

	private void GetDamage(int d)
	{
		hp -= d;
		// At zero hp the enemy explodes if it has a DangerousObject, and its money is added to the
		// run's coin count.
		if (hp <= 0) {
			DangerousObject obj = GetComponent<DangerousObject> ();
			if (obj) {
				obj.Explosion ();
			}
			Coin.Collect += money;
		}
	}


	public static List<Enemy> Enemies{
		get{
			return enemies;	
		}
	}

	public abstract void Initialize();
	void Start(){
		Initialize();
		enemies.Add(this);
	}

	void OnDestroy(){
		if(enemies.Contains(this)){
			enemies.Remove(this);	
		}
	}
	public static void ResetPosition()
	{
		
		
		foreach(Enemy enemy in FindObjectsOfType(typeof(Enemy))as Enemy[]){
			float z;
			z = enemy.transform.position.z - PlayerCar.Instance.transform.position.z;
			enemy.transform.position = new Vector3(enemy.transform.position.x,enemy.transform.position.y,-235 + z);
		}
	}
	
	
	
	private Transform thisTransform;
	public Transform transform{
		get{
			if(!thisTransform){
				thisTransform = base.transform;
			}
			return thisTransform;
		}
	}
	
	private Rigidbody thisRigidbody;
	public Rigidbody rigidbody{
		get{
			if(!thisRigidbody){
				thisRigidbody = base.rigidbody;
			}
			return thisRigidbody;
		}
	}
}
