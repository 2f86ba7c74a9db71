// Stand-in for the Unity engine's player loop, driven by the console host: the objects of the
// loaded scenes, frames (Start, Update, coroutines, then destruction and scene loads at the end),
// activation and cloning.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static List<Routine> newRoutines = new List<Routine>();
		internal static bool building;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		/// <summary>Every object of the loaded scenes, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects
		{
			get { return objects; }
		}

		/// <summary>Set by Application.Quit: the host stops.</summary>
		public static bool quit { get; internal set; }

		/// <summary>A fresh engine: no objects, no scenes, time at normal speed.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			newRoutines.Clear();
			SceneManager.Reset();
			Input.Reset();
			Time.timeScale = 1;
			Time.deltaTime = 0;
			AudioListener.volume = 1;
			quit = false;
		}

		/// <summary>One frame of the given length in seconds, scaled by Time.timeScale.</summary>
		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Input.NextFrame();
			routines.AddRange(newRoutines);
			newRoutines.Clear();
			List<Component> live = StartDue();
			foreach (Component component in live)
			{
				if (!component.destroyed && component.gameObject.activeInHierarchy)
					component.Tick();
			}
			foreach (Routine routine in routines.ToList())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
					continue;
				}
				routine.wait -= Time.deltaTime;
				if (routine.wait <= 0)
					Step(routine);
			}
			FlushDestroyed();
			if (SceneManager.LoadPending())
				FlushDestroyed();
		}

		/// <summary>Runs the Starts that are due, as a frame begins (physics events come after them); returns the live components.</summary>
		public static List<Component> StartDue()
		{
			List<Component> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
			foreach (MonoBehaviour behaviour in live.OfType<MonoBehaviour>())
			{
				if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
					behaviour.StartOnce();
			}
			return live;
		}

		/// <summary>Loads a scene of the build list at once, as the player does at its start.</summary>
		public static void Load(int buildIndex)
		{
			SceneManager.LoadScene(buildIndex);
			SceneManager.LoadPending();
			FlushDestroyed();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Step(routine))
				newRoutines.Add(routine);
		}

		static bool Step(Routine routine)
		{
			bool more;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(routine);
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wait = wait == null ? 0 : wait.seconds;
			return true;
		}

		internal static void Activate(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToList())
				component.Activate();
			foreach (Transform child in gameObject.transform.children.ToList())
			{
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
			}
		}

		internal static void Deactivate(GameObject gameObject)
		{
			foreach (Component component in gameObject.components)
				component.live = false;
			foreach (Transform child in gameObject.transform.children)
				Deactivate(child.gameObject);
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.parent = parent;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
				copy.components.Add(component.Clone(copy));
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal static void FlushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				List<Object> doomed = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in doomed)
					DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject gameObject = o as GameObject;
			if (gameObject == null)
			{
				Component component = (Component)o;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			foreach (Transform child in gameObject.transform.children.ToList())
				DestroyNow(child.gameObject);
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			gameObject.destroyed = true;
			gameObject.transform.parent = null;
			objects.Remove(gameObject);
		}
	}
}
