/*
 * Scrolls the road past a car that stays in place and keeps the road stocked. Update moves this
 * object back by the car's PresentSpeed; after 1500 units it jumps to z 0 and regenerates coins,
 * one weapon pickup and the eligible traps as its children. The set of eligible weapons is fixed
 * in Start from PlayerPrefs keys, and traps become eligible once the run Length reaches their
 * startFrom. Spawned traps and weapons are kept in lists so that each refresh destroys the
 * previous batch.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectOnWay
{
	public string key;

	public GameObject prefab;

	public float startFrom;
}

public class Way : MonoBehaviour
{
	public static Way Instance { get; private set; }

	public GameObject coin;

	public GameObject[] wayComponents;

	private List<Transform> generatedComponents;

	private Transform thisTransform;

	public ObjectOnWay[] weapons;

	private int[] availableWeaponIndexes;

	public ObjectOnWay[] traps;

	private List<GameObject> trapInstanceList = new List<GameObject>();

	private List<GameObject> weaponInstanceList = new List<GameObject>();

	private void Start()
	{
		// Writing these keys before InitAvailableWeaponIndexes makes any weapon entry keyed Burst
		// or Gun available.
		PlayerPrefs.SetInt("Burst", 1);
		PlayerPrefs.SetInt("Gun", 1);
		Instance = this;
		InitAvailableWeaponIndexes();
		ResetCoins();
		RefreshWayObjects();
	}

	private void Update()
	{
		if ((bool)PlayerCar.Instance)
		{
			transform.position -= transform.forward * PlayerCar.Instance.PresentSpeed * Time.deltaTime;
			// The jump back discards any overshoot, so a z of -1500.4 becomes exactly 0.
			if (transform.position.z < -1500f)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
				ResetCoins();
				RefreshWayObjects();
			}
		}
	}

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

	private void ResetCoins()
	{
		Coin[] array = (Coin[])UnityEngine.Object.FindObjectsOfType(typeof(Coin));
		foreach (Coin coin in array)
		{
			UnityEngine.Object.Destroy(coin.gameObject);
		}
		if (!coin)
		{
			return;
		}
		// Each of seven slots, 200 apart, gets a line of ten coins 10 apart on the x 5 or x -5
		// lane, with even chance. For example, slot j=2 covers z 600 to 690.
		for (int j = 0; j < 7; j++)
		{
			if (UnityEngine.Random.Range(0, 2) > 0)
			{
				Vector3 position = new Vector3((UnityEngine.Random.Range(0, 2) > 0) ? 5 : (-5), 0f, (j + 1) * 200);
				for (int k = 0; k < 10; k++)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(coin, position + Vector3.forward * k * 10, default(Quaternion)) as GameObject;
					gameObject.transform.parent = transform;
				}
			}
		}
	}

	private void InitAvailableWeaponIndexes()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < weapons.Length; i++)
		{
			ObjectOnWay objectOnWay = weapons[i];
			if (WeaponKeyExists(objectOnWay.key))
			{
				list.Add(i);
			}
		}
		availableWeaponIndexes = list.ToArray();
	}

	/// <summary>
	/// Weapons are eligible by PlayerPrefs key, while TrapKeyExists only searches the configured
	/// traps array.
	/// </summary>
	public bool WeaponKeyExists(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public bool TrapKeyExists(string key)
	{
		if (traps == null)
		{
			return false;
		}
		ObjectOnWay[] array = traps;
		foreach (ObjectOnWay objectOnWay in array)
		{
			if (objectOnWay.key == key)
			{
				return true;
			}
		}
		return false;
	}

	private void InstantiateTrap(string key)
	{
		ObjectOnWay[] array = traps;
		foreach (ObjectOnWay objectOnWay in array)
		{
			if (objectOnWay.key == key)
			{
				InstantiateWayObject(objectOnWay, trapInstanceList);
				break;
			}
		}
	}

	private void InstantiateTrap(ObjectOnWay trap)
	{
		InstantiateWayObject(trap, trapInstanceList);
	}

	private void InstantiateWeapon(string key)
	{
		if (!WeaponKeyExists(key))
		{
			return;
		}
		ObjectOnWay[] array = weapons;
		foreach (ObjectOnWay objectOnWay in array)
		{
			if (objectOnWay.key == key)
			{
				InstantiateWayObject(objectOnWay, weaponInstanceList);
				break;
			}
		}
	}

	private void InstantiateWeapon(ObjectOnWay weapon)
	{
		InstantiateWayObject(weapon, weaponInstanceList);
	}

	private void InstantiateWayObject(ObjectOnWay obj, List<GameObject> targetList)
	{
		if (!obj.prefab)
		{
			return;
		}
		// Places the object at a random spot ahead, with x in -7..7 and z in 400..1200.
		Vector3 position = new Vector3(UnityEngine.Random.Range(-7f, 7f), 0f, UnityEngine.Random.Range(400f, 1200f));
		GameObject gameObject = UnityEngine.Object.Instantiate(obj.prefab, position, Quaternion.identity) as GameObject;
		gameObject.transform.parent = transform;
		targetList.Add(gameObject);
	}

	private void RefreshWayObjects()
	{
		foreach (GameObject trapInstance in trapInstanceList)
		{
			UnityEngine.Object.Destroy(trapInstance);
		}
		trapInstanceList.Clear();
		foreach (GameObject weaponInstance in weaponInstanceList)
		{
			UnityEngine.Object.Destroy(weaponInstance);
		}
		weaponInstanceList.Clear();
		if (availableWeaponIndexes != null && availableWeaponIndexes.Length > 0)
		{
			// Picks one available weapon uniformly for each refresh.
			int num = availableWeaponIndexes[UnityEngine.Random.Range(0, availableWeaponIndexes.Length)];
			ObjectOnWay weapon = weapons[num];
			InstantiateWeapon(weapon);
		}
		ObjectOnWay[] array = traps;
		foreach (ObjectOnWay objectOnWay in array)
		{
			// Each trap whose threshold has been reached gets one instance per refresh. For
			// example, a startFrom of 10 needs 500 units of run length.
			if ((float)Reset.Length >= objectOnWay.startFrom)
			{
				InstantiateTrap(objectOnWay);
			}
		}
	}
}
