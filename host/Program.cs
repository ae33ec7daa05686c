// The start: does what the engine and the phone would. Registers the scenes, loads "Splash", runs
// frames of 1/30 s, turns each line of stdin into input (see Player.Commands), prints the game's
// log and each sound that starts, and keeps PlayerPrefs in a file so progress survives a restart.
// Usage: Host [--prefs FILE]   (default file: bungees-prefs.txt in the working folder)
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "bungees-prefs.txt";
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs") prefs = args[i + 1];

		PlayerPrefs.UseFile(prefs);
		AudioSource.Started += source => Console.WriteLine("sound: " + source.clip.name + (AudioListener.volume == 0 || source.volume == 0 ? " (silent)" : string.Empty));
		Scenes.Register();
		Application.LoadLevel("Splash");
		Player.Wait(1);
		Console.WriteLine("ready: " + Player.Commands);

		string line;
		while (!Engine.quitRequested && (line = Console.In.ReadLine()) != null)
		{
			Console.WriteLine("> " + line.Trim());
			if (!Player.Run(line)) Console.WriteLine("commands: " + Player.Commands);
		}
		// The engine saves the preferences when the program ends.
		PlayerPrefs.Save();
		return 0;
	}
}
