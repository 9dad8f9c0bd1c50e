/*
 * A pickup that destroys itself when a PlayerCar touches it and enables that car's gun for
 * gunLastTime.
 */
using UnityEngine;

public class PickGun : MonoBehaviour
{
	public int gunLastTime = 20;

	void OnTriggerEnter(Collider c)
	{
		PlayerCar playerCar = c.GetComponent<PlayerCar>();
		if(playerCar)
		{
			Destroy(gameObject);
			playerCar.EnableGun(gunLastTime);
		}
	}
}
