/*
 * Runs a console session: Start makes the save folder, resets the engine, loads one scene and runs
 * a first frame, then Run turns each typed line into a command. Commands act on Engine.Objects and
 * on the static buttons table, which each scene builder replaces, so Run spots a scene change by
 * comparing the table's reference. An exception from a command is printed and the session goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the first scene, routes the player's typed commands to the
/// active scene's objects and buttons, and lets frames of 0.1 s pass.
/// </summary>
public class Host
{
	/// <summary>
	/// Seconds of unscaled time per frame; Engine.Frame multiplies it by Time.timeScale, so at
	/// timeScale 0.5 a frame lasts 0.05 s.
	/// </summary>
	public const float FrameStep = 0.1f;

	/// <summary>The active scene's buttons by their objects' names, set by its builder: what the OnClick does, then the handler.</summary>
	public static Dictionary<string, Action> buttons = new Dictionary<string, Action>();

	public void Start(string saveFolder, string sceneName)
	{
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
		Engine.Reset();
		List<string> names = Scenes.Register();
		// No argument picks build index 0; an unknown name gives -1 from IndexOf, prints the list
		// and falls back to 0.
		int index = sceneName == null ? 0 : names.IndexOf(sceneName);
		if (index < 0)
		{
			Console.WriteLine("no scene " + sceneName + "; scenes: " + string.Join(", ", names));
			index = 0;
		}
		Engine.Load(index);
		// A first frame at once, so the scene's due Starts have run before the first command.
		Engine.Frame(FrameStep);
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Builders assign a new dictionary, so a changed reference after the command means a scene
		// was built during it.
		Dictionary<string, Action> sceneButtons = buttons;
		try
		{
			if (words.Length > 0)
				Command(words);
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.Message);
		}
		if (buttons != sceneButtons)
			Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		return !Engine.quit;
	}

	void Command(string[] words)
	{
		// The words after the command are rejoined with single spaces, so names with spaces still
		// match but runs of spaces collapse to one.
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "click":
				// 'click Level 3' becomes the key Level3; any other click uses the whole rest, as
				// in 'click Play'.
				string name = words.Length > 2 && words[1] == "Level" ? "Level" + words[2] : rest;
				if (buttons.ContainsKey(name) && OnScreen(name))
					buttons[name]();
				else
					Console.WriteLine(name + " is not on the screen; buttons: " + string.Join(", ", buttons.Keys.Where(OnScreen)));
				break;
			case "frames":
				// A count that is not a number throws in int.Parse, and Run prints the error; the
				// loop stops early once the game quits.
				int count = words.Length > 1 ? int.Parse(words[1]) : 1;
				for (int i = 0; i < count && !Engine.quit; i++)
					Engine.Frame(FrameStep);
				break;
			case "enter":
			case "hit":
				// Due Starts run first, so an object created or activated since the last frame has
				// started before it is touched.
				Engine.StartDue();
				Touch(words);
				break;
			case "key":
				KeyCode key;
				if (Enum.TryParse(rest, out key))
					Input.Release(key);
				else
					Console.WriteLine("unknown key " + rest);
				break;
			case "gizmos":
				Gizmos.matrix = Matrix4x4.identity;
				Gizmos.color = Color.white;
				GameObject drawn = Find(rest);
				if (drawn != null && !drawn.SendMessage("OnDrawGizmos", null))
					Console.WriteLine(rest + " draws no gizmos");
				break;
			case "show":
				if (words.Length == 1)
				{
					foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf))
						Screen(root, 0);
				}
				else
				{
					GameObject shown = Find(rest);
					if (shown != null)
						State(shown);
				}
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command " + words[0] + "; commands: click BUTTON, frames N, enter OBJECT COLLIDER, hit OBJECT COLLIDER, key K, gizmos OBJECT, show [OBJECT], quit");
				break;
		}
	}

	/// <summary>A collider of the given name enters the trigger OBJECT, or collides with it.</summary>
	void Touch(string[] words)
	{
		if (words.Length < 3)
		{
			Console.WriteLine("usage: " + words[0] + " OBJECT COLLIDER");
			return;
		}
		GameObject target = Find(words[1]);
		if (target == null)
			return;
		// A throwaway object named after the collider carries it for the call and is destroyed
		// right after.
		Collider collider = new GameObject(words[2]).AddComponent<Collider>();
		bool received = words[0] == "enter"
			? target.SendMessage("OnTriggerEnter", collider)
			: target.SendMessage("OnCollisionEnter", new Collision { collider = collider });
		UnityEngine.Object.Destroy(collider.gameObject);
		if (!received)
			Console.WriteLine(words[1] + " does not react to " + (words[0] == "enter" ? "triggers" : "collisions"));
	}

	/// <summary>A button can be pressed only while its object is active in the hierarchy.</summary>
	static bool OnScreen(string name)
	{
		// Any active object of that name counts, including a different object that shares the
		// button's name.
		return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	/// <summary>An object of the loaded scenes by name, an active one first.</summary>
	static GameObject Find(string name)
	{
		// OrderBy is stable, so among objects of equal activity the first created wins.
		GameObject found = Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (found == null)
			Console.WriteLine("no object " + name);
		return found;
	}

	static void Screen(GameObject shown, int depth)
	{
		Text text = shown.GetComponent<Text>();
		Slider slider = shown.GetComponent<Slider>();
		// Two spaces of indent per depth, so a grandchild of a root starts with four.
		string line = new string(' ', depth * 2) + shown.name;
		if (text != null && text.enabled && text.text != string.Empty)
			line += ": \"" + text.text + "\"";
		if (slider != null)
			line += ": " + slider.value;
		Console.WriteLine(line);
		foreach (Transform child in shown.transform)
		{
			if (child.gameObject.activeSelf)
				Screen(child.gameObject, depth + 1);
		}
	}

	static void State(GameObject shown)
	{
		Console.WriteLine(shown.name + " [" + shown.tag + "] " + (shown.activeInHierarchy ? "active" : "inactive") + " at " + shown.transform.position + " turned " + shown.transform.eulerAngles);
		if (shown.transform.childCount > 0)
			Console.WriteLine("  children: " + string.Join(", ", shown.transform.Cast<Transform>().Select(c => c.name)));
		// GetComponentsInChildren also returns the children's components, so the filter keeps only
		// the object's own and leaves out Transform.
		foreach (Component component in shown.GetComponentsInChildren<Component>().Where(c => c.gameObject == shown && !(c is Transform)))
		{
			// Only public instance fields of primitive types, string, Color, Vector3 and
			// GameObject are listed; properties are never listed.
			IEnumerable<string> values = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType == typeof(Color) || f.FieldType == typeof(Vector3) || f.FieldType == typeof(GameObject))
				.Select(f => f.Name + "=" + Value(f.GetValue(component)));
			Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(" ", values));
		}
	}

	static string Value(object value)
	{
		GameObject gameObject = value as GameObject;
		if (gameObject != null)
			return gameObject.name;
		return value is string ? "\"" + value + "\"" : value + "";
	}
}
