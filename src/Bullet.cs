/*
 * Moves a projectile forward each frame and destroys it when its lifetime or range budget runs
 * out, or when it enters a trigger, where it can first send GetDamage to the collider.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public float speed = 10f;

	public float lifeTime = 0.5f;

	public float dist = 1000f;

	public bool sendDamage;

	public int damage = 2;

	public float spawnTime;

	protected Transform tr;

	protected Rigidbody ri;

	private void OnEnable()
	{
		tr = base.transform;
		ri = base.rigidbody;
		spawnTime = Time.time;
	}

	private void Update()
	{
		UpdateSetNewLocalPosition();
		ri.MovePosition(tr.position);
		// dist is a remaining range that shrinks by speed per second, so with the defaults of 10
		// and 1000 it lasts 100 seconds and lifeTime usually ends the bullet first.
		dist -= speed * Time.deltaTime;
		if (Time.time > spawnTime + lifeTime || dist < 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	protected virtual void UpdateSetNewLocalPosition()
	{
		tr.localPosition = tr.localPosition + tr.forward * speed * Time.deltaTime;
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (sendDamage)
		{
			collider.SendMessage("GetDamage", damage, SendMessageOptions.DontRequireReceiver);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
