// Stand-in for Unity's player loop and scene loader. Not a Unity API: the host (example/) and the
// tests drive it. Each Step is one 0.02 s frame: pending Starts, the host's input, due Invokes,
// FixedUpdate (none while Time.timeScale is 0), Update, tweens; a requested scene loads at its end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		class Invocation { public MonoBehaviour target; public string method; public double due; public long order; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static List<MonoBehaviour> loading;
		static int? requestedScene;
		static long invokeCount;
		static double time;

		internal static int activeScene = -1;

		/// <summary>What the game's scripts threw; Unity logs these and goes on, and so does the loop.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(int buildIndex, Action builder) { builders[buildIndex] = builder; }

		/// <summary>Every live component, in the order their objects were made.</summary>
		public static IEnumerable<Component> Components
		{
			get { return objects.ToList().SelectMany(o => o.components.ToList()).Where(c => !c.destroyed); }
		}

		public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null).ToList(); } }
		public static IEnumerable<GameObject> Children(GameObject go) { return go.transform.children.Select(t => t.gameObject).ToList(); }

		/// <summary>A fresh engine, as when the program starts: no objects and no service state.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList()) Destroy(go);
			objects.Clear(); behaviours.Clear(); kept.Clear(); invocations.Clear(); Errors.Clear();
			requestedScene = null; activeScene = -1; time = 0; QuitRequested = false;
			Time.timeScale = 1;
			Input.Release();
			PlayerPrefsElite.Forget();
			Social.SignOut();
			SupersonicEvents.Clear();
			Supersonic.Agent.interstitialReady = false;
			BannerView.onScreen = false;
			UnityPurchasing.storePaysForTests = false;
		}

		public static void Step(Action input = null)
		{
			time += FrameTime * Time.timeScale;
			foreach (var b in Live())
			{
				if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
			}
			if (input != null) Call(input);
			RunInvocations();
			if (Time.timeScale != 0) Broadcast("FixedUpdate");
			Broadcast("Update");
			foreach (var b in Live())
			{
				if (b.started && Runs(b)) Call(() => b.Tween(FrameTime));
			}
			Input.Release();
			if (requestedScene != null) Load(requestedScene.Value);
		}

		internal static void RequestLoad(int buildIndex) { requestedScene = buildIndex; }

		static void Load(int buildIndex)
		{
			requestedScene = null;
			foreach (var go in Roots) if (!kept.Contains(go)) Destroy(go);
			activeScene = buildIndex;
			loading = new List<MonoBehaviour>();
			builders[buildIndex]();
			var made = loading;
			loading = null;
			// Awake is sent to each new behaviour even when its object is inactive, whereas Unity
			// holds Awake back until the object is first active; AddComponent and Instantiate do
			// the same.
			foreach (var b in made) if (!b.destroyed) Send(b, "Awake");
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static Component AddComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (loading != null) loading.Add(b); else Send(b, "Awake");
			}
			return c;
		}

		internal static void Keep(Object obj)
		{
			var go = obj as GameObject ?? ((Component)obj).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			kept.Add(go);
		}

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			// The object is marked destroyed and taken out of the lists at once, and no OnDestroy
			// is sent, whereas Unity defers destruction to the end of the frame and calls
			// OnDestroy.
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (var c in go.components) Destroy(c);
				foreach (var child in Children(go)) Destroy(child);
				go.transform.parent = null;
				objects.Remove(go);
				kept.Remove(go);
			}
			else if (obj is MonoBehaviour b)
			{
				behaviours.Remove(b);
				invocations.RemoveAll(i => ReferenceEquals(i.target, b));
			}
		}

		// Copies the object with its children and components; references that point inside the
		// original point inside the copy. The copy's behaviours get Awake at once.
		internal static T Instantiate<T>(T original) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<MonoBehaviour>();
			Clone(source, map, made).name = source.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>().ToList()) Remap(c, map);
			foreach (var b in made) Send(b, "Awake");
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<object, object> map, List<MonoBehaviour> made)
		{
			var copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			var memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (var c in source.components.Where(c => !c.destroyed && !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and unserialized ones included,
				// whereas Unity's Instantiate copies only serialized fields; the copy also shares
				// any reference-type field that Remap does not replace.
				var cc = (Component)memberwiseClone.Invoke(c, null);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
				if (cc is MonoBehaviour b) { b.started = false; behaviours.Add(b); made.Add(b); }
			}
			foreach (var child in Children(source)) Clone(child, map, made).transform.parent = copy.transform;
			return copy;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					// Only arrays and lists directly in a field are rebuilt and remapped;
					// references nested deeper still point into the original, whereas Unity remaps
					// every serialized reference.
					if (value is Object && map.TryGetValue(value, out var mapped)) f.SetValue(c, mapped);
					else if (value is Array array)
					{
						var copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object o && map.TryGetValue(o, out var m)) copy.SetValue(m, i);
						}
						f.SetValue(c, copy);
					}
					else if (value is IList list)
					{
						var copy = (IList)Activator.CreateInstance(value.GetType());
						foreach (var item in list) copy.Add(item is Object o && map.TryGetValue(o, out var m) ? m : item);
						f.SetValue(c, copy);
					}
				}
			}
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay)
		{
			invocations.Add(new Invocation { target = target, method = method, due = time + delay, order = invokeCount++ });
		}

		internal static void Cancel(MonoBehaviour target, string method)
		{
			invocations.RemoveAll(i => ReferenceEquals(i.target, target) && i.method == method);
		}

		// Runs, earliest first, the invocations due now that were pending when the phase began; one
		// that an earlier call cancels does not run.
		static void RunInvocations()
		{
			long limit = invokeCount;
			while (true)
			{
				var next = invocations.Where(i => i.order < limit && i.due <= time + 1e-6)
					.OrderBy(i => i.due).ThenBy(i => i.order).FirstOrDefault();
				if (next == null) return;
				invocations.Remove(next);
				if (!next.target.destroyed && FindMethod(next.target.GetType(), next.method) == null)
					Errors.Add(new MissingMethodException(next.target.GetType().Name, next.method));
				Send(next.target, next.method);
			}
		}

		static List<MonoBehaviour> Live() { return behaviours.Where(b => !b.destroyed).ToList(); }
		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Broadcast(string message)
		{
			foreach (var b in Live()) if (b.started && Runs(b)) Send(b, message);
		}

		/// <summary>Calls the method of that name on the behaviour, at any access level, if it has one.</summary>
		public static void Send(MonoBehaviour target, string method, params object[] args)
		{
			if (target.destroyed) return;
			var m = FindMethod(target.GetType(), method);
			if (m != null) Call(() => m.Invoke(target, args));
		}

		/// <summary>The method of that name declared on the type or a base type, at any access level.</summary>
		public static MethodInfo FindMethod(Type type, string name)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
				if (m != null) return m;
			}
			return null;
		}

		static void Call(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				var error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Errors.Add(error);
				Console.Error.WriteLine("[error] " + error);
			}
		}
	}
}
