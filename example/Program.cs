// Starts the game as the engine would: the first scene's LoadMainScene loads "Start", then the
// player loop runs and the screens' texts are printed.
using System;
using ALVIMEX.Game;
using UnityEngine;
using UnityEngine.SceneManagement;

StartScene.Register();
new GameObject("Boot", typeof(LoadMainScene));
for (int frame = 0; frame < 10; frame++)
	Engine.Frame();

GameView hud = UnityEngine.Object.FindObjectOfType<GameView>();
Console.WriteLine("Scene loaded: " + SceneManager.loadedScene);
Console.WriteLine("HUD coins: " + hud.currency.text);
Console.WriteLine("Continue price: " + UnityEngine.Object.FindObjectOfType<ContinueView>().continuePriceText.text);
