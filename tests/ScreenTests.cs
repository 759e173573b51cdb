/*
 * Drives the game's screens through their signals and checks the views each one updates. Each test
 * starts a game with StartGame, finds views with Find, and gets signals and services from the
 * context. It dispatches signals or calls button handlers, then advances time with Run or a single
 * Engine.Frame before reading view fields. Where a test checks currency with a newly constructed
 * PlayerModel, the change is expected to persist beyond the context's instance.
 */
using System.Collections.Generic;
using ALVIMEX.Game;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class ScreenTests : GameTest
{
	[Fact]
	public void HudShowsTheRoundAndHidesWithTheSignsStoppedWhenThePlayerDies()
	{
		var context = StartGame();
		var hud = Find<GameView>();

		context.GetInstance<GameStartedSignal>().Dispatch();
		Assert.Equal("0", hud.points.text);
		Assert.Equal(1, hud.canvasGroup.alpha);
		context.GetInstance<PointsUpdatedSignal>().Dispatch(120);
		Assert.Equal("120", hud.points.text);

		context.GetInstance<BigOrderSignal>().Dispatch();
		// Lets the warning sign start blinking before the death hides it.
		Run(0.2f);
		context.GetInstance<PlayerDiedSignal>().Dispatch();
		Run(0.2f);
		Assert.Equal(0, hud.canvasGroup.alpha);
		Assert.False(hud.canvasGroup.interactable);
		Assert.False(hud.warningImage.gameObject.activeSelf);
		// Full alpha on the hidden warning image shows the blink was stopped and reset, not frozen
		// mid-fade.
		Assert.Equal(1, hud.warningImage.color.a);

		context.GetInstance<ContinueGameSignal>().Dispatch();
		Assert.Equal(1, hud.canvasGroup.alpha);
	}

	[Fact]
	public void PauseFadesThePanelInOnUnscaledTimeAndHomeLeavesTheRound()
	{
		var context = StartGame();
		var hud = Find<GameView>();
		var paused = new List<bool>();
		context.GetInstance<GamePausedSignal>().AddListener(paused.Add);
		int quits = 0;
		context.GetInstance<QuitHomeSignal>().AddListener(() => quits++);
		context.GetInstance<GameStartedSignal>().Dispatch();
		// With time scale at zero, the panel alpha can only change if the fade runs on unscaled
		// time.
		Time.timeScale = 0;

		Input.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { true }, paused);
		// While paused, the mixer's low-pass cutoff must sit below 22000; leaving for home
		// restores exactly 22000.
		Assert.True(Find<AudioService>().mixer.GetFloat("LowPassCutoff", out float cutoff) && cutoff < 22000);
		Run(0.25f);
		// Halfway through the fade, alpha must be between 0.2 and 0.8, and the panel stays
		// non-interactable until the fade ends.
		Assert.InRange(hud.pausePanel.alpha, 0.2f, 0.8f);
		Assert.False(hud.pausePanel.interactable);
		Run(0.3f);
		Assert.Equal(1, hud.pausePanel.alpha);
		Assert.True(hud.pausePanel.interactable && hud.pausePanel.blocksRaycasts);

		// A second Escape while already paused must not dispatch another pause.
		Input.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.Single(paused);

		// Resuming dispatches false and disables input at once; the panel then fades out over
		// about half a second.
		hud.OnContinue();
		Assert.Equal(new[] { true, false }, paused);
		Assert.False(hud.pausePanel.interactable);
		Run(0.6f);
		Assert.Equal(0, hud.pausePanel.alpha);

		// In the CONTINUE state, Escape is ignored, so the pause count stays at two.
		context.GetInstance<UIStateService>().state = UIState.CONTINUE;
		Input.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(2, paused.Count);

		// Pausing and then going home quits once, unpauses, hides the HUD and resets the audio
		// filter.
		hud.OnPausedPressed();
		hud.OnHomePressed();
		Assert.Equal(1, quits);
		Assert.False(paused[paused.Count - 1]);
		Assert.Equal(0, hud.canvasGroup.alpha);
		Assert.True(Find<AudioService>().mixer.GetFloat("LowPassCutoff", out cutoff) && cutoff == 22000);
	}

	[Fact]
	public void HudShowsCombosSignsMessagesAndButtonsAndHandsOnItsLayout()
	{
		var context = StartGame();
		var hud = Find<GameView>();

		context.GetInstance<ComboSignal>().Dispatch(3);
		Assert.Equal("3xCOMBO", hud.comboText.text);

		context.GetInstance<BigOrderSignal>().Dispatch();
		Run(0.2f);
		// After 0.2 s the sign is active and partly faded, which shows it blinks.
		Assert.True(hud.warningImage.gameObject.activeSelf);
		Assert.True(hud.warningImage.color.a < 1);
		context.GetInstance<BigOrderCompleted>().Dispatch();
		Assert.False(hud.warningImage.gameObject.activeSelf);
		Assert.Equal("BigBonus", Find<AudioSource>().lastPlayed.name);
		// Completing a big order hides the sign, plays BigBonus and shows one of three praise
		// messages.
		Assert.Contains(hud.messageText.text, new[] { "GREAT!", "AWESOME!", "PERFECT!" });

		context.GetInstance<RushHourStartedSignal>().Dispatch();
		Assert.Equal("RUSH HOUR!", hud.messageText.text);
		Assert.True(hud.rushHourImage.gameObject.activeSelf);

		// The tutorial shows on the first client only while PassedTutorial is false.
		context.GetInstance<PlayerModel>().PassedTutorial = true;
		context.GetInstance<FirstClientAppearedSignal>().Dispatch();
		Assert.False(hud.tutorialView.gameObject.activeSelf);
		context.GetInstance<PlayerModel>().PassedTutorial = false;
		context.GetInstance<FirstClientAppearedSignal>().Dispatch();
		Assert.True(hud.tutorialView.gameObject.activeSelf);

		var level = new GameObject("Level").AddComponent<LevelView>();
		level.buttons = new[] { new Sprite(), new Sprite(), new Sprite() };
		context.GetInstance<LevelChangedSignal>().Dispatch(level);
		// The level's sprites go onto the three icons in order.
		Assert.Equal(new[] { hud.iconOne.sprite, hud.iconTwo.sprite, hud.iconThree.sprite }, level.buttons);

		// Index 1 is the second button, counting from zero. It shrinks below 0.95 by 0.1 s and is
		// back to 1 within three decimals by 0.3 s, while the other buttons stay untouched.
		context.GetInstance<FoodButtonPressed>().Dispatch(1);
		Run(0.1f);
		Assert.True(hud.buttonTwo.transform.localScale.x < 0.95f);
		Assert.Equal(1, hud.buttonOne.transform.localScale.x);
		Run(0.2f);
		Assert.Equal(1, hud.buttonTwo.transform.localScale.x, 3);

		// The expected layout is symmetric: buttons span -3 to 3, and the cashier and bag sit at
		// -1.5 and 1.5.
		Assert.Equal(-3, context.GetInstance<GameModel>().ButtonsStartX);
		Assert.Equal(3, context.GetInstance<GameModel>().ButtonsEndX);
		Assert.Equal(-1.5f, context.GetInstance<GameService>().cashierPosition.x);
		Assert.Equal(1.5f, context.GetInstance<GameService>().bagPosition.x);
	}

	[Fact]
	public void ContinueScreenSellsAContinueOnlyForEnoughCoinsOrForAnAd()
	{
		var context = StartGame();
		var screen = Find<ContinueView>();
		var hud = Find<GameView>();
		var player = context.GetInstance<PlayerModel>();
		int continues = 0, gameOvers = 0;
		context.GetInstance<ContinueGameSignal>().AddListener(() => continues++);
		context.GetInstance<GameOverSignal>().AddListener(() => gameOvers++);
		// 150 coins cover one continue: the first purchase leaves 50, so one continue costs 100
		// here.
		player.Currency = 150;
		player.Points = 42;

		context.GetInstance<PlayerDiedSignal>().Dispatch();
		Assert.Equal("42", screen.scoreText.text);
		context.GetInstance<UIStateService>().state = UIState.CONTINUE;
		Assert.True(screen.continueAnimator.gameObject.activeSelf);

		screen.OnBuyContinue();
		Assert.Equal(50, player.Currency);
		Assert.Equal(50, new PlayerModel().Currency);
		Assert.Equal("50", hud.currency.text);
		Assert.Equal(1, hud.canvasGroup.alpha);
		Assert.Equal(1, continues);

		// With only 50 left, the purchase must change nothing: no coins are taken and no continue
		// is dispatched.
		screen.OnBuyContinue();
		Assert.Equal(50, player.Currency);
		Assert.Equal(1, continues);

		// An ad continue works regardless of coins and marks playerOwnsAVideoAd.
		screen.OnWatchAd();
		Assert.True(player.playerOwnsAVideoAd);
		Assert.Equal(2, continues);

		screen.OnCancleButtonClicked();
		Assert.Equal(1, gameOvers);
		context.GetInstance<UIStateService>().state = UIState.GAMEOVER;
		Assert.False(screen.continueAnimator.gameObject.activeSelf);
	}

	[Fact]
	public void GameOverScreenShowsTheScoreDoublesEarningsForAnAdAndGivesTheGift()
	{
		var context = StartGame();
		var screen = Find<GameOverView>();
		var player = context.GetInstance<PlayerModel>();
		var records = context.GetInstance<RecordUpdatedSignal>();
		player.Record = 100;
		player.Points = 80;
		player.CurrentGameEarnings = 30;

		// 150 beats the stored record of 100, so the label reads NEW RECORD!, the points show 150
		// and the record field still shows the old 100.
		records.Dispatch(150);
		Assert.Equal("NEW RECORD!", screen.scoreLabel.text);
		Assert.Equal("150", screen.points.text);
		Assert.Equal("100", screen.record.text);
		Assert.True(screen.watchAdButton.interactable);
		// 90 does not beat 100, so the label reverts to SCORE and the points show player.Points
		// (80), not the dispatched value.
		records.Dispatch(90);
		Assert.Equal("SCORE", screen.scoreLabel.text);
		Assert.Equal("80", screen.points.text);
		Assert.Equal("<sprite=\"coin\" index=\"0\">30", screen.earnings.text);

		// The ad doubles the shown earnings from 30 to 60, credits 30 to the stored currency and
		// can be used only once.
		screen.OnWatchAdButton();
		Assert.Equal(30, new PlayerModel().Currency);
		Assert.Equal("<sprite=\"coin\" index=\"0\">60", screen.earnings.text);
		Assert.Equal("30", Find<GameView>().currency.text);
		Assert.False(screen.watchAdButton.interactable);
		player.CurrentGameEarnings = 0;
		records.Dispatch(90);
		Assert.False(screen.watchAdButton.interactable);

		int replays = 0, menus = 0;
		context.GetInstance<ReplayGameSignal>().AddListener(() => replays++);
		context.GetInstance<MainMenuSignal>().AddListener(() => menus++);
		screen.OnReplyButtonPressed();
		screen.OnHomeButtonPressed();
		screen.OnLeaderboardsPressed();
		Assert.Equal((1, 1, 1), (replays, menus, context.GetInstance<AchievementService>().leaderboardsOpened));

		var economy = context.GetInstance<EconomyService>();
		// A gift chance of 0 or 1 makes the gift button's visibility deterministic when entering
		// GAMEOVER.
		economy.giftChance = 0;
		context.GetInstance<UIStateService>().state = UIState.GAMEOVER;
		Assert.False(screen.giftButton.gameObject.activeSelf);
		economy.giftChance = 1;
		context.GetInstance<UIStateService>().state = UIState.GAMEOVER;
		Assert.True(screen.giftButton.gameObject.activeSelf);
		// The gift adds 50 coins (30 to 80), shows +50 and hides the button.
		screen.OnGiftPressed();
		Assert.Equal(80, new PlayerModel().Currency);
		Assert.Equal("+50", screen.giftText.text);
		Assert.False(screen.giftButton.gameObject.activeSelf);
		Assert.Equal("Prize", Find<AudioSource>().lastPlayed.name);
	}

	[Fact]
	public void CashierAdjustsAtTheStartAndMostlyHandsOverWhenAClientIsServed()
	{
		var context = StartGame();
		var animator = Find<CashierView>().animator;

		context.GetInstance<GameStartedSignal>().Dispatch();
		Assert.Equal("Adjust", animator.state);

		var played = new HashSet<string>();
		// Reseeding before both the expected draw and the dispatch makes the handler read the same
		// first value. Values above 0.2 give Hand, otherwise Adjust.
		for (int seed = 0; seed < 20; seed++) {
			Random.InitState(seed);
			string expected = Random.value > 0.2f ? "Hand" : "Adjust";
			Random.InitState(seed);
			context.GetInstance<ClientServedSignal>().Dispatch();
			Assert.Equal(expected, animator.state);
			played.Add(animator.state);
		}
		// The 20 seeds must produce both outcomes, so the choice really is random.
		Assert.Equal(2, played.Count);
	}
}
