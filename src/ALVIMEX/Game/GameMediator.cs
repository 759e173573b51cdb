/*
 * Drives the in-game HUD by turning game and view signals into text, visibility and tween changes
 * on GameView. OnRegister subscribes to signals for start, death, continue, points, currency,
 * combos, big orders, rush hour, level change and the view's pause, continue and home signals, and
 * OnRemove removes the same set. Registration also copies the cashier and bag world positions into
 * GameService and the button strip's horizontal world extent into GameModel. Pausing starts either
 * from the Escape key in Update or from the view's pause button, and both reach OnGamePaused
 * through view.onPauseSignal. Death and going home share one teardown: hide the pause panel
 * instantly, stop the warning and rush-hour blinks, then hide the whole canvas group.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

using strange.extensions.context.api;

namespace ALVIMEX.Game
{
	public class GameMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject] public GameView view { get; set; }
		[Inject] public GameStartedSignal gameStartedSignal { get; set; }
		[Inject] public PlayerDiedSignal playerDiedSignal { get; set; }
		[Inject] public ContinueGameSignal continueGame { get; set; }
		[Inject] public GameService gameService { get; set; }
		[Inject] public PlayerModel playerModel { get; set; }
		[Inject] public GamePausedSignal gamePausedSignal { get; set; }
		[Inject] public QuitHomeSignal quitHomeSignal { get; set; }
		[Inject] public PointsUpdatedSignal pointsUpdatedSignal { get; set; }
		[Inject] public CurrencyUpdatedSignal currencyUpdatedSignal { get; set; }
		[Inject] public ComboSignal comboSignal { get; set; }
		[Inject] public RushHourStartedSignal rushHourStarted { get; set; }
		[Inject] public RushHourEndedSignal rushHourEnded { get; set; }
		[Inject] public BigOrderSignal bigOrderSignal { get; set; }
		[Inject] public BigOrderCompleted bigOrderCompleted { get; set; }
		[Inject] public LevelChangedSignal levelChangedSignal { get; set; }
		[Inject] public AudioService audioService { get; set; }
		[Inject] public FirstClientAppearedSignal firstClientAppearedSignal { get; set; }
		[Inject] public LocalizationService lang { get; set;}
		[Inject] public FoodButtonPressed foodButtonPressedSignal { get; set; }
		[Inject] public UIStateService stateService { get; set; }
		[Inject] public GameModel gameModel { get; set; }


		private bool IsViewVisible;

		public const float MAX_POINTS = 99999;
		/// <summary>
		/// Target tint and scale for the press feedback in OnFoodButtonPressed; both tweens yoyo
		/// back to the button's original values.
		/// </summary>
		private Color buttonPressedColor = new Color( 0.8f, 0.8f, 0.8f, 1f);
		private Vector3 buttonPressedScale = new Vector3( 0.9f, 0.9f, 0.9f);

		/// <summary>
		/// These are localization keys, not display text; GetRandomSuccessMessage passes one
		/// through lang.T.
		/// </summary>
		public string[] successMessages = new string[] { "L.SUCCESS_01", "L.SUCCESS_02", "L.SUCCESS_03" };

		public override void OnRegister()
		{
			gameStartedSignal.AddListener( OnGameStarted);
			playerDiedSignal.AddListener(OnPlayerDied);
			continueGame.AddListener( OnGameContinue);
			
			view.onPauseSignal.AddListener( OnGamePaused);
			view.onContinueSignal.AddListener( OnGameUnpaused);
			view.onHomeSignal.AddListener( OnGoHome);
			foodButtonPressedSignal.AddListener( OnFoodButtonPressed);
			
			pointsUpdatedSignal.AddListener( OnPointsUpdated);
			currencyUpdatedSignal.AddListener( OnCurrencyUpdated);
			// Fills the currency label right away, so the HUD shows the stored amount before any
			// CurrencyUpdatedSignal arrives.
			view.currency.text = playerModel.Currency.ToString();

			comboSignal.AddListener( OnCombo);
			bigOrderSignal.AddListener( OnBigOrderSignal);
			bigOrderCompleted.AddListener( OnBigOrderCompleted);
			levelChangedSignal.AddListener( OnLevelChanged);
			firstClientAppearedSignal.AddListener( OnFirstClient);
			rushHourStarted.AddListener( OnRushHourStarted);
			rushHourEnded.AddListener( OnRushHourEnded);
			
			gameService.cashierPosition = view.cashierPosition.position;
			gameService.bagPosition = view.bagPosition.position;
			
			CalculateButtonBounds();
		}
		
		/// <summary>
		/// Removes exactly the handlers added in OnRegister, so a removed mediator stops reacting
		/// to game-wide signals.
		/// </summary>
		public override void OnRemove() 
		{
			gameStartedSignal.RemoveListener(OnGameStarted);
			playerDiedSignal.RemoveListener(OnPlayerDied);
			continueGame.RemoveListener( OnGameContinue);

			view.onPauseSignal.RemoveListener( OnGamePaused);
			view.onContinueSignal.RemoveListener( OnGameUnpaused);
			view.onHomeSignal.RemoveListener( OnGoHome);
			foodButtonPressedSignal.RemoveListener( OnFoodButtonPressed);

			pointsUpdatedSignal.RemoveListener( OnPointsUpdated);
			currencyUpdatedSignal.RemoveListener( OnCurrencyUpdated);

			comboSignal.RemoveListener( OnCombo);
			bigOrderSignal.RemoveListener( OnBigOrderSignal);
			bigOrderCompleted.RemoveListener( OnBigOrderCompleted);
			levelChangedSignal.RemoveListener( OnLevelChanged);
			firstClientAppearedSignal.RemoveListener( OnFirstClient);
			rushHourStarted.RemoveListener( OnRushHourStarted);
			rushHourEnded.RemoveListener( OnRushHourEnded);
		}

		public void CalculateButtonBounds()
		{
			Vector3[] corners = new Vector3[4];
			// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in that order,
			// so index 0 and 3 give the strip's left and right edges; a container spanning world x
			// -2 to 2 stores ButtonsStartX -2 and ButtonsEndX 2.
			view.buttonsContainer.GetWorldCorners( corners);
			Vector3 start = corners[0];
			Vector3 end = corners[3];
			
			gameModel.ButtonsStartX = start.x;
			gameModel.ButtonsEndX = end.x;
		}

		public void OnFirstClient()
		{
			// Players who already passed the tutorial never see it; nothing in this class hides
			// the tutorial again.
			if( playerModel.PassedTutorial)
				return;

			view.tutorialView.gameObject.SetActive( true);
		}

		public void OnGameContinue()
		{
			SetViewVisibility( true);
		}
		
		public void OnGamePaused()
		{
			audioService.LowPass( true);
			gamePausedSignal.Dispatch( true);

			// SetUpdate(true) runs the fade on unscaled time so it still plays while
			// Time.timeScale is 0, and the panel only starts taking clicks once the half-second
			// fade completes.
			view.pausePanel.DOFade( 1f, 0.5f).SetUpdate( true).OnComplete( () => {
				view.pausePanel.interactable = true;
				view.pausePanel.blocksRaycasts = true;
			});
		}

		public void OnPointsUpdated( int points)
		{
			view.points.text = points.ToString();
			FXFactory.PointsEffect( view.points.transform);
		}

		public void OnCurrencyUpdated()
		{
			view.currency.text = playerModel.Currency.ToString();
		}
		
		public void OnGameUnpaused()
		{
			audioService.LowPass( false);
			gamePausedSignal.Dispatch( false);
			HidePauseDialog( true);
		}

		/// <summary>
		/// Restores audio and dispatches unpause first, then hides the panel without a tween, since
		/// the whole HUD is hidden on the next lines anyway, and only then dispatches
		/// quitHomeSignal.
		/// </summary>
		public void OnGoHome()
		{
			audioService.LowPass( false);
			gamePausedSignal.Dispatch( false);
			HidePauseDialog( false);
			HideSigns();
			SetViewVisibility( false);
			quitHomeSignal.Dispatch();
		}

		public void OnGameStarted()
		{
			view.points.transform.localScale = Vector3.one;
			view.points.text = "0";
			SetViewVisibility( true);
		}

		public void HidePauseDialog( bool animated = false)
		{
			// Input is cut before any fade starts, so a fading panel stops catching clicks at
			// once; animated fades alpha to 0 over 0.5 s on unscaled time, otherwise alpha snaps
			// to 0.
			view.pausePanel.interactable = false;
			view.pausePanel.blocksRaycasts = false;
		
			if( animated)
				view.pausePanel.DOFade( 0f, 0.5f).SetUpdate( true);
			else
				view.pausePanel.alpha = 0;
		}

		public void OnPlayerDied()
		{
			HidePauseDialog( false);
			HideSigns();
			SetViewVisibility( false);
		}
		
		private void SetViewVisibility( bool IsVisible)
		{
			IsViewVisible = IsVisible;
			// Alpha, raycast blocking and interactable switch together, so a hidden HUD neither
			// shows nor receives input.
			view.canvasGroup.alpha = IsVisible ? 1f : 0f;
			view.canvasGroup.blocksRaycasts = IsVisible;
			view.canvasGroup.interactable = IsVisible;
		}

		private void HideSigns()
		{
			FXFactory.StopBlinkImage( view.warningImage);
			FXFactory.StopBlinkImage( view.rushHourImage);

			view.warningImage.gameObject.SetActive( false);
			view.rushHourImage.gameObject.SetActive( false);
		}

		public void OnFoodButtonPressed( int idx)
		{
			// Indexes 0, 1 and 2 select the three button backgrounds; any other index leaves
			// button null and the method returns without effect.
			Image button = null;
			if( idx == 0)
				button = view.buttonOne;
			else if( idx == 1)
				button = view.buttonTwo;
			else if( idx == 2)
				button = view.buttonThree;

			if( button == null)
				return;

			// DOKill(true) completes any running tween first, so rapid presses restart from the
			// original scale and color instead of drifting; the scale dips to 0.9 over 0.1 s and
			// returns in 0.1 s.
			button.transform.DOKill( true);
			button.transform.DOScale( buttonPressedScale, 0.1f).SetLoops( 2, LoopType.Yoyo);
			button.DOKill( true);
			button.DOColor( buttonPressedColor, 0.2f).SetLoops( 2, LoopType.Yoyo);
		}
		
		public void OnCombo( int num)
		{
			// A combo of 3 shows "3xCOMBO"; this text is not passed through localization.
			view.comboText.text = num+"xCOMBO";
			FXFactory.ShowCombo( view.comboText);
		}
		
		public void OnBigOrderSignal()
		{
			view.warningImage.gameObject.SetActive( true);
			FXFactory.BlinkImage( view.warningImage);
		}
		
		public void OnRushHourStarted()
		{
			view.rushHourImage.gameObject.SetActive( true);
			FXFactory.BlinkImage( view.rushHourImage);

			
			view.messageText.text = lang.T("L.RUSH_HOUR");
			FXFactory.GameMessage( view.messageText);
		}

		public void OnRushHourEnded()
		{
			// Mirrors OnBigOrderCompleted: play the bonus sound, take down the sign and show a
			// random localized success message.
			audioService.PlayFX( "BigBonus");

			view.rushHourImage.gameObject.SetActive( false);
			FXFactory.StopBlinkImage( view.rushHourImage);
			view.messageText.text = GetRandomSuccessMessage();
			FXFactory.GameMessage( view.messageText);
		}
		
		public void OnBigOrderCompleted()
		{			
			audioService.PlayFX( "BigBonus");

			view.warningImage.gameObject.SetActive( false);
			FXFactory.StopBlinkImage( view.warningImage);
			view.messageText.text = GetRandomSuccessMessage();

			FXFactory.GameMessage( view.messageText);
		}
		
		public void OnLevelChanged( LevelView level)
		{
			// Needs at least three sprites in level.buttons; fewer throws IndexOutOfRangeException
			// when the level changes.
			view.iconOne.sprite = level.buttons[ 0];
			view.iconTwo.sprite = level.buttons[ 1];
			view.iconThree.sprite = level.buttons[ 2];
		}

		public string GetRandomSuccessMessage()
		{
			// The integer Random.Range excludes its max, so with three keys the index is 0, 1 or
			// 2.
			return lang.T( successMessages[ Random.Range(0, successMessages.Length)]);
		}

		void Update ()
		{
			// Escape only pauses during PLAY and while not already paused, and it goes through
			// view.OnPausedPressed so IsPaused is set exactly as with the on-screen button.
			if( stateService.state != UIState.PLAY)
				return;

            if( Input.GetKeyDown( KeyCode.Escape) && !view.IsPaused)
                view.OnPausedPressed();
		}
	}
}
