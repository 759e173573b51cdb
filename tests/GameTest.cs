using ALVIMEX.Game;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
	}

	/// <summary>
	/// Starts as the example does: the first scene's LoadMainScene loads "Start".
	/// </summary>
	protected static Context StartGame()
	{
		StartScene.Register();
		new GameObject("Boot", typeof(LoadMainScene));
		Engine.Frame();
		Engine.Frame();
		return Find<GameRoot>().context;
	}

	protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	protected static void Run(float seconds)
	{
		for (int i = 0; i < seconds * 60; i++)
			Engine.Frame();
	}
}
