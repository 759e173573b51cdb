/*
 * Tests smaller parts of the game one at a time: the parallax background, a snapping scroll grid,
 * encoded saved prefs with the player save, localized texts, fan-out of animator state events,
 * level client multipliers and a few player-loop behaviours. Each test starts from a world reset
 * by GameTest. Only the parallax test boots the whole game; the others build just the objects they
 * need.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALVIMEX.Game;
using ALVIMEX.Utils;
using SmartLocalization;
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

public class PartsTests : GameTest
{
	[Fact]
	public void ParallaxWrapsEachLayerAndFollowsTheCameraByItsSpeed()
	{
		StartGame();
		var parallax = Find<ParallaxService>();
		Transform camera = parallax.gameCamera.transform;
		camera.position = new Vector3(3, 1, -10);

		// Init runs twice yet only two layer containers are expected, each holding four parts 10
		// apart from -10 to 20, with one child apiece.
		parallax.Init();
		parallax.Init();
		Assert.Equal(2, parallax.container.childCount);
		foreach (Transform container in parallax.container) {
			Assert.Equal(new[] { -10f, 0f, 10f, 20f }, container.Cast<Transform>().Select(part => part.localPosition.x));
			Assert.All(container.Cast<Transform>(), part => Assert.Equal(1, part.childCount));
		}

		// InitPositions puts every container at the camera's x and y with z 0, compared here as
		// text.
		parallax.InitPositions();
		Assert.All(parallax.container.Cast<Transform>(), container => Assert.Equal("(3, 1, 0)", container.position.ToString()));

		camera.position = new Vector3(48, 1, -10);
		parallax.Move();
		for (int i = 0; i < 2; i++) {
			// The camera has moved 45 to the right, and a layer of speed s is expected at 3 +
			// 45·(30 − s)/30. So speed 30 stays at 3, speed 0 keeps up at 48 and speed 15 reaches
			// 25.5.
			float x = 3 + 45 * (30 - parallax.layers[i].speed) / 30;
			Transform container = parallax.container.GetChild(i);
			Assert.Equal(x, container.position.x, 3);
			// Parts shift by 10 for each whole 10 the container trails the camera: at 25.5 the gap
			// is 22.5, so wrap is 2 and the parts sit from 10 to 40.
			int wrap = (int)System.Math.Floor(System.Math.Abs(x - 48) / 10);
			Assert.Equal(new[] { -10f, 0f, 10f, 20f }.Select(p => p + 10 * wrap), container.Cast<Transform>().Select(part => part.localPosition.x));
		}
	}

	[Fact]
	public void ScrollSnapSettlesOnTheChosenItemAndOnTheRightOneAfterADrag()
	{
		var grid = new GameObject("Grid", typeof(RectTransform)).transform as RectTransform;
		var items = Enumerable.Range(0, 4).Select(i => new GameObject("Item" + i, typeof(RectTransform)).transform as RectTransform).ToArray();
		foreach (var item in items) {
			item.parent = grid;
			item.anchoredPosition = new Vector2(200 * System.Array.IndexOf(items, item), 0);
		}
		var snapper = new GameObject("Snap");
		snapper.SetActive(false);
		var snap = snapper.AddComponent<ScrollRectSnap>();
		snap.grid = grid;
		// Activated only after its grid is set, so the grid is in place when the object is woken.
		snapper.SetActive(true);
		var snapped = new List<RectTransform>();
		snap.onSnapElement.AddListener(snapped.Add);

		// The chosen item is scaled to 1 and the others to 0.9; half a second later the grid has
		// settled at x -300.
		snap.SnapTo(items[2]);
		Assert.Equal(new[] { 0.9f, 0.9f, 1f, 0.9f }, items.Select(i => i.localScale.x));
		Run(0.5f);
		Assert.Equal(-300, grid.anchoredPosition.x, 1);

		snap.OnBeginDrag(null);
		grid.anchoredPosition = new Vector2(-300.5f, 0);
		snap.OnEndDrag(null);
		// A drag that ends half a unit from where it began leaves a single snap event recorded in
		// all.
		Assert.Single(snapped);

		snap.OnBeginDrag(null);
		Run(0.5f);
		grid.anchoredPosition = new Vector2(-480, 0);
		snap.OnEndDrag(null);
		// Items are 200 apart, so from item 2 resting at -300, a drag to -480 is nearest item 3's
		// spot at -500.
		Assert.Same(items[3], snapped.Last());

		Run(0.5f);
		snap.OnBeginDrag(null);
		grid.anchoredPosition = new Vector2(-620, 0);
		snap.OnEndDrag(null);
		// Dragging to -620, past the last item, still picks item 3 and records a third event.
		Assert.Same(items[3], snapped.Last());
		Assert.Equal(3, snapped.Count);

		snap.OnBeginDrag(null);
		Run(0.5f);
		grid.anchoredPosition = new Vector2(150, 0);
		snap.OnEndDrag(null);
		// Dragging to 150, past the first item, picks item 0.
		Assert.Same(items[0], snapped.Last());
	}

	[Fact]
	public void SecurePrefsKeepValuesUnderEncodedKeysAndThePlayerModelReadsItsSaveBack()
	{
		SecurePrefs.SetInt("Coins", 5);
		SecurePrefs.SetString("Name", "Ann");
		Assert.Equal(5, SecurePrefs.GetInt("Coins"));
		Assert.Equal("Ann", SecurePrefs.GetString("Name", ""));
		Assert.False(PlayerPrefs.HasKey("Coins"));
		Assert.NotEqual("5", PlayerPrefs.GetString(Encrypt.Encode("Coins")));
		Assert.Equal(7, SecurePrefs.GetInt("Missing", 7));
		Assert.Equal("none", SecurePrefs.GetString("Missing", "none"));
		// Values go to PlayerPrefs under encoded keys, so the plain key is absent and the stored
		// text is not the plain 5. Missing keys give the default, and reading a text value as an
		// int throws FormatException.
		Assert.Throws<System.FormatException>(() => SecurePrefs.GetInt("Name"));

		var player = new PlayerModel { Currency = 120, Record = 900, GamesBeforeAd = 2, PassedTutorial = true, Points = 50 };
		player.Save();
		var loaded = new PlayerModel();
		// A fresh PlayerModel reads the save back, but Points is expected as 0 even though 50 was
		// set.
		Assert.Equal((120, 900, 2, true, 0), (loaded.Currency, loaded.Record, loaded.GamesBeforeAd, loaded.PassedTutorial, loaded.Points));
	}

	[Fact]
	public void LocalizedTextsShowTheirKeysTextAtStartAndOnEachLanguageChange()
	{
		var keyed = Localized("L.SCORE", false);
		var fontOnly = Localized("L.SCORE", true);
		var empty = Localized("", false);
		var textObject = new GameObject("Text", typeof(Text));
		textObject.SetActive(false);
		textObject.AddComponent<LocalizedText>().localizedKey = "L.RUSH_HOUR";
		textObject.SetActive(true);
		var text = textObject.GetComponent<Text>();
		// The plain Text object is activated only after its key is set. This frame runs Start,
		// which fills the keyed texts and leaves the font-only one as authored.
		Engine.Frame();

		Assert.Equal("SCORE", keyed.text);
		Assert.Equal("Authored", fontOnly.text);
		Assert.Equal("Authored", empty.text);
		Assert.Equal("RUSH HOUR!", text.text);

		keyed.text = text.text = "old";
		// Overwritten texts are filled again when the language changes, even to the same one.
		LanguageManager.Instance.ChangeLanguage("en");
		Assert.Equal("SCORE", keyed.text);
		Assert.Equal("RUSH HOUR!", text.text);

		Object.Destroy(keyed.gameObject);
		Object.Destroy(textObject);
		keyed.text = text.text = "gone";
		// Texts whose objects were destroyed are left alone by later language changes.
		LanguageManager.Instance.ChangeLanguage("en");
		Assert.Equal("gone", keyed.text);
		Assert.Equal("gone", text.text);
	}

	private static TextMeshProUGUI Localized(string id, bool justChangeFont)
	{
		var text = new GameObject(id, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(LocalizedTextMeshPro));
		text.GetComponent<LocalizedTextMeshPro>().ID = id;
		text.GetComponent<LocalizedTextMeshPro>().JustChangeFont = justChangeFont;
		text.GetComponent<TextMeshProUGUI>().text = "Authored";
		return text.GetComponent<TextMeshProUGUI>();
	}

	[Fact]
	public void StateEventsReachEachBridgeOnceInOrderUntilUnregistered()
	{
		var events = new StateMachineBehaviourEvents();
		var calls = new List<string>();
		var first = Bridge("first", calls);
		var second = Bridge("second", calls);
		events.Register(first);
		events.Register(second);
		var errors = new StringWriter();
		TextWriter standardError = System.Console.Error;
		// Console.Error is swapped to capture the error that a repeated Register logs, then
		// restored before the check.
		System.Console.SetError(errors);
		events.Register(first);
		System.Console.SetError(standardError);
		Assert.Contains("second time", errors.ToString());

		events.OnStateEnter(null, new AnimatorStateInfo(), 0);
		events.UnRegister(first);
		events.OnStateExit(null, new AnimatorStateInfo(), 0);
		// Enter reaches each bridge once, in registration order, despite the repeated Register;
		// after UnRegister only the second bridge sees exit.
		Assert.Equal(new[] { "first enter", "second enter", "second exit" }, calls);
	}

	private static StateMachineBehaviourBridge Bridge(string name, List<string> calls)
	{
		var bridge = new StateMachineBehaviourBridge();
		bridge.stateEntered += (animator, info, layer) => calls.Add(name + " enter");
		bridge.stateExited += (animator, info, layer) => calls.Add(name + " exit");
		return bridge;
	}

	[Fact]
	public void ClientMultiplierIsTheFirstMatchingSkinsOrOne()
	{
		var level = new GameObject("Level").AddComponent<LevelView>();
		level.clientPrefs = new[] {
			new LevelClientsPrefs { skin = "Super", multiplier = 3 },
			new LevelClientsPrefs { skin = "Super", multiplier = 5 },
			new LevelClientsPrefs { skin = "Santa", multiplier = 2 },
		};
		// The first entry for a skin wins, 3 not 5 for Super, and a skin with no entry gives 1.
		Assert.Equal(new[] { 3, 2, 1 }, new[] { "Super", "Santa", "Man" }.Select(level.GetClientMultiplier));
	}

	[Fact]
	public void SmallBehavioursRunThroughThePlayerLoop()
	{
		SceneManager.scenes["Start"] = () => new GameObject("Loaded");
		new GameObject("Boot", typeof(LoadMainScene));
		Engine.Frame();
		// The boot object loads the registered Start scene at the end of the first frame and is
		// destroyed with the old scene, so Loaded is the object found.
		Assert.Equal("Start", SceneManager.loadedScene);
		Assert.Null(Object.FindObjectOfType<LoadMainScene>());
		Assert.Equal("Loaded", Object.FindObjectOfType<Transform>().gameObject.name);

		var spinner = new GameObject("Spinner").AddComponent<RotateZ>();
		spinner.rotateSpeed = new Vector3(0, 0, 5);
		Engine.Frame();
		Engine.Frame();
		// rotateSpeed is applied per frame rather than per second: 5 each frame gives 10 after two
		// frames.
		Assert.Equal(10, spinner.transform.eulerAngles.z);

		var outcomes = new HashSet<bool>();
		for (int seed = 0; seed < 10; seed++) {
			Random.InitState(seed);
			bool kept = Random.value <= 0.3f;
			Random.InitState(seed);
			var maybe = new GameObject("Maybe");
			maybe.SetActive(false);
			maybe.AddComponent<RandomDisable>().chance = 0.3f;
			maybe.SetActive(true);
			// The chance is set before activation. The object is expected to stay active only when
			// the predicted value is at most 0.3, and ten seeds cover both outcomes.
			Assert.Equal(kept, maybe.activeSelf);
			outcomes.Add(kept);
		}
		Assert.Equal(2, outcomes.Count);

		var randomized = new GameObject("Dancer", typeof(Animator)).AddComponent<RandomizeAnimationTime>();
		randomized.anim = randomized.GetComponent<Animator>();
		randomized.animationName = "Dance";
		Random.InitState(1);
		float time = Random.value;
		Random.InitState(1);
		Engine.Frame();
		// The animator is expected to play Dance on layer 0 at the first value drawn after seeding
		// with 1.
		Assert.Equal(("Dance", 0, time), (randomized.anim.state, randomized.anim.layer, randomized.anim.normalizedTime));
	}
}
