// A stand-in for the Unity engine: rigidbodies and box colliders. The engine's frame loop finds the
// contacts (see Engine.Contacts); there is no simulation beyond that.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}
	}

	/// <summary>
	/// A box of the given size, centred on its object and aligned with the world axes.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector3 reach = (size + other.size) / 2f;
			return Mathf.Abs(d.x) < reach.x && Mathf.Abs(d.y) < reach.y && Mathf.Abs(d.z) < reach.z;
		}
	}

	public class Collision
	{
		public Collider collider { get; private set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		internal Collision(Collider other)
		{
			collider = other;
		}
	}
}
