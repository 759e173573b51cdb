/*
 * Mediates the continue screen. OnRegister wires the view's three click signals to handlers and
 * subscribes to currency, player-died and UI-state signals, and OnRemove unsubscribes those same
 * six. Watching an ad or paying coins both end in ContinueGameSignal, while cancelling dispatches
 * GameOverSignal. PlayerDiedSignal refreshes the score label, and UIStateChangeSignal shows the
 * continue animator object only in the CONTINUE state.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace ALVIMEX.Game
{
    public class ContinueMediator: Mediator
    {
        [Inject]
        public ContinueView view {
            get;
            private set;
        }

        [Inject]
        public UIStateService uiState {
            get;
            set;
        }

        [Inject]
        public ReplayGameSignal replayGameSignal {
            get;
            set;
        }

        [Inject]
        public PlayerModel playerModel {
            get;
            set;
        }

        [Inject]
        public MainMenuSignal mainMenuSignal {
            get;
            set;
        }

		[Inject]
		public AdService adService {
			get;
			set;
		}

        [Inject]
        public GameOverSignal gameOverSignal {
            get;
            set;
        }

        [Inject]
        public PlayerDiedSignal playerDiedSignal {
            get;
            set;
        }

        [Inject]
        public ContinueGameSignal continueSignal {
            get;
            set;
        }

        [Inject]
        public CurrencyUpdatedSignal currencyUpdatedSignal {
            get;
            set;
        }

        [Inject]
        public ShopModel shopModel {
            get;
            set;
        }

        [Inject]
        public CheckForAdSignal checkAdSignal {
            get;
            set;
        }

		[Inject]
		public GameAnalytics analytics {
			get;
			set;
		}

		[Inject]
		public UIStateChangeSignal uiStateChanged {
            get;
            set;
        }

        [Inject]
        public AudioService audioService {
            get;
            set;
        }

		public override void OnRegister()
		{
			view.cancelButtonClicked.AddListener (OnCancelButtonClicked);
			view.buyContinueClicked.AddListener (OnBuyContinuePressed);
			view.watchAdClicked.AddListener (OnWatchAdPressed);
			currencyUpdatedSignal.AddListener (OnCurrencyUpdated);
			playerDiedSignal.AddListener (OnPlayerDied);
			uiStateChanged.AddListener (OnUIStatechange);
            // The price label is filled once, at registration. The TextMeshPro sprite tag draws
            // the coin icon before the number, so a price of 50 reads as the coin followed by 50.
            view.continuePriceText.text = "<sprite=\"coin\" index=\"0\">" + shopModel.GetContinuePrice().ToString ();
		}

		public override void OnRemove()
		{
			view.cancelButtonClicked.RemoveListener (OnCancelButtonClicked);
			view.buyContinueClicked.RemoveListener (OnBuyContinuePressed);
			view.watchAdClicked.RemoveListener (OnWatchAdPressed);
			currencyUpdatedSignal.RemoveListener (OnCurrencyUpdated);
			playerDiedSignal.RemoveListener (OnPlayerDied);
			uiStateChanged.RemoveListener (OnUIStatechange);
		}

		public void OnCurrencyUpdated()
		{

		}

		public void OnPlayerDied()
		{
			// Copies the model's points into the score label each time the player-died signal
			// fires.
			view.scoreText.text = playerModel.Points.ToString ();
		}

		/// <summary>
		/// Grants a continue without touching currency: it logs the event, sets the ad flag on the
		/// player model and dispatches the continue signal.
		/// </summary>
		public void OnWatchAdPressed()
		{
            analytics.CustomEvent("ContinueAd");
            playerModel.playerOwnsAVideoAd = true;
            continueSignal.Dispatch();
		}

		public void OnBuyContinuePressed()
		{
            // The price is read once, so the affordability check and the deduction use the same
            // value.
            int price = shopModel.GetContinuePrice();

            // Too few coins silently ignores the press, with no analytics and no signal. An equal
            // balance is enough: 50 coins against a price of 50 leaves 0.
            if (playerModel.Currency < price)
                return;
            
            analytics.CustomEvent("ContinueCurrency");


            // The balance is deducted and saved before either signal fires, so listeners already
            // see the reduced currency.
            playerModel.Currency -= price;
            playerModel.Save ();
            currencyUpdatedSignal.Dispatch ();
            continueSignal.Dispatch ();
		}

		public void OnCancelButtonClicked()
        {
            // Cancelling logs the event and ends the run through GameOverSignal.
            analytics.CustomEvent("CancelContinue");
            gameOverSignal.Dispatch ();
		}

        public void OnUIStatechange(UIState state)
        {
            // Any state other than CONTINUE deactivates the animator's GameObject.
            view.continueAnimator.gameObject.SetActive(state == UIState.CONTINUE);
        }
    }
}
