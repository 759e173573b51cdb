/*
 * Exposes the HUD references that GameMediator drives and three signals for pause, home and
 * continue. Each button method sets IsPaused before dispatching, so listeners already see the new
 * flag. GameMediator.Update reads IsPaused to ignore Escape while paused.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
	public class GameView : strange.extensions.mediation.impl.View
	{
		/// <summary>
		/// The icon images get LevelView.buttons[0..2] on a level change, while buttonOne to
		/// buttonThree are the backgrounds that flash and shrink on a press.
		/// </summary>
		[Header("Buttons")]
		public Image iconOne;
		public Image iconTwo;
		public Image iconThree;

		[Header("ButtonsBg")]
		public RectTransform buttonsContainer;
		public Image buttonOne;
		public Image buttonTwo;
		public Image buttonThree;

		[Header("Positions")]
		public Transform clientStart;
		public Transform cashierPosition;
		public Transform bagPosition;

		[Header("Misc")]
		public CanvasGroup canvasGroup;
		public CanvasGroup pausePanel;
		public RectTransform tutorialView;

		[Header("Text")]
		public TextMeshProUGUI points;
		public TextMeshProUGUI currency;
		public TextMeshProUGUI comboText;
		public TextMeshProUGUI messageText;

		public Image rushHourImage;
		public Image warningImage;

		public Signal onPauseSignal = new Signal();
		public Signal onHomeSignal = new Signal();
		public Signal onContinueSignal = new Signal();

		public bool IsPaused;


		public void OnPausedPressed()
		{
			IsPaused = true;
			onPauseSignal.Dispatch();
		}
		
		public void OnHomePressed()
		{
			IsPaused = false;
			onHomeSignal.Dispatch();
		}

		public void OnContinue()
		{
			IsPaused = false;
			onContinueSignal.Dispatch();
		}
	}
}
