/*
 * Moves a traffic car forward like CommonEnemy. While the car is still ahead of the player in z,
 * it also slides toward the player's x at followSpeed; once passed, it only moves straight. It
 * destroys itself when more than 50 units behind the player.
 */
using UnityEngine;

public class BlockEnemy : CommonEnemy
{
	public float followSpeed = 5;

	void FixedUpdate()
	{
		if(PlayerCar.Instance)
		{
			if(PlayerCar.Instance.transform.position.z - transform.position.z > 50)
			{
				Destroy(gameObject);
			}
		}

		if (PlayerCar.Instance) {
			if (PlayerCar.Instance.transform.position.z < transform.position.z) {
				float x = transform.position.x;
				x = Mathf.MoveTowards (x, PlayerCar.Instance.transform.position.x, followSpeed * Time.deltaTime);
				rigidbody.MovePosition (transform.position + Vector3.forward * speed * Time.deltaTime + Vector3.right * (x - transform.position.x));
			} else {
				rigidbody.MovePosition (transform.position + Vector3.forward * speed * Time.deltaTime);
			}
		}
	}
}
