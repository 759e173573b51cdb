/*
 * Runs the game-over screen: it relays GameOverView button signals to replay, main menu,
 * leaderboard and rewarded-ad actions, and fills score, record and earnings text when
 * RecordUpdatedSignal arrives. On every UI state change it stops the ad button's pulse. On
 * entering GAMEOVER it restarts the pulse if the button is interactable and decides whether to
 * show the gift button. StateChanged reads the interactable flag that OnRecordUpdated sets, so the
 * pulse reflects the current round only when the record update is handled first. A successful
 * rewarded ad credits the round's earnings once more and doubles the shown figure.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using strange.extensions.context.api;


namespace ALVIMEX.Game
{

	public class GameOverMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject] public GameOverView view { get; private set; }
		[Inject] public UIStateService uiState { get; set; }
		[Inject] public ReplayGameSignal replayGameSignal { get; set; }
		[Inject] public RecordUpdatedSignal recordUpdatedSignal { get; set; }
		[Inject] public PlayerModel playerModel { get; set; }
		[Inject] public MainMenuSignal mainMenuSignal { get; set; }
		[Inject] public AchievementService achievementService { get; set; }
		[Inject] public ShopModel shopModel { get; set; }
		[Inject] public UIStateChangeSignal stateChangeSignal { get; set; }
		[Inject] public AudioService audioService { get; set; }
		[Inject] public EconomyService economy { get; set; }
		[Inject] public AdService adService { get; set; }
		[Inject] public CurrencyUpdatedSignal currencyUpdatedSignal { get; set; }
		[Inject] public GameAnalytics analytics { get; set; }
		[Inject] public LocalizationService lang { get; set; }

		

		public override void OnRegister()
		{
			view.replyButtonClicked.AddListener( OnReplyButtonPressed);
			view.homeButtonClicked.AddListener( OnHomeButtonPressed);
			view.leaderboardsButtonClicked.AddListener( OnLeaderboardPressed);
			view.watchAdButtonClicked.AddListener( OnWatchAdButton);

			recordUpdatedSignal.AddListener( OnRecordUpdated);
			view.giftClicked.AddListener( OnGiftPressed);

			stateChangeSignal.AddListener( StateChanged);
		}

		public override void OnRemove()
		{
			view.replyButtonClicked.RemoveListener( OnReplyButtonPressed);
			view.homeButtonClicked.RemoveListener( OnHomeButtonPressed);
			view.leaderboardsButtonClicked.RemoveListener( OnLeaderboardPressed);
			view.watchAdButtonClicked.RemoveListener( OnWatchAdButton);
			view.giftClicked.RemoveListener( OnGiftPressed);

			recordUpdatedSignal.RemoveListener( OnRecordUpdated);
			stateChangeSignal.RemoveListener( StateChanged);
		}

		public void OnRecordUpdated( int record)
		{
			// A new record is one strictly above playerModel.Record; with record 120 and a stored
			// 100 the label reads NEW_RECORD and shows 120, while an equal or lower value shows
			// SCORE and playerModel.Points.
			bool IsNewRecord = ( record > playerModel.Record);
			
			view.scoreLabel.text = IsNewRecord ? lang.T("L.NEW_RECORD") : lang.T("L.SCORE");
			view.points.text = IsNewRecord ? record.ToString() : playerModel.Points.ToString();
			view.record.text = playerModel.Record.ToString();
			// The ad offer is enabled only when this round earned something and an ad is ready.
			view.watchAdButton.interactable = playerModel.CurrentGameEarnings > 0 && adService.HasAdAvailable();
			// The prefix is a TextMeshPro inline sprite tag that draws the coin icon before the
			// number.
			view.earnings.text = "<sprite=\"coin\" index=\"0\">" + playerModel.CurrentGameEarnings.ToString();
		}

		public void OnWatchAdButton()
		{
			analytics.CustomEvent( "GameOverAd");
			// Music is pushed to -999 while the ad plays and set back to 0 in OnWatchedAd;
			// GamesBeforeAd is reset as soon as the ad is requested, whatever the outcome.
			audioService.SetBackgroundMusicVolume( -999f);
			adService.ShowIncentivized( OnWatchedAd);
			playerModel.GamesBeforeAd = 0;
		}

		public void OnWatchedAd( bool success)
		{
			audioService.SetBackgroundMusicVolume( 0f);

			if( success)
			{
				analytics.CustomEvent( "GameOverAdSuccess");

				// Adds the round's earnings a second time, then doubles the shown figure: 50
				// earned adds 50 more to Currency and the label shows 100. Saving before the
				// dispatch lets currency listeners read the new total.
				playerModel.Currency += playerModel.CurrentGameEarnings;
				playerModel.Save();
				currencyUpdatedSignal.Dispatch();

				playerModel.CurrentGameEarnings *= 2;
				view.earnings.text = "<sprite=\"coin\" index=\"0\">" + playerModel.CurrentGameEarnings.ToString();
				view.earnings.DOKill( true);
				view.earnings.transform.DOPunchScale( new Vector3(0.4f, 0.4f, 0.4f), 0.5f, 10, 1f);

				// Disables the button and kills its looping pulse so the reward can't be claimed
				// twice and the button rests at normal scale.
				view.watchAdButton.interactable = false;
				view.watchAdButton.transform.DOKill( true);
				view.watchAdButton.transform.localScale = Vector3.one;
			}
			else
			{
				analytics.CustomEvent( "GameOverAdFail");
			}
		}


		public void OnReplyButtonPressed()
		{
			replayGameSignal.Dispatch();
		}
		
		public void OnHomeButtonPressed()
		{
			mainMenuSignal.Dispatch();
		}

		public void OnLeaderboardPressed()
		{
			analytics.CustomEvent( "GameOverLeaderboard");
			achievementService.OpenLeaderboard();
		}

		public void StateChanged( UIState state)
		{
			// The pulse loops forever (SetLoops -1), so it is killed and the scale reset on every
			// state change, including leaving game over.
			view.watchAdButton.transform.DOKill( true);
			view.watchAdButton.transform.localScale = Vector3.one;

			if( state != UIState.GAMEOVER)
				return;

			if( view.watchAdButton.interactable)
				view.watchAdButton.transform.DOScale( new Vector3( 1.1f, 0.9f, 1f), 0.35f).SetLoops( -1, LoopType.Yoyo);

			UpdateGift();
		}

		public void UpdateGift()
		{
			bool IsGift = economy.ShouldGiveGift();
			view.giftButton.gameObject.SetActive( IsGift);
			if( !IsGift)
				return;
		}

		public void OnGiftPressed()
		{
			
			int amount = shopModel.GetRandomGiftPrize();
			economy.GivePrize( amount);

			Vector2 giftAnchor = view.giftPrize.transform.GetComponent<RectTransform>().anchoredPosition;
			// The prize label is reset to y 0 and then rises to 100 while fading in and back out
			// over about 2 s, and the gift button hides so it can't be pressed again.
			giftAnchor.y = 0f;
			view.giftPrize.transform.GetComponent<RectTransform>().anchoredPosition = giftAnchor;

			view.giftText.text = "+"+amount.ToString();
			view.giftPrize.DOFade( 1f, 1f).SetLoops( 2, LoopType.Yoyo);
			view.giftPrize.transform.DOLocalMoveY( 100f, 1f);

			view.giftButton.gameObject.SetActive( false);

			audioService.PlayFX( "Prize");
		}
	}
}
