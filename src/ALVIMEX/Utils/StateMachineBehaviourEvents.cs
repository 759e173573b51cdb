/*
 * Relays an animator state's enter and exit callbacks to every registered
 * StateMachineBehaviourBridge, in registration order. Registering a listener that is already in
 * the list is refused with an error log. Removing one that was never added does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALVIMEX.Utils {
	public class StateMachineBehaviourEvents : StateMachineBehaviour {

		private List<StateMachineBehaviourBridge> listeners = new List<StateMachineBehaviourBridge>();

		public void Register(StateMachineBehaviourBridge listener) {
			if (listeners.Contains(listener)) {
				Debug.LogError("Trying to add a State Machine Listener for a second time: " + name);
				return;
			}

			listeners.Add(listener);
		}

		public void UnRegister(StateMachineBehaviourBridge listener) {
			listeners.Remove(listener);
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			for (int i = 0; i < listeners.Count; i++) {
				listeners[i].OnStateEnter(animator, stateInfo, layerIndex);
			}
		}

		// OnStateExit
		override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			for (int i = 0; i < listeners.Count; i++) {
				listeners[i].OnStateExit(animator, stateInfo, layerIndex);
			}
		}
	}
}
