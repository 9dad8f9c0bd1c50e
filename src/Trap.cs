/*
 * Trap is a trigger base class: when the player car enters, OnTrapTrigger applies the subclass
 * effect and the trap destroys itself. ConverseTrap mirrors steering for ten seconds,
 * BurstTriggerer starts a burst, and InkBall splashes ink. InkBall also moves along MoveDirect
 * every physics step and is destroyed once it is more than 50 units from the player or 100 from
 * its Creator.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
	private Transform thisTransform;

	public Transform transform
	{
		get
		{
			if (!thisTransform)
			{
				thisTransform = base.transform;
			}
			return thisTransform;
		}
	}

	private void OnTriggerEnter(Collider collider)
	{
		PlayerCar component = collider.GetComponent<PlayerCar>();
		// Only the player car sets off a trap; any other collider passes through.
		if ((bool)component)
		{
			OnTrapTrigger(component);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	protected virtual void OnTrapTrigger(PlayerCar playerCar)
	{
	}
}

public class ConverseTrap : Trap
{
	protected override void OnTrapTrigger(PlayerCar playerCar)
	{
		base.OnTrapTrigger(playerCar);
		playerCar.ConverseSteeringWheel(10f);
	}
}

public class BurstTriggerer : Trap
{
	protected override void OnTrapTrigger(PlayerCar playerCar)
	{
		base.OnTrapTrigger(playerCar);
		playerCar.StartBurst();
	}
}

public class InkBall : Trap
{
	public Vector3 MoveDirect { get; set; }

	public Transform Creator { get; set; }

	public float speed = 5f;

	protected override void OnTrapTrigger(PlayerCar playerCar)
	{
		base.OnTrapTrigger(playerCar);
		playerCar.GetInk();
	}

	private void FixedUpdate()
	{
		transform.position += MoveDirect * Time.deltaTime * speed;
		if ((bool)PlayerCar.Instance && Vector3.Distance(transform.position, PlayerCar.Instance.transform.position) > 50f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if ((bool)Creator && Vector3.Distance(transform.position, Creator.position) > 100f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
