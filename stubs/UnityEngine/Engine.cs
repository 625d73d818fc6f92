// A plain stand-in for the Unity engine: the scenes, the frame loop and the engine's static services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	/// <summary>The host's side: it registers the scenes, opens one and runs the frames.</summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static string scene;
		internal static List<Object> doomed = new List<Object>();
		internal static string nextScene;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void Register(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys every scene object and builds the scene registered under the name.</summary>
		public static void Load(string name) {
			foreach (var o in objects) Destroyed(o);
			objects.Clear();
			doomed.Clear();
			scene = name;
			scenes[name]();
		}

		/// <summary>One frame: Start once, then Update, on the active objects that were there when it began;
		/// during runs between the two, as the engine's own event handling does.</summary>
		public static void Frame(float deltaTime, Action during = null) {
			Time.deltaTime = deltaTime;
			var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.started)) {
				s.started = true;
				s.Call("Start");
			}
			if (during != null) during();
			foreach (var s in scripts.Where(s => s.gameObject.activeSelf)) s.Call("Update");
			Physics.Step(deltaTime);
			Input.Clear();
			foreach (var d in doomed.ToList()) {
				if (d is GameObject o) {
					objects.Remove(o);
					Destroyed(o);
				} else if (d is Component c) {
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			doomed.Clear();
			if (nextScene != null) {
				var name = nextScene;
				nextScene = null;
				Load(name);
			}
		}

		static void Destroyed(GameObject o) {
			o.destroyed = true;
			foreach (var c in o.components) c.destroyed = true;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		/// <summary>max is left out.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Application {
		public static string persistentDataPath {
			get {
				var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static event Action quitting;
		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.nextScene = name; }
		public static void Quit() { if (quitting != null) quitting(); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
	}

	public class Sprite : Object { }
	public class Texture : Object { }
}
