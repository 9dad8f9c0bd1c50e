/*
 * Drives a group of enemy transforms that close in on the player from both sides. At first they
 * drift along their forward axes; the first one off center that comes level with the player fixes
 * the group's speed to match. After squeezeWaitTime they slide toward x 0, and each is destroyed
 * 50 units behind the player.
 */
using UnityEngine;

public class SurroundEnemies : MonoBehaviour
{
	public Transform[] enemies;
	
	public float staticSpeed = 20;
	
	public float traceSpeedFactor = 0.5f;
	
	public float sideSpeed = 2;
	
	bool beginSqueeze, squeezePrepare;
	
	public float squeezeWaitTime = 2;

	protected float speed {
		get {
			if (PlayerCar.Instance) {
				return staticSpeed - PlayerCar.Instance.PresentSpeed;	
			}
			return staticSpeed;
		}
	}
	
	void Start() 
	{
		beginSqueeze = false;
		squeezePrepare = false;
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
		if (enemies == null || enemies.Length == 0)
			Debug.LogError("SurroundEnemies not set");
	}
	
	void Squeeze()
	{
		beginSqueeze = true;
	}
	
	void FixedUpdate()
	{
		if(enemies == null || !PlayerCar.Instance)
			return;
		// hasEnemies stays true only when every entry is missing or destroyed, and then the group
		// object destroys itself.
		bool hasEnemies = true;
		foreach (Transform enemy in enemies) {
			Vector3 sideV = Vector3.zero;
			if(!enemy)
				continue;
			hasEnemies = false;
			if(squeezePrepare) {
				if(beginSqueeze)
					sideV = Vector3.right * Time.deltaTime * sideSpeed;
				// Once squeezing, enemies left of 0 move right and those right of 0 move left by
				// sideSpeed per second.
				if(enemy.position.x < 0) {
					enemy.rigidbody.MovePosition(enemy.position + enemy.forward * speed * Time.deltaTime + sideV);
				} else if(enemy.position.x > 0) {
					enemy.rigidbody.MovePosition(enemy.position + enemy.forward * speed * Time.deltaTime - sideV);
				} else {
					enemy.rigidbody.MovePosition(enemy.position + enemy.forward * speed * Time.deltaTime);
				}
			} else {
				// Zeroing staticSpeed makes speed the player's speed negated. For example, with
				// traceSpeedFactor 0.5 and a player at 40, an enemy moves -20 units per second
				// along its forward axis.
				staticSpeed = 0;
				enemy.rigidbody.MovePosition(enemy.position + enemy.forward * speed * traceSpeedFactor * Time.deltaTime);
				if(enemy.position.x < 0 || enemy.position.x > 0) {
					if(!squeezePrepare) {
						// Within 1 z unit, staticSpeed takes the player's current speed, so speed
						// stays zero while that speed holds, and Squeeze is scheduled.
						if(Mathf.Abs(enemy.position.z - PlayerCar.Instance.transform.position.z) < 1.0f)
						{
							staticSpeed = PlayerCar.Instance.PresentSpeed;
							squeezePrepare = true;
							Invoke("Squeeze", squeezeWaitTime);
						}
					}
				}
			}
			if(PlayerCar.Instance.transform.position.z - enemy.position.z > 50)
			{
				Destroy(enemy.gameObject);
			}
		}
		if (hasEnemies) {
			Destroy(gameObject);
		}
	}
}
