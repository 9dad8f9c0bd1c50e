// A stand-in for the Unity engine: objects, game objects, components and behaviours, with only what
// the game's scripts and the start program use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// An object counts as missing once it is destroyed, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float delay)
		{
			if (obj)
			{
				Engine.ScheduleDestroy(obj, Time.time + delay);
			}
		}

		/// <summary>
		/// An array of the given element type, so that casts such as (Coin[]) hold; active scene objects only.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (type.IsInstanceOfType(c))
						{
							found.Add(c);
						}
					}
				}
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the object even when it has a parent, while Unity keeps only root objects and
			// warns about the others.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool template;
		internal bool kept;

		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			template = Engine.buildingTemplate;
			transform = AddComponent<Transform>();
			Engine.Register(this);
			foreach (Type type in types)
			{
				AddComponent(type);
			}
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			ChangeActive(() => activeSelf = value);
		}

		public void SetActiveRecursively(bool value)
		{
			ChangeActive(() => SetSelfRecursively(transform, value));
		}

		static void SetSelfRecursively(Transform t, bool value)
		{
			t.gameObject.activeSelf = value;
			foreach (Transform child in t.children)
			{
				SetSelfRecursively(child, value);
			}
		}

		/// <summary>
		/// Calls OnEnable on the behaviours of every object in this hierarchy that the change activates.
		/// </summary>
		void ChangeActive(Action change)
		{
			// Deactivation sends no OnDisable here, unlike Unity, which calls it on each enabled
			// behaviour that becomes inactive; only activation is reported, through OnEnable.
			List<GameObject> inactive = new List<GameObject>();
			foreach (GameObject go in transform.Hierarchy())
			{
				if (!go.activeInHierarchy)
				{
					inactive.Add(go);
				}
			}
			change();
			foreach (GameObject go in inactive)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components.ToArray())
					{
						if (c is MonoBehaviour b && b.enabled)
						{
							Engine.Send(b, "OnEnable", null);
						}
					}
				}
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// Only OnEnable is sent when a behaviour is added, while Unity's AddComponent calls
			// Awake on it first.
			if (c is MonoBehaviour b && activeInHierarchy)
			{
				Engine.Send(b, "OnEnable", null);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					return t;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour b && Engine.Send(b, methodName, value))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool wasEnabled = isEnabled;
				isEnabled = value;
				// Turning a behaviour off sends no OnDisable here, where Unity would send one for
				// an active object.
				if (value && !wasEnabled && this is MonoBehaviour b && gameObject.activeInHierarchy)
				{
					Engine.Send(b, "OnEnable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, Time.time + time);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// Position and rotation relative to the parent; children move and turn with it.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		Quaternion local = Quaternion.identity;

		public Quaternion localRotation
		{
			get { return local; }
			set { local = value.IsZero ? Quaternion.identity : value; }
		}

		/// <summary>
		/// A new parent keeps the world position and rotation, as in Unity.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * local : local; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = local * Quaternion.AngleAxis(angle, axis);
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return gameObject;
			foreach (Transform child in children.ToArray())
			{
				foreach (GameObject go in child.Hierarchy())
				{
					yield return go;
				}
			}
		}
	}
}
