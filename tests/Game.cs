using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The console host on a fresh engine and a fresh save folder, fed commands as a player types them.
/// </summary>
public sealed class Game : IDisposable
{
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "rally-test-" + Guid.NewGuid());
	Host host;

	public Game(string scene = null)
	{
		Directory.CreateDirectory(Folder);
		Start(scene);
	}

	/// <summary>The program starts (again) on the same save folder.</summary>
	public string Start(string scene = null)
	{
		GameControl.Control = null;
		RuntimeAssetsManager.objRAManagerControl = null;
		host = new Host();
		return Capture(() => host.Start(Folder, scene));
	}

	/// <summary>Runs the commands and returns what the game printed.</summary>
	public string Run(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (string command in commands)
				host.Run(command);
		});
	}

	static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static GameObject Object(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	public static bool Shown(string name)
	{
		return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	public static string Text(string name)
	{
		return Object(name).GetComponent<Text>().text;
	}

	public void Dispose()
	{
		Directory.Delete(Folder, true);
	}
}
