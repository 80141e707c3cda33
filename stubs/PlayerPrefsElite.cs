// Stand-in for the PlayerPrefsElite asset (saved settings): plain key=value lines in a file under
// Application.persistentDataPath, written at each set, so they outlast the program.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsElite
{
	static Dictionary<string, int> values;
	static string loadedFrom;

	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

	static Dictionary<string, int> Values
	{
		get
		{
			if (values != null && loadedFrom == FilePath) return values;
			loadedFrom = FilePath;
			values = new Dictionary<string, int>();
			if (File.Exists(loadedFrom))
			{
				foreach (string line in File.ReadAllLines(loadedFrom))
				{
					int at = line.LastIndexOf('=');
					if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
				}
			}
			return values;
		}
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		return Values.TryGetValue(key, out int v) ? v : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		Values[key] = value;
		File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
	}

	internal static void Forget() { values = null; }
}
