/*
 * Moves a traffic car that weaves toward x -20 or 20 at sideSpeed, starting toward the side
 * opposite its spawn x. It turns back on any collision with something other than the player, and
 * destroys itself 50 units behind the player.
 */
using UnityEngine;

public class FreakEnemy : CommonEnemy
{
	public float sideSpeed = 5;
	bool left;
	
	void FixedUpdate()
	{
		if(PlayerCar.Instance)
		{
			if(PlayerCar.Instance.transform.position.z - transform.position.z > 50)
			{
				Destroy(gameObject);
			}
		}
		float x = transform.position.x;
		x = Mathf.MoveTowards(x,left ? -20 : 20, sideSpeed * Time.deltaTime);
		
		rigidbody.MovePosition(transform.position + Vector3.forward * speed * Time.deltaTime + Vector3.right * (x - transform.position.x));
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(!collision.collider.GetComponent<PlayerCar>())
		{
			left = !left;
		}
	}
	
	public override void Initialize ()
	{
		base.Initialize ();
		left = transform.position.x > 0;
	}
}
