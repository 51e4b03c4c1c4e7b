// Stand-in for the Unity engine: the player loop, level loading, input, time and the other statics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement {
	/// <summary>
	/// What the start drives: the levels' builders, the scene's objects and one frame at a time.
	/// </summary>
	public static class Loop {
		internal static List<GameObject> Objects = new List<GameObject>();
		public static Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static bool Quit;
		internal static string pendingLevel;
		internal static List<GameObject> doomed = new List<GameObject>();

		// Takes a hierarchy that a builder made out of the scene, to be instantiated later.
		public static void Prefab(GameObject aRoot) {
			foreach (Transform t in aRoot.GetComponentsInChildren<Transform>()) {
				Objects.Remove(t.gameObject);
			}
		}

		public static void Load(string aName) {
			foreach (GameObject o in Objects) {
				o.destroyed = true;
			}
			Objects.Clear();
			Levels[aName]();
			foreach (GameObject o in Objects.ToList()) {
				Send(o, "Awake", null);
			}
		}

		public static void Frame() {
			Time.time += Time.deltaTime;
			for (List<MonoBehaviour> fresh; (fresh = All<MonoBehaviour>().FindAll(b => !b.started)).Count > 0;) {
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call(b, "Start");
				}
			}
			List<MonoBehaviour> live = All<MonoBehaviour>();
			foreach (MonoBehaviour b in live) {
				Call(b, "FixedUpdate");
			}
			Physics.Step();
			foreach (MonoBehaviour b in live) {
				Call(b, "Update");
			}
			Input.last = new HashSet<string>(Input.held);
			foreach (GameObject o in doomed) {
				o.transform.parent?.children.Remove(o.transform);
				foreach (Transform t in o.GetComponentsInChildren<Transform>()) {
					t.gameObject.destroyed = true;
					Objects.Remove(t.gameObject);
				}
			}
			doomed.Clear();
			if (pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}

		// The components of the scene's active objects.
		public static List<T> All<T>() where T : class {
			var found = new List<T>();
			foreach (GameObject o in Objects) {
				if (o.activeInHierarchy) {
					found.AddRange(o.components.OfType<T>());
				}
			}
			return found;
		}

		internal static void Send(GameObject aObject, string aName, object aValue) {
			foreach (MonoBehaviour b in aObject.components.OfType<MonoBehaviour>().ToList()) {
				Call(b, aName, aValue);
			}
		}

		// As the engine does, an exception in a script is printed and the frame goes on.
		internal static void Call(MonoBehaviour aBehaviour, string aName, object aValue = null) {
			MethodInfo method = aBehaviour.GetType().GetMethod(aName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke(aBehaviour, method.GetParameters().Length == 0 ? null : new[] { aValue });
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}
	}
}

namespace UnityEngine {
	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { Escape, Mouse0 }

	/// <summary>
	/// The start sets what is held and the axes each frame. A name is down in the first frame it
	/// is held.
	/// </summary>
	public static class Input {
		public static HashSet<string> held = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> last = new HashSet<string>();

		public static bool GetButton(string aName) { return held.Contains(aName); }
		public static bool GetButtonDown(string aName) { return held.Contains(aName) && !last.Contains(aName); }
		public static bool GetKeyDown(KeyCode aKey) { return GetButtonDown(aKey.ToString()); }
		public static float GetAxis(string aName) { return axes.GetValueOrDefault(aName); }
		public static float GetAxisRaw(string aName) { return GetAxis(aName); }
	}

	public static class Application {
		public static void LoadLevel(string aName) { Loop.pendingLevel = aName; }
		public static void Quit() { Loop.Quit = true; }
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static bool lockCursor;
	}

	public static class Debug {
		public static void Log(object aMessage) { Console.WriteLine(aMessage); }
	}

	/// <summary>
	/// Floats kept in playerprefs.txt in the working directory, one key=value a line.
	/// </summary>
	public static class PlayerPrefs {
		const string Path = "playerprefs.txt";

		static Dictionary<string, float> Read() {
			var prefs = new Dictionary<string, float>();
			if (File.Exists(Path)) {
				foreach (string line in File.ReadAllLines(Path)) {
					string[] pair = line.Split('=');
					prefs[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
				}
			}
			return prefs;
		}

		public static float GetFloat(string aKey) { return Read().GetValueOrDefault(aKey); }

		public static void SetFloat(string aKey, float aValue) {
			Dictionary<string, float> prefs = Read();
			prefs[aKey] = aValue;
			File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static Vector3 onUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
				} while (v.magnitude > 1 || v.magnitude < 0.01f);
				return v.normalized;
			}
		}
	}

	// The editor draws gizmos; the loop never calls for them.
	public static class Gizmos {
		public static Color color;
		public static void DrawWireCube(Vector3 aCenter, Vector3 aSize) { }
	}

	public static class RenderSettings {
		public static Color fogColor;
	}
}
