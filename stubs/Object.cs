// Stand-in for the Unity engine (not available here): Object, Component, Behaviour and MonoBehaviour.
// A destroyed object equals null; Destroy takes effect at the end of the frame (Engine.Frame).
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object o)
		{
			Engine.destroyQueue.Add(o);
		}

		/// <summary>
		/// Clones the object with its components and children at root level, names it "(Clone)" and wakes it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeInHierarchy)
				Engine.Activate(clone);
			return clone;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keep = true;
		}
	}

	public class Component : Object
	{
		internal bool live;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		/// <summary>Its object has become active in the hierarchy.</summary>
		internal virtual void Activate()
		{
			live = true;
		}

		/// <summary>Once a frame while its object is active.</summary>
		internal virtual void Tick()
		{
		}

		internal virtual Component Clone(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.live = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Awake once when first active, OnEnable on each activation, Start before the first Update,
	/// Update every frame while active and enabled; coroutines end with the object.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		bool awoken, started;

		internal override void Activate()
		{
			if (live)
				return;
			live = true;
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		internal void StartOnce()
		{
			if (!started && enabled)
			{
				started = true;
				Call("Start");
			}
		}

		internal override void Tick()
		{
			if (enabled)
				Call("Update");
		}

		internal override Component Clone(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
			copy.awoken = false;
			copy.started = false;
			return copy;
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Call(methodName));
		}

		/// <summary>Calls a message method of the script, if it has one; an exception in it is logged.</summary>
		internal object Call(string method, params object[] args)
		{
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if (info == null)
				return null;
			try
			{
				return info.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal bool Has(string method)
		{
			return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
		}
	}
}
