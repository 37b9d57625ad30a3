using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each test starts the game afresh from the splash, as the player does, and drives it with the example's commands.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Begin();
	}

	/// <summary>A fresh start: nothing kept, no prefs, the splash.</summary>
	protected static void Begin()
	{
		Host.Reset();
		Scenes.Register();
		Host.Start("Splash");
	}

	public void Dispose()
	{
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("exception"));
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Assert.Equal("", Commands.Run(command));
	}

	protected static void ToLevelSelect()
	{
		Do("wait 11", "click Play", "wait 0.1");
	}

	/// <summary>Into level n, past its intro, with the first ball at its stop; the prefs are saved once the first-run defaults are.</summary>
	protected static void Play(int level, params (string key, int value)[] prefs)
	{
		ToLevelSelect();
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Do("call LevelClickController.OnLevelClick " + level, "wait 1.2", "enter ball BallStop");
	}

	protected static GameObject Find(string name)
	{
		return Host.Find(name);
	}

	protected static bool Active(string name)
	{
		return Find(name) != null;
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	protected static string Material(string name)
	{
		return Find(name).GetComponent<Renderer>().sharedMaterial.name;
	}

	/// <summary>The log lines written since a mark taken with Log.Count.</summary>
	protected static string[] LogSince(int mark)
	{
		return Host.Log.Skip(mark).ToArray();
	}
}
