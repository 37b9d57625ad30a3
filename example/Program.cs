using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The Unity player's part: loads the saved prefs and the first scene, then turns typed commands into
/// input, physics events and time, printing what the game logs.
/// </summary>
public static class Program
{
	const string PrefsFile = "PlayerPrefs.txt";

	public static void Main()
	{
		Scenes.Register();
		Host.LoadPrefs(PrefsFile);
		Host.Start("Splash");
		int printed = 0;
		for (string line = ""; line != null && !Host.Quit; line = Console.ReadLine())
		{
			string answer = Commands.Run(line);
			if (answer != "") Console.WriteLine(answer);
			foreach (string entry in Host.Log.Skip(printed)) Console.WriteLine("  " + entry);
			printed = Host.Log.Count;
			Host.SavePrefs(PrefsFile);
		}
	}
}

/// <summary>The typed commands: wait, click, drag, throw, key, pause, hit, enter, call and show.</summary>
public static class Commands
{
	static GameObject thrown;

	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string rest = string.Join(" ", words.Skip(1));
		try
		{
			switch (words[0])
			{
				case "wait":
					Host.Run(Number(words[1]));
					return "";
				case "click":
					return Drag(rest, 0, 0);
				case "drag" when words.Length > 3:
					return Drag(string.Join(" ", words.Skip(1).SkipLast(2)), Number(words[^2]), Number(words[^1]));
				case "throw":
					return Throw(words.Length > 1 ? Number(words[1]) : 0);
				case "key" when rest == "escape":
					Host.Key(KeyCode.Escape);
					return "";
				case "pause":
					Host.Pause();
					return "";
				case "hit":
				case "enter":
					return Pair(words, words[0] == "hit");
				case "call":
					return Call(words[1], string.Join(" ", words.Skip(2)));
				case "show":
					return Show();
			}
			return "unknown command: " + line;
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "cannot do '" + line + "': " + e.Message;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>An active object by name; "ball" is the ball waiting to be thrown, "thrown" the ball thrown last.</summary>
	static GameObject Find(string name)
	{
		if (name == "ball") return VariableManager.instance == null ? null : VariableManager.instance.CurrentPlayer;
		return name == "thrown" ? thrown : Host.Find(name);
	}

	static Vector3 ScreenPoint(GameObject go)
	{
		Camera camera = Camera.main;
		Vector3 p = camera == null ? new Vector3(360, 640, 0) : camera.WorldToScreenPoint(go.transform.position);
		return p.z > 0 ? p : new Vector3(360, 640, 0);
	}

	/// <summary>Press on an object, move by (dx, dy) pixels and release there; a click moves nowhere.</summary>
	static string Drag(string name, float dx, float dy)
	{
		GameObject go = Find(name);
		if (go == null) return "no active object named " + name;
		Vector3 p = ScreenPoint(go), to = new Vector3(p.x + dx, p.y + dy, 0);
		Host.Mouse("OnMouseDown", go, p);
		if (dx != 0 || dy != 0) Host.Mouse("OnMouseDrag", go, to);
		Host.Mouse("OnMouseUp", go, to);
		return "";
	}

	/// <summary>Press on the current ball, drag dx sideways, then up past the 50-pixel mark, and release.</summary>
	static string Throw(float dx)
	{
		GameObject ball = Find("ball");
		if (ball == null || ball.GetComponent<BallController>() == null) return "no ball to throw";
		Vector3 p = ScreenPoint(ball);
		Host.Mouse("OnMouseDown", ball, p);
		Host.Mouse("OnMouseDrag", ball, new Vector3(p.x + dx, p.y, 0));
		Host.Mouse("OnMouseDrag", ball, new Vector3(p.x + dx, p.y + 60, 0));
		Host.Mouse("OnMouseUp", ball, new Vector3(p.x + dx, p.y + 120, 0));
		thrown = ball;
		return "";
	}

	/// <summary>hit A B: a collision; enter A B: A enters the trigger B. Names may hold spaces.</summary>
	static string Pair(string[] words, bool collide)
	{
		for (int i = 2; i < words.Length; i++)
		{
			GameObject a = Find(string.Join(" ", words[1..i])), b = Find(string.Join(" ", words[i..]));
			if (a == null || b == null) continue;
			if (collide) Host.Collide(a, b);
			else Host.Enter(a, b);
			return "";
		}
		return "no two active objects named in: " + string.Join(" ", words.Skip(1));
	}

	/// <summary>What a scene's UI button calls: TYPE.METHOD on the active component of that type, with an optional number or text.</summary>
	static string Call(string target, string arg)
	{
		string[] parts = target.Split('.');
		Component c = Host.Live().Select(go => go.GetComponent(parts[0])).FirstOrDefault(x => x != null);
		var method = c?.GetType().GetMethod(parts[1]);
		if (method == null) return "nothing to call: " + target;
		var parameters = method.GetParameters();
		object[] args = parameters.Length == 0 ? null : new object[] { parameters[0].ParameterType == typeof(int) ? int.Parse(arg) : arg };
		try
		{
			method.Invoke(c, args);
			return "";
		}
		catch (System.Reflection.TargetInvocationException e)
		{
			return "exception: " + e.InnerException;
		}
	}

	static string Show()
	{
		var lines = new List<string> { "scene " + Host.ActiveScene };
		foreach (GameObject go in Host.Live().Where(go => go.GetComponent<AudioSource>() == null))
		{
			string line = go.name;
			if (go.GetComponent<TextMesh>() is TextMesh text) line += " \"" + text.text + "\"";
			if (go.GetComponent<Renderer>() is Renderer r && r.sharedMaterial != null) line += " [" + r.sharedMaterial.name + "]";
			if (go.GetComponent<UnityEngine.UI.Button>() is UnityEngine.UI.Button b) line += b.interactable ? " (open)" : " (locked)";
			if (go.GetComponent<UnityEngine.UI.Image>() is UnityEngine.UI.Image i) line += " " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
			lines.Add("  " + line);
		}
		return string.Join(Environment.NewLine, lines);
	}
}
