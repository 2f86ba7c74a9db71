// Stand-in for the Unity engine's GameObject: tag, activity (parents count), components and
// tag search that finds active objects only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy && !Engine.building)
				Engine.Activate(this);
			if (wasActive && !activeInHierarchy)
				Engine.Deactivate(this);
		}

		/// <summary>
		/// Adds a component; as the engine's serializer does, each public field of a [Serializable]
		/// plain class type gets a new instance.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type type = field.FieldType;
				if (type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null && field.GetValue(component) == null)
					field.SetValue(component, Activator.CreateInstance(type));
			}
			components.Add(component);
			if (activeInHierarchy && !Engine.building)
				component.Activate();
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>The components of this object and of its active children.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		/// <summary>Calls the method on every script of the object; false when none has it.</summary>
		public bool SendMessage(string methodName, object value)
		{
			List<MonoBehaviour> receivers = components.OfType<MonoBehaviour>().Where(b => b.Has(methodName)).ToList();
			foreach (MonoBehaviour receiver in receivers)
			{
				if (value == null)
					receiver.Call(methodName);
				else
					receiver.Call(methodName, value);
			}
			return receivers.Count > 0;
		}
	}
}
