using System;
using System.IO;

/// <summary>
/// Starts the game in the console: build index 0 (MainMenu), or the scene named as the argument,
/// then one command a line from standard input until quit or its end.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string saveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		if (string.IsNullOrEmpty(saveFolder))
		{
			saveFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "offroad-rally");
		}

		Host host = new Host();
		host.Start(saveFolder, args.Length > 0 ? args[0] : null);

		string line;
		while ((line = Console.ReadLine()) != null && host.Run(line))
		{
		}
	}
}
