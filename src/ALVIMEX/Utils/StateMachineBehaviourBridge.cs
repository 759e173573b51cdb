using System;
using UnityEngine;

namespace ALVIMEX.Utils {
	/// <summary>
	/// A listener for StateMachineBehaviourEvents: it passes each state enter and exit on to its
	/// handlers.
	/// </summary>
	public class StateMachineBehaviourBridge {
		public event Action<Animator, AnimatorStateInfo, int> stateEntered;
		public event Action<Animator, AnimatorStateInfo, int> stateExited;

		public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			stateEntered?.Invoke(animator, stateInfo, layerIndex);
		}

		public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			stateExited?.Invoke(animator, stateInfo, layerIndex);
		}
	}
}
