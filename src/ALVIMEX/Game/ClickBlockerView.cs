/*
 * A StrangeIoC view exposing one inspector-assigned GameObject for other code to toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;

namespace ALVIMEX.Game {
	public class ClickBlockerView : View {
		public GameObject blocker;
	}
}
