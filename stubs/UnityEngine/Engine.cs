// Stand-in for the Unity engine's player loop, time, input, coroutines and scene loading. The host
// (the example, or a test) drives it one frame at a time through Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
			public int steppedIn;
		}

		/// <summary>
		/// Runs one frame: Start before a component's first Update, then Update, then the coroutines
		/// that are due, then a scene load asked for during the frame.
		/// </summary>
		public static void Frame(float deltaTime = 1f / 60) {
			frame++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Live())
				if (!behaviour.started && IsLive(behaviour)) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in Live())
				if (behaviour.started && IsLive(behaviour))
					Call(behaviour, "Update");
			foreach (Routine routine in routines.ToList())
				if (!IsLive(routine.owner))
					routines.Remove(routine);
				else if (routine.steppedIn < frame && Time.time >= routine.resumeAt)
					Step(routine);
			Input.keysDown.Clear();
			SceneManager.LoadPending();
		}

		/// <summary>
		/// Clears the world, time, input, saved prefs and tweens, for a host that starts again.
		/// </summary>
		public static void Reset() {
			foreach (GameObject gameObject in objects.ToList())
				Object.Destroy(gameObject);
			routines.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.keysDown.Clear();
			PlayerPrefs.DeleteAll();
		}

		/// <summary>
		/// A snapshot of the awoken behaviours; whether each is still live is checked as it is called.
		/// </summary>
		static List<MonoBehaviour> Live() =>
			objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(c => c.awoken).ToList();

		static bool IsLive(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

		/// <summary>
		/// Calls Awake on the components of an active object and its children that have not had it.
		/// </summary>
		internal static void Wake(GameObject gameObject) {
			if (loading || !gameObject.activeInHierarchy)
				return;
			foreach (Component component in gameObject.components.ToList())
				if (!component.awoken) {
					component.awoken = true;
					Call(component, "Awake");
				}
			foreach (Transform child in gameObject.transform)
				Wake(child.gameObject);
		}

		internal static void Call(Component component, string method) {
			component.GetType()
				.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
				?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>
		/// Runs the routine to its first yield at once, as the engine does.
		/// </summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine) {
			routine.steppedIn = frame;
			if (!routine.steps.MoveNext())
				routines.Remove(routine);
			else if (routine.steps.Current is WaitForSeconds wait)
				routine.resumeAt = Time.time + wait.seconds;
		}
	}

	public static class Time {
		public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		/// <summary>
		/// For the host: the key goes down in the coming frame.
		/// </summary>
		public static void Press(KeyCode key) => keysDown.Add(key);
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The host registers each scene's builder under the scene's name.
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loadedScene;
		static string pending;

		/// <summary>
		/// The load happens at the end of the frame: the old scene's objects are destroyed, the new
		/// ones built, and Awake is called once all of them are in place.
		/// </summary>
		public static void LoadScene(string sceneName) => pending = sceneName;

		internal static void LoadPending() {
			if (pending == null)
				return;
			string sceneName = pending;
			pending = null;
			foreach (GameObject gameObject in Engine.objects.Where(o => !o.keepOnLoad && o.transform.parent == null).ToList())
				Object.Destroy(gameObject);
			Engine.loading = true;
			try {
				scenes[sceneName]();
			} finally {
				Engine.loading = false;
			}
			loadedScene = sceneName;
			foreach (GameObject gameObject in Engine.objects.Where(o => o.transform.parent == null).ToList())
				Engine.Wake(gameObject);
		}
	}
}
