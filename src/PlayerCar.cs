/*
 * Drives the player car. FixedUpdate turns keyboard axes, or device tilt on mobile, into sideways
 * movement and a drift toward z = 0, while PresentSpeed carries the forward travel that the road
 * and distance scripts read. Traps and pickups call ConverseSteeringWheel, StartBurst, GetInk,
 * EnableGun and EnableMissile, and their timed effects end through Update checks or Invoke.
 * Explosion costs one Hp, hides the car far above the road and restores it three seconds later, or
 * destroys it when Hp reaches zero. A car that is bursting cannot explode.
 */
using UnityEngine;

public class PlayerCar : DangerousObject
{
	public const float maxPosition = 250f;

	public const float minPosition = -235f;

	public float maxSpeed = 40f;

	public float acceleration = 20f;

	public float sideMoveSpeed = 20f;

	public GameObject machineGun;

	public GameObject[] fire;

	private Rigidbody rigidbody;

	private Transform thisTransform;

	public GameObject followingCamera;

	private Vector3 recoverPosition;

	/// <summary>
	/// Starts at 3 plus the saved "life" bonus read in Start.
	/// </summary>
	public int Hp { get; private set; }

	public GameObject launcher;

	public GameObject energyRing;

	private float converseStartTime;

	private float converseLength;

	private bool conversingSteeringWheel;

	public static PlayerCar Instance { get; private set; }

	public float PresentSpeed { get; private set; }

	public float PresentSideSpeed { get; private set; }

	public bool SpecialMode { get; set; }

	public float burstTimeLen = 10f;

	public float burstSpeed = 40f;

	private bool bursting;

	private float burstStartTime;

	private void Start()
	{
		// -1 is SleepTimeout.NeverSleep, which keeps the device screen on during play.
		Screen.sleepTimeout = -1;
		Instance = this;
		rigidbody = base.rigidbody;
		Hp = 3 + PlayerPrefs.GetInt("life", 0);
	}

	private void Update()
	{
		TrapsUpdate();
		BurstUpdate();
	}

	private void FixedUpdate()
	{
		// Pulling the vertical axis negative gives a positive target; a positive axis clamps to 0,
		// so the car never targets reverse. For example, an axis of -0.5 with maxSpeed 40 gives
		// 20.
		float num = Mathf.Max(0f, 0f - Input.GetAxis("Vertical") * maxSpeed);
		float num2 = (0f - Input.GetAxis("Horizontal")) * this.sideMoveSpeed;
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.Android)
		{
			// Tilt is doubled outside special mode and clamped to 0..1, then mapped so 0.35 gives
			// 0 and 0.65 gives full speed. For example, -y of 0.25 doubles to 0.5 and yields half
			// of maxSpeed.
			float a = Mathf.InverseLerp(0.35f, 0.65f, Mathf.Clamp01((0f - Input.acceleration.y) * ((!SpecialMode) ? 2f : 1f)));
			num = Mathf.Max(0f, Mathf.Min(1f, a) * maxSpeed);
			num2 = (0f - Input.acceleration.x) * 2f * this.sideMoveSpeed;
		}
		// While the converse trap is active, steering is mirrored.
		if (conversingSteeringWheel)
		{
			num2 *= -1f;
		}
		if (SpecialMode)
		{
			// In special mode, speed eases toward maxSpeed or burstSpeed whatever the input is,
			// and the forward input shifts z instead.
			PresentSpeed = Mathf.MoveTowards(PresentSpeed, (!bursting) ? maxSpeed : burstSpeed, this.acceleration * Time.deltaTime);
			// A step of 99999 per second reaches the target in one frame, so sideways speed
			// follows input at once.
			PresentSideSpeed = Mathf.MoveTowards(PresentSideSpeed, num2, 99999f * Time.deltaTime);
			float t = Mathf.InverseLerp(0f, maxSpeed, PresentSpeed);
			// Input at half of maxSpeed holds z, more moves the car forward and less moves it
			// back, at half the difference per second. Sideways motion is scaled by the speed
			// fraction t.
			Vector3 vector = transform.position + Vector3.forward * (num - maxSpeed / 2f) / 2f * Time.deltaTime + Vector3.right * t * PresentSideSpeed * Time.deltaTime;
			// Keeps the car between z -5 and 20 in special mode.
			vector.z = Mathf.Clamp(vector.z, -5f, 20f);
			if (vector.z == -5f)
			{
				vector.z = (!(base.transform.position.z < -5f)) ? (-5f - 0.1f * Time.deltaTime) : (-5f + 0.1f * Time.deltaTime);
			}
			rigidbody.MovePosition(vector);
		}
		else if (bursting)
		{
			// A burst outside special mode pulls the car back to z 0 at 5 units per second and
			// eases speed toward burstSpeed at twice the normal acceleration, ignoring forward
			// input.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y, 0f), 5f * Time.deltaTime);
			PresentSpeed = Mathf.MoveTowards(PresentSpeed, burstSpeed, 2f * this.acceleration * Time.deltaTime);
			PresentSideSpeed = Mathf.MoveTowards(PresentSideSpeed, num2, 99999f * Time.deltaTime);
			float t2 = Mathf.InverseLerp(0f, maxSpeed, PresentSpeed);
			rigidbody.MovePosition(base.transform.position + Vector3.forward * ((!(base.transform.position.z < 0f)) ? (-0.1f) : 0.1f) * Time.deltaTime + Vector3.right * t2 * PresentSideSpeed * Time.deltaTime);
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y, 0f), 5f * Time.deltaTime);
			CommonMove(num, num2);
		}
	}

	/// <summary>
	/// Sideways motion is scaled by the fraction of maxSpeed reached, so a stopped car cannot
	/// steer. For example, PresentSpeed 20 with maxSpeed 40 gives t 0.5, and a side speed of 20
	/// then moves 10 units per second. Along z the car creeps toward 0 at 0.1 units per second.
	/// </summary>
	public void CommonMove(float targetSpeed, float targetSideSpeed)
	{
		PresentSpeed = Mathf.MoveTowards(PresentSpeed, targetSpeed, acceleration * Time.deltaTime);
		PresentSideSpeed = Mathf.MoveTowards(PresentSideSpeed, targetSideSpeed, 99999f * Time.deltaTime);
		float t = Mathf.InverseLerp(0f, maxSpeed, PresentSpeed);
		rigidbody.MovePosition(base.transform.position + Vector3.forward * ((!(base.transform.position.z < 0f)) ? (-0.1f) : 0.1f) * Time.deltaTime + Vector3.right * t * PresentSideSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Hides Component.transform with a lookup that is cached on first use.
	/// </summary>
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

	private void OnCollisionEnter(Collision collision)
	{
		// Only explodes while the component is enabled, so a car that has already exploded does
		// not trigger again.
		if ((bool)collision.gameObject.GetComponent<DangerousObject>() && base.enabled)
		{
			Explosion();
		}
	}

	public void GetDamage(int d)
	{
		Explosion();
	}

	public override void Explosion()
	{
		if (bursting)
		{
			return;
		}
		// Without an explosion prefab, the car takes no damage at all.
		if ((bool)explosion)
		{
			conversingSteeringWheel = false;
			if ((bool)energyRing)
			{
				energyRing.SetActive(false);
			}
			Died = true;
			UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
			base.enabled = false;
			Hp--;
			if (Hp <= 0)
			{
				UnityEngine.Object.Destroy(base.gameObject);
				return;
			}
			recoverPosition = transform.position;
			// Lifting the car 9999 units and deactivating it takes it off the road; Recover
			// restores it at recoverPosition after 3 seconds.
			transform.position += Vector3.up * 9999f;
			base.gameObject.SetActive(false);
			Invoke("Recover", 3f);
			PresentSpeed = 0f;
		}
	}

	public bool Died { get; private set; }

	private void Recover()
	{
		Died = false;
		base.enabled = true;
		transform.position = recoverPosition;
		base.gameObject.active = true;
	}

	public void EnableGun(int time)
	{
		// Cancelling the pending DisableGun lets a new pickup replace the remaining time instead
		// of being cut short by the old timer.
		CancelInvoke("DisableGun");
		if ((bool)machineGun)
		{
			machineGun.SetActiveRecursively(true);
			Invoke("DisableGun", time);
		}
	}

	public void EnableMissile(int time)
	{
		// The gun and launcher do not run together: an active gun is switched off and its timer
		// cancelled before the launcher starts.
		if (machineGun.active)
		{
			DisableGun();
		}
		CancelInvoke("DisableLauncher");
		CancelInvoke("DisableGun");
		if ((bool)launcher)
		{
			launcher.SetActiveRecursively(true);
			Invoke("DisableLauncher", time);
		}
	}

	private void DisableLauncher()
	{
		if ((bool)launcher)
		{
			launcher.SetActiveRecursively(false);
		}
	}

	private void DisableGun()
	{
		if ((bool)machineGun)
		{
			machineGun.SetActiveRecursively(false);
		}
	}

	private void TrapsUpdate()
	{
		ConverseUpdate();
	}

	private void ConverseUpdate()
	{
		if (conversingSteeringWheel)
		{
			// The effect ends on the first Update after Time.time passes start plus length.
			if (!(converseStartTime + converseLength >= Time.time))
			{
				conversingSteeringWheel = false;
				if ((bool)energyRing)
				{
					energyRing.active = false;
				}
			}
		}
	}

	public void ConverseSteeringWheel(float timeLength)
	{
		converseLength = timeLength;
		converseStartTime = Time.time;
		conversingSteeringWheel = true;
		if ((bool)energyRing)
		{
			energyRing.active = true;
		}
	}

	public void GetInk()
	{
		ScreenInk.Instance.RandomInk(UnityEngine.Random.Range(3, 5));
	}

	private void BurstUpdate()
	{
		// Ends the burst after burstTimeLen seconds and hides the fire objects again.
		if (bursting && burstStartTime + burstTimeLen < Time.time)
		{
			bursting = false;
			GameObject[] array = fire;
			foreach (GameObject gameObject in array)
			{
				if ((bool)gameObject)
				{
					gameObject.active = false;
				}
			}
		}
	}

	/// <summary>
	/// Calling this again during a burst restarts the burstTimeLen timer.
	/// </summary>
	public void StartBurst()
	{
		bursting = true;
		burstStartTime = Time.time;
		GameObject[] array = fire;
		foreach (GameObject gameObject in array)
		{
			if ((bool)gameObject)
			{
				gameObject.active = true;
			}
		}
	}
}
