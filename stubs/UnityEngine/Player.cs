// Stand-in for the Unity player: the frame loop, the life cycle, coroutines and scenes, with Time,
// Application, PlayerPrefs, Debug, Screen and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Not Unity's: the player's own part, which the tests and the example drive.
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Object> destroyed = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<MonoBehaviour> building;
		internal static string nextLevel;
		internal static int frame;

		// A fresh engine and plug-in state.
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			destroyed.Clear();
			scenes.Clear();
			building = null;
			nextLevel = null;
			frame = 0;
			Time.time = Time.deltaTime = 0;
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = "";
			Application.systemLanguage = SystemLanguage.English;
			Application.openedURL = null;
			Input.touches = new Touch[0];
			RenderSettings.ambientIntensity = 1;
			if (Directory.Exists(Application.persistentDataPath))
				Directory.Delete(Application.persistentDataPath, true);
			Prime31.EtceteraAndroid.progressDialog = Prime31.EtceteraAndroid.lastAlert = Prime31.EtceteraAndroid.lastEmail = null;
			Vuforia.BehaviourComponentFactory.Instance = null;
		}

		// What a scene file would hold: the builder runs when the scene loads.
		public static void Scene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Builds objects as a scene is built: every Awake runs once all of them and their fields are in place.
		public static void Build(Action build)
		{
			List<MonoBehaviour> outer = building;
			building = new List<MonoBehaviour>();
			build();
			List<MonoBehaviour> built = building;
			building = outer;
			built.ForEach(Awake);
		}

		// Loads a scene now: what is not kept goes, and the scene's builder runs.
		public static void Load(string name)
		{
			nextLevel = null;
			foreach (GameObject o in objects.Where(o => !Root(o).kept).ToList())
				Kill(o);
			Application.loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue(name, out build))
				Build(build);
		}

		public static void Step(int frames = 1, float deltaTime = 1f / 60)
		{
			for (int i = 0; i < frames; i++)
			{
				frame++;
				Time.deltaTime = deltaTime;
				Time.time += deltaTime;
				List<MonoBehaviour> live = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
				live.ForEach(Awake);
				foreach (MonoBehaviour b in live)
					if (Runs(b) && !b.started)
					{
						b.started = true;
						Call(b, "Start", null);
					}
				foreach (string message in new[] { "FixedUpdate", "Update" })
					foreach (MonoBehaviour b in live)
						if (Runs(b) && b.started)
							Call(b, message, null);
				Resume(false);
				Resume(true);
				foreach (Object o in destroyed.ToList())
					if (o is GameObject)
						Kill((GameObject)o);
					else if (o is Component)
						((Component)o).gameObject.components.Remove((Component)o);
				destroyed.Clear();
				routines.RemoveAll(r => r.owner.gameObject.destroyed);
				if (nextLevel != null)
					Load(nextLevel);
			}
		}

		internal static void Added(Component component)
		{
			var script = component as MonoBehaviour;
			if (script != null && building != null)
				building.Add(script);
			else if (script != null)
				Awake(script);
		}

		static void Awake(MonoBehaviour b)
		{
			if (!b.awoken && b.gameObject.activeInHierarchy && !b.gameObject.destroyed)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed && b.gameObject.components.Contains(b);
		}

		static GameObject Root(GameObject o)
		{
			return o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
		}

		static void Kill(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (Transform child in o.transform.children)
				Kill(child.gameObject);
		}

		// Scripts' methods are found by name, private ones too, as Unity does.
		internal static MethodInfo Method(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null)
					return m;
			}
			return null;
		}

		internal static object Call(MonoBehaviour script, string name, object value)
		{
			MethodInfo m = Method(script.GetType(), name);
			if (m == null)
				return null;
			return m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
		}

		// The first step runs at once.
		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var r = new Routine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			r.Next();
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToList())
				if (r.Ready(endOfFrame))
					r.Next();
		}
	}

	internal sealed class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		int frame;
		float until;
		bool endOfFrame;
		WWW www;

		// yield null or any other value waits a frame; WaitForSeconds, WaitForEndOfFrame and WWW as Unity waits on them.
		internal bool Ready(bool atEnd)
		{
			return Player.routines.Contains(this) && endOfFrame == atEnd && (atEnd || frame < Player.frame)
				&& Time.time >= until && (www == null || www.isDone);
		}

		internal void Next()
		{
			frame = Player.frame;
			if (!routine.MoveNext())
			{
				Player.routines.Remove(this);
				return;
			}
			object wait = routine.Current;
			endOfFrame = wait is WaitForEndOfFrame;
			until = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
			www = wait as WWW;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum SystemLanguage
	{
		English,
		French,
		German
	}

	public static class Application
	{
		// Set by the device.
		public static SystemLanguage systemLanguage;

		// Not Unity's: the last address opened, for a test to read.
		public static string openedURL;

		public static string loadedLevelName { get; internal set; } = "";

		// The folder that holds the copied Resources and StreamingAssets.
		public static string dataPath
		{
			get { return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory); }
		}

		// As on Android, streaming assets are read through a URL.
		public static string streamingAssetsPath
		{
			get { return "file://" + dataPath + "/StreamingAssets"; }
		}

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "player-data")).FullName; }
		}

		// Both take effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			Player.nextLevel = name;
		}

		public static void LoadLevelAsync(string name)
		{
			Player.nextLevel = name;
		}

		// No browser here: the address is logged.
		public static void OpenURL(string url)
		{
			openedURL = url;
			Debug.Log("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			string value;
			return prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			prefs.Clear();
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
			Console.Error.WriteLine(message);
		}
	}

	// Set by the device.
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Input
	{
		// Fed by the device each frame.
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}
}
