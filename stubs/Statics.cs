// Stand-in for the Unity engine's static services: Time, Input, Debug, Application, AudioListener,
// Gizmos (printed), WaitForSeconds and the attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>The frame's length in seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		R
	}

	public static class Input
	{
		static HashSet<KeyCode> released = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();

		/// <summary>The host lets go of a key: GetKeyUp answers true during the next frame.</summary>
		public static void Release(KeyCode key)
		{
			released.Add(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		internal static void NextFrame()
		{
			up = released;
			released = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			released.Clear();
			up.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	public static class Application
	{
		/// <summary>The save folder, set by the host.</summary>
		public static string persistentDataPath { get; set; }

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Prints each shape in world coordinates, after Gizmos.matrix.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawSphere(Vector3 center, float radius)
		{
			Debug.Log("gizmo sphere at " + matrix.MultiplyPoint(center) + " radius " + radius + " " + color);
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			Debug.Log("gizmo wire sphere at " + matrix.MultiplyPoint(center) + " radius " + radius + " " + color);
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Debug.Log("gizmo line " + matrix.MultiplyPoint(from) + " to " + matrix.MultiplyPoint(to) + " " + color);
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
			Debug.Log("gizmo cube at " + matrix.MultiplyPoint(center) + " size " + size + " turned " + matrix.rotation.eulerAngles + " " + color);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
