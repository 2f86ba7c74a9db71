// Stand-in for the Unity engine's scene manager: a build list of scene names, each made by the
// host's builder; a load takes effect at the end of the frame and keeps DontDestroyOnLoad objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		static List<(string name, Action build)> buildList = new List<(string name, Action build)>();
		static int activeIndex = -1;
		static int pendingIndex = -1;
		static AsyncOperation pendingOperation;

		/// <summary>Adds a scene to the end of the build list (the host's build settings).</summary>
		public static void AddToBuild(string name, Action build)
		{
			buildList.Add((name, build));
		}

		internal static void Reset()
		{
			buildList.Clear();
			activeIndex = -1;
			pendingIndex = -1;
			pendingOperation = null;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = activeIndex, name = activeIndex < 0 ? string.Empty : buildList[activeIndex].name };
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Request(sceneBuildIndex, sceneBuildIndex.ToString());
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Request(buildList.FindIndex(s => s.name == sceneName), sceneName);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return Request(sceneBuildIndex, sceneBuildIndex.ToString());
		}

		static AsyncOperation Request(int index, string label)
		{
			if (index < 0 || index >= buildList.Count)
			{
				Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			pendingIndex = index;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		/// <summary>Loads the requested scene, if any: the old scene's objects go, the builder makes the new ones and they wake.</summary>
		internal static bool LoadPending()
		{
			if (pendingIndex < 0)
				return false;
			int index = pendingIndex;
			AsyncOperation operation = pendingOperation;
			pendingIndex = -1;
			foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null && !o.keep).ToList())
				Engine.DestroyNow(root);
			int first = Engine.objects.Count;
			Engine.building = true;
			try
			{
				buildList[index].build();
			}
			finally
			{
				Engine.building = false;
			}
			activeIndex = index;
			foreach (GameObject made in Engine.objects.Skip(first).ToList())
			{
				if (!made.destroyed && made.activeInHierarchy)
				{
					foreach (Component component in made.components.ToList())
						component.Activate();
				}
			}
			operation.progress = 1;
			operation.isDone = true;
			return true;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
