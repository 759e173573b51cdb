// The host's part of the engine: the "Start" scene built in code, as the scene file would hold it.
// Art is a blank placeholder; sounds are named clips with no samples.
using System;
using System.Collections.Generic;
using System.Linq;
using ALVIMEX.Game;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public static class StartScene {
	public static void Register() => SceneManager.scenes["Start"] = Build;

	static void Build() {
		GameRoot root = new GameObject("Start").AddComponent<GameRoot>();

		root.gameCamera = Child<GameCamera>("Camera", root.transform);
		root.gameCamera.cam = root.gameCamera.gameObject.AddComponent<Camera>();

		root.audioService = Child<AudioService>("Audio", root.transform);
		root.audioService.mixer = new AudioMixer { name = "Mixer" };
		root.audioService.fxSource = root.audioService.gameObject.AddComponent<AudioSource>();
		root.audioService.clips = new[] { "BigBonus", "Prize", "Teleport", "Santa" }.Select(n => new AudioClip { name = n }).ToArray();

		root.parallaxService = Child<ParallaxService>("Parallax", root.transform);
		root.parallaxService.container = root.parallaxService.transform;
		root.parallaxService.layers = new List<ParallaxLayer> { Layer("Hills", 10, root.transform), Layer("Clouds", 25, root.transform) };

		Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
		canvas.parent = root.transform;
		GameView hud = Screen<GameView>(canvas);
		hud.cashierPosition.position = new Vector3(-1.5f, 1f);
		hud.bagPosition.position = new Vector3(1.5f, 1f);
		hud.buttonsContainer.position = new Vector3(0, -4f);
		hud.buttonsContainer.sizeDelta = new Vector2(6f, 1.5f);
		hud.pausePanel.alpha = 0;
		hud.pausePanel.interactable = hud.pausePanel.blocksRaycasts = false;
		hud.tutorialView.gameObject.SetActive(false);
		Screen<ContinueView>(canvas);
		Screen<GameOverView>(canvas);
		Screen<CashierView>(root.transform);
	}

	static T Child<T>(string name, Transform parent) where T : Component => (T)Child(typeof(T), name, parent);

	static Component Child(Type type, string name, Transform parent) {
		var gameObject = new GameObject(name, typeof(RectTransform), type);
		gameObject.transform.parent = parent;
		return gameObject.GetComponent(type);
	}

	/// <summary>
	/// A screen with each of its fields that takes a component set to a child of that type.
	/// </summary>
	static T Screen<T>(Transform parent) where T : Component {
		T view = Child<T>(typeof(T).Name, parent);
		foreach (var field in typeof(T).GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
			field.SetValue(view, Child(field.FieldType, field.Name, view.transform));
		return view;
	}

	/// <summary>
	/// A parallax layer of one blank sprite, ten units wide.
	/// </summary>
	static ParallaxLayer Layer(string name, float speed, Transform parent) {
		var layer = new GameObject(name).transform;
		layer.parent = parent;
		Child<SpriteRenderer>(name + "Sprite", layer).sprite = new Sprite { name = name, size = new Vector2(10, 4) };
		return new ParallaxLayer { layer = layer, speed = speed };
	}
}
