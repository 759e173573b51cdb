// Stand-in for StrangeIoC: signals, views and mediators, [Inject], and the context that binds them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;

/// <summary>
/// Marks a property that the context fills, whatever the setter's visibility.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute { }

namespace strange.extensions.signal.impl {
	public class BaseSignal<TListener> where TListener : Delegate {
		protected List<TListener> listeners = new List<TListener>();

		public void AddListener(TListener listener) => listeners.Add(listener);
		public void RemoveListener(TListener listener) => listeners.Remove(listener);
	}

	public class Signal : BaseSignal<Action> {
		public void Dispatch() {
			foreach (Action listener in listeners.ToArray())
				listener();
		}
	}

	public class Signal<T> : BaseSignal<Action<T>> {
		public void Dispatch(T value) {
			foreach (Action<T> listener in listeners.ToArray())
				listener(value);
		}
	}

	public class Signal<T, U> : BaseSignal<Action<T, U>> {
		public void Dispatch(T first, U second) {
			foreach (Action<T, U> listener in listeners.ToArray())
				listener(first, second);
		}
	}
}

namespace strange.extensions.mediation.impl {
	/// <summary>
	/// Registers with the context of the nearest ContextView above it when it awakes (or, if that
	/// context was not made yet, when it starts), and leaves it when destroyed.
	/// </summary>
	public class View : MonoBehaviour {
		IContext context;

		protected virtual void Awake() => BubbleToContext();

		protected virtual void Start() => BubbleToContext();

		protected virtual void OnDestroy() => context?.RemoveView(this);

		void BubbleToContext() {
			for (Transform node = transform; node != null && context == null; node = node.parent)
				if (node.GetComponent<ContextView>()?.context is IContext found) {
					context = found;
					context.AddView(this);
				}
		}
	}

	public class Mediator : MonoBehaviour {
		public virtual void OnRegister() { }
		public virtual void OnRemove() { }
	}
}

namespace strange.extensions.context.api {
	public interface IContext {
		void AddView(View view);
		void RemoveView(View view);
	}
}

namespace strange.extensions.context.impl {
	public class ContextView : MonoBehaviour {
		public Context context;
	}

	/// <summary>
	/// Binds types to singletons made on first use or to given values, and views to mediators.
	/// </summary>
	public class Context : IContext {
		Dictionary<Type, object> values = new Dictionary<Type, object>();
		HashSet<Type> singletons = new HashSet<Type>();
		Dictionary<Type, Type> mediatorTypes = new Dictionary<Type, Type>();
		Dictionary<View, Mediator> mediators = new Dictionary<View, Mediator>();

		public void BindSingleton(params Type[] types) => singletons.UnionWith(types);

		public void BindValue<T>(T value) => values[typeof(T)] = value;

		public void BindView<TView, TMediator>() where TView : View where TMediator : Mediator =>
			mediatorTypes[typeof(TView)] = typeof(TMediator);

		public T GetInstance<T>() => (T)GetInstance(typeof(T));

		object GetInstance(Type type) {
			if (values.TryGetValue(type, out object value))
				return value;
			if (!singletons.Contains(type))
				throw new InvalidOperationException("Nothing is bound to " + type.FullName);
			value = values[type] = Activator.CreateInstance(type);
			Inject(value);
			return value;
		}

		/// <summary>
		/// Fills the target's [Inject] properties; a property that takes the view gets the view.
		/// </summary>
		public void Inject(object target, View view = null) {
			for (Type type = target.GetType(); type != null; type = type.BaseType)
				foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (property.IsDefined(typeof(InjectAttribute)))
						property.SetValue(target, property.PropertyType.IsInstanceOfType(view) ? view : GetInstance(property.PropertyType));
		}

		public void AddView(View view) {
			if (!mediatorTypes.TryGetValue(view.GetType(), out Type mediatorType))
				return;
			var mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
			mediators[view] = mediator;
			Inject(mediator, view);
			mediator.OnRegister();
		}

		public void RemoveView(View view) {
			if (mediators.Remove(view, out Mediator mediator))
				mediator.OnRemove();
		}
	}
}
