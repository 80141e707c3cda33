// Stand-in for the rest of the UnityEngine surface the game calls: values, time, input, scenes,
// application, resources, audio (state only, no sound) and physics (none: nothing is hit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		/// <summary>
		/// Unity's Vector3.Lerp clamps t to 0..1, but this stub does not: t = 2 from (0,0,0) to
		/// (1,0,0) gives (2,0,0).
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public enum KeyCode { Escape }

	public enum SystemLanguage { English, Korean, Russian, Indonesian, Thai }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { public string text; }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody2D : Component { public bool isKinematic; }
	public class Collider : Component { }
	public class Camera : Behaviour { public Ray ScreenPointToRay(Vector3 position) { return new Ray(); } }
	public struct Ray { }
	public struct RaycastHit { public Collider collider { get { return null; } } }
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		/// <summary>
		/// Unity's float Range can return max itself, but NextDouble stays below 1, so this stub
		/// never does: Range(0f, 1f) gives at least 0 and less than 1.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	/// <summary>What the host sets for the coming frame: keys held. There is no pointer: taps reach handlers.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static void Press(KeyCode key) { keys.Add(key); }
		internal static void Release() { keys.Clear(); }
	}

	/// <summary>A device build: not the editor. Quit ends the host's loop; OpenURL prints the address.</summary>
	public static class Application
	{
		static string dataPath;

		public static bool isEditor { get { return false; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ru": return SystemLanguage.Russian;
					case "id": return SystemLanguage.Indonesian;
					case "th": return SystemLanguage.Thai;
					default: return SystemLanguage.English;
				}
			}
		}

		public static string persistentDataPath
		{
			// Unity's persistentDataPath is read-only. Here a setter lets the host point it at
			// another folder and creates that folder, and the first read with none set falls back
			// to .pour-game under the user's profile.
			get { return dataPath ?? (persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pour-game")); }
			set { dataPath = value; Directory.CreateDirectory(value); }
		}

		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }
	}

	/// <summary>Reads the files under Resources/ beside the program: .txt gives a TextAsset, .png a Texture2D.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string found in Directory.GetFiles(dir, file + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(found) != file) continue;
				// Only .txt and .png files load here. Unity also reads text assets with other
				// extensions such as .json or .bytes, which give null in this stub.
				if (found.EndsWith(".txt")) return new TextAsset { name = file, text = File.ReadAllText(found) };
				if (found.EndsWith(".png")) return new Texture2D { name = file };
			}
			return null;
		}
	}

	/// <summary>
	/// Stand-in for Google Play Games behind Unity's Social API (a sign-in service): a local player
	/// signs in; reports are kept here, and refused while nobody is signed in.
	/// </summary>
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (localUser.authenticated) achievements[achievementID] = progress;
			callback?.Invoke(localUser.authenticated);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (localUser.authenticated) scores[board] = Math.Max(score, scores.TryGetValue(board, out long best) ? best : 0);
			callback?.Invoke(localUser.authenticated);
		}

		public static void ShowAchievementsUI()
		{
			foreach (var a in achievements) Console.WriteLine("[achievement] " + a.Key + " " + a.Value + "%");
		}

		public static void ShowLeaderboardUI()
		{
			foreach (var s in scores) Console.WriteLine("[leaderboard] " + s.Key + " " + s.Value);
		}

		internal static void SignOut() { localUser.authenticated = false; achievements.Clear(); scores.Clear(); }
	}

	public class LocalUser
	{
		public bool authenticated;
		public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; }

	/// <summary>Loads run the host's builder for that index at the end of the current frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
	}
}

// Imported by the game's scripts but unused: the namespaces only need to exist.
namespace UnityEngine.UI { internal static class Placeholder { } }
namespace CodeStage.AntiCheat.ObscuredTypes { internal static class Placeholder { } }
