/*
 * A boss enemy that, for stayTime seconds, turns toward the player and flies to a point offset
 * from it: to the left or right at random, height above, and zOffset along z. Meanwhile it fires
 * bullets every shootInterval seconds. It then backs away, ends the player's SpecialMode three
 * seconds later, and destroys itself beyond 50 units away.
 */
using UnityEngine;

public class Helicopter : Enemy
{
	public float xOffset = 15;
	public float zOffset = 20;
	public float speed = 50;
	public float height = 10;
	public float shootInterval = 3;
	private float lastShoot;

	public GameObject bullet;
	
	PlayerCar target;
	
	private Vector3 offset;

	public float stayTime = 15;
	private float fallbackTime;
	
	bool fallingback;
	
	public override void Initialize(){
		// The first shot waits two seconds plus shootInterval, so 5 seconds with the default of 3.
		lastShoot = Time.time + 2;
		target = PlayerCar.Instance;
		offset = new Vector3(Random.Range(0,2) <=0 ? -xOffset : xOffset,height,zOffset);
		fallbackTime = Time.time + stayTime;
	}
	
	void FixedUpdate(){
		if(!target){
			target = PlayerCar.Instance;
			return;
		}
		
		// While the player object is inactive, the shot timer keeps restarting, so the next shot
		// comes only shootInterval after it returns.
		if(!target.gameObject.active){
			lastShoot = Time.time;	
			return ;
		}
		
		if(fallbackTime < Time.time){
			if(!fallingback){
				fallingback = true;
				Invoke("CancelMode", 3);	
			}
			transform.position -= transform.forward * 5 * Time.deltaTime;
			if(Vector3.Distance(transform.position,target.transform.position) > 50){
				Destroy(gameObject);	
			}
			return;
		}
		
		Vector3 lookAt = target.transform.position;
		lookAt.y = transform.position.y;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(lookAt - transform.position),180*Time.deltaTime);
		
		// The target position is offset from the player, so the helicopter keeps beside it.
		Vector3 nextPlace = Vector3.MoveTowards(transform.position, target.transform.position + offset, speed * Time.deltaTime);
		rigidbody.MovePosition(nextPlace);
		
		if(lastShoot + shootInterval < Time.time){
			Shoot();
			lastShoot = Time.time;
		}
	}

	void CancelMode()
	{
		target.SpecialMode = false;
	}

	protected virtual void Shoot(){
		if(!bullet){
			return ;	
		}
		
		for(int i=0;i<3;i++){
			// The three bullets spread at -45, 0 and 45 degrees around the forward direction, each
			// starting 5 units out and set to height 0.5.
			Quaternion rot = Quaternion.Euler(0, -45 + i * 45, 0);
			GameObject obj = Instantiate(bullet, 
				transform.position + rot * transform.forward * 5,
				Quaternion.LookRotation( rot * transform.forward)) as GameObject;
			obj.transform.position = new Vector3(obj.transform.position.x,0.5f,obj.transform.position.z);
		}
	}
}
