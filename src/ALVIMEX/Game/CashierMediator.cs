/*
 * Plays cashier animations in response to game signals: game start plays "Adjust", and each served
 * client plays "Hand" or "Adjust" at random. OnRemove detaches the listeners that OnRegister
 * added.
 */
using UnityEngine;

namespace ALVIMEX.Game
{
	public class CashierMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject]
		public CashierView view {
			get;
			set;
		}

		[Inject]
		public GameStartedSignal gameStartedSignal {
			get;
			set;
		}

		[Inject]
		public ClientServedSignal clientServedSignal {
			get;
			set;
		}

		public override void OnRegister()
		{
			clientServedSignal.AddListener(OnClientServed);
			gameStartedSignal.AddListener (OnGameStarted);
		}

		public override void OnRemove()
		{
			clientServedSignal.RemoveListener (OnClientServed);
			gameStartedSignal.RemoveListener (OnGameStarted);
		}
		
		public void OnGameStarted()
		{
			view.animator.Play ("Adjust");
		}

		public void OnClientServed()
		{
			// Random.value lies in [0, 1], so about four serves in five play "Hand".
			if (Random.value > 0.2f)
				view.animator.Play ("Hand");
			else
				view.animator.Play ("Adjust");
		}
	}
}
