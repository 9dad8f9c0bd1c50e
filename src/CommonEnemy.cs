/*
 * Moves an enemy forward at staticSpeed minus the player's current speed, so it drifts back
 * whenever the player is faster. It is destroyed 50 units behind a player that has died.
 */
using UnityEngine;

public class CommonEnemy : Enemy {
	public float staticSpeed = 30;
	
	protected float speed{
		get{
			if(PlayerCar.Instance){
				return staticSpeed - PlayerCar.Instance.PresentSpeed;	
			}
			return staticSpeed;
		}
	}
	
	void FixedUpdate(){
		rigidbody.MovePosition(transform.position + Vector3.forward * speed * Time.deltaTime);
		if(PlayerCar.Instance && PlayerCar.Instance.Died){
			if(PlayerCar.Instance.transform.position.z - transform.position.z > 50){
				Destroy(gameObject);
			}
		}
	}
	
	public override void Initialize ()
	{
	}
}
