// Stand-in for the Unity engine: objects, components and transforms, with only what the game's
// scripts, the example host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Copies the whole hierarchy; fields that point into the original hierarchy are pointed at
		/// the copies.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			var copies = new Dictionary<object, object>();
			GameObject copy = Copy(original, copies);
			copy.transform.localPosition = original.transform.position;
			foreach (var component in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(component) is object value && copies.TryGetValue(value, out object mapped))
							field.SetValue(component, mapped);
			Engine.Wake(copy);
			return copy;
		}

		/// <summary>
		/// The rotation is ignored here; Unity sets the copy's rotation to it.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> copies) {
			// Every copied object, children included, gets "(Clone)" added to its name here; Unity
			// adds it only to the root of the copy.
			var copy = new GameObject(original.name + "(Clone)", original.active);
			copies[original] = copy;
			foreach (Component component in original.components) {
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			copy.transform = (Transform)copies[original.transform];
			copy.transform.parentTransform = null;
			copy.transform.children = new List<Transform>();
			foreach (Transform child in original.transform) {
				Transform childCopy = Copy(child.gameObject, copies).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		/// <summary>
		/// Takes effect at once here, with OnDestroy run during the call; Unity destroys objects
		/// only after the current frame's update.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) {
				foreach (Transform child in gameObject.transform)
					Destroy(child.gameObject);
				foreach (Component component in gameObject.components.ToList())
					Destroy(component);
				gameObject.destroyed = true;
				gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
				Engine.objects.Remove(gameObject);
			} else if (obj is Component component && !component.destroyed) {
				component.destroyed = true;
				if (component.awoken)
					Engine.Call(component, "OnDestroy");
				component.gameObject.components.Remove(component);
			}
		}

		/// <summary>
		/// Inactive objects are searched here too; Unity's FindObjectOfType returns only components
		/// on active objects.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object {
			return Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keepOnLoad;

		public Transform transform { get; internal set; }

		internal GameObject(string name, bool active) {
			this.name = name;
			this.active = active;
			Engine.objects.Add(this);
		}

		/// <summary>
		/// With RectTransform among the types the object gets it as its transform, as UI objects do.
		/// </summary>
		public GameObject(string name, params Type[] types) : this(name, true) {
			transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
			Engine.Wake(this);
		}

		Component Attach(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component AddComponent(Type type) {
			Component component = Attach(type);
			Engine.Wake(this);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	/// <summary>
	/// Position, scale and parent; the world position goes through each parent's position and scale,
	/// while rotation is only kept, not applied.
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>
		/// Setting it keeps the world position and scale, as the engine does.
		/// </summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 worldPosition = position, worldScale = lossyScale;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				localScale = value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
			}
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Vector3 InverseTransformPoint(Vector3 point) => Vector3.Divide(point - position, lossyScale);

		/// <summary>
		/// Adds the angles axis by axis; Unity composes rotations, so results differ once more than
		/// one axis turns.
		/// </summary>
		public void Rotate(Vector3 eulers) => eulerAngles += eulers;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition {
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		/// <summary>
		/// Fills bottom-left, top-left, top-right and bottom-right around the centre.
		/// </summary>
		public void GetWorldCorners(Vector3[] corners) {
			Vector3 half = Vector3.Scale(lossyScale, sizeDelta) / 2, center = position;
			corners[0] = center + new Vector3(-half.x, -half.y);
			corners[1] = center + new Vector3(-half.x, half.y);
			corners[2] = center + new Vector3(half.x, half.y);
			corners[3] = center + new Vector3(half.x, -half.y);
		}
	}
}
