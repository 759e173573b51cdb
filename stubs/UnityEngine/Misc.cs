// Stand-in for the Unity engine's logging, saved prefs, attributes, camera, animator, sprites,
// canvas groups and audio.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}

	public static class Gizmos {
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public class Camera : Component { }

	/// <summary>
	/// Remembers the state it was last told to play, on which layer and from which normalized time.
	/// </summary>
	public class Animator : Component {
		public string state;
		public int layer;
		public float normalizedTime;

		public void Play(string stateName, int layer = -1, float normalizedTime = 0) {
			state = stateName;
			this.layer = layer;
			this.normalizedTime = normalizedTime;
		}
	}

	public struct AnimatorStateInfo { }

	public class StateMachineBehaviour : Object {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Renderer : Component {
		protected virtual Vector3 size => Vector3.zero;

		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size));
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public int sortingOrder;

		protected override Vector3 size => sprite == null ? Vector3.zero : (Vector3)sprite.size;
	}

	/// <summary>
	/// Art is a blank placeholder: a sprite is a size with no pixels.
	/// </summary>
	public class Sprite : Object {
		public Vector2 size;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class AudioClip : Object { }

	/// <summary>
	/// There is no sound device; the source remembers the last clip it was given.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value) {
			parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
	}
}
