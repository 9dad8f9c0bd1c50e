/*
 * Spawns an explosion effect, parented to Way when present, and destroys its object. Hitting
 * another DangerousObject sets this off only when selfExplosion is on and an explosion prefab is
 * set.
 */
using UnityEngine;

public class DangerousObject : MonoBehaviour 
{
	public bool selfExplosion;
	public GameObject explosion;//何かしらのエフェクト

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.GetComponent<DangerousObject>() && selfExplosion && explosion) {
			Explosion();
		}
	}

	public virtual void Explosion()
	{
		GameObject explode = Instantiate(explosion, this.transform.position, Quaternion.identity) as GameObject;
		if (Way.Instance) {
			explode.transform.parent = Way.Instance.transform;
		}

		Destroy (this.gameObject);
	}
}
