// Starts the game: loads the lobby, then plays the typed input (see Host.cs) until it ends, `quit`
// is typed, or the game quits. The first argument, if any, is the save folder.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		var host = new Host(args.Length > 0 ? args[0] : null);
		Console.WriteLine("Saves in " + Application.persistentDataPath + ". Type `show` to see the screen, `quit` to end.");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string output = host.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
	}
}
