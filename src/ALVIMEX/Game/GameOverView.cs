/*
 * Holds the game-over UI references and turns button callbacks into StrangeIoC signals that
 * GameOverMediator listens to, with no logic of its own. Each public method dispatches one signal.
 * Names differ in places: OnReplyButtonPressed dispatches replyButtonClicked, and
 * OnLeaderboardsPressed dispatches leaderboardsButtonClicked. watchAdButton is enabled, disabled
 * and pulsed by the mediator rather than here.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace ALVIMEX.Game
{
	public class GameOverView : strange.extensions.mediation.impl.View
	{
		public CanvasGroup giftPrize;
		public Text giftText;
		public RectTransform giftButton;
		public RectTransform giftIcon;
		public Button watchAdButton;

		public TextMeshProUGUI scoreLabel;
		public TextMeshProUGUI record;
		public TextMeshProUGUI points;
		public TextMeshProUGUI earnings;

		public strange.extensions.signal.impl.Signal watchAdButtonClicked = new strange.extensions.signal.impl.Signal();
		public strange.extensions.signal.impl.Signal replyButtonClicked = new strange.extensions.signal.impl.Signal();
		public strange.extensions.signal.impl.Signal homeButtonClicked = new strange.extensions.signal.impl.Signal();
		public strange.extensions.signal.impl.Signal leaderboardsButtonClicked = new strange.extensions.signal.impl.Signal();
		public strange.extensions.signal.impl.Signal giftClicked = new strange.extensions.signal.impl.Signal();

		
		public void OnReplyButtonPressed()
		{
			replyButtonClicked.Dispatch();
		}

		public void OnHomeButtonPressed()
		{
			homeButtonClicked.Dispatch();
		}

		public void OnLeaderboardsPressed()
		{
			leaderboardsButtonClicked.Dispatch();
		}

		public void OnGiftPressed()
		{
			giftClicked.Dispatch();
		}

		public void OnWatchAdButton()
		{
			watchAdButtonClicked.Dispatch();
		}
	}
}
