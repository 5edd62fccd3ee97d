// Does Unity's part for the game scene on the stand-in engine from stubs/: builds the scene in code,
// loads the button sound, runs Start, then reads commands from standard input and prints, after
// each, one line of what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameScene
{
	static readonly exAtlas atlas = new exAtlas { elements = new[] { "displayAcorn0", "displayAcorn1" } };
	static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	static GameUI gameUI;
	
	/// <summary>
	/// Loads the game scene: each component is added in the order that Awake needs, GameUI last.
	/// </summary>
	public static GameUI Build()
	{
		Application.LoadLevel("Game");
		foreach (string path in new[] { "/UI/BtnPause", "/UIMenuPause/BtnResume", "/UIMenuPause/BtnRestart", "/UIMenuPause/BtnMenu", "/UIMenuResult/BtnRestart", "/UIMenuResult/BtnMenu" })
		{
			GameObject button = Create(path);
			button.AddComponent<exSprite>();
			button.AddComponent<BoxCollider>().size = new Vector3(120, 60, 0);
			button.AddComponent<Button>();
		}
		Create("/UIMenuResult/FontScore").AddComponent<exSpriteFont>();
		Create("/UIMenuResult/FontHighScore").AddComponent<exSpriteFont>();
		for (int slot = 1; slot <= 3; slot++)
			Create("/UI/DisplayAcorn/DisplayAcorn" + slot).AddComponent<exSprite>().SetSprite(atlas, 0, false);
		Create("/UI/DisplayPosition/FontHighScore").AddComponent<exSpriteFont>();
		Create("/UI/DisplayPosition/DisplayPositionSquirrel");
		GameObject score = Create("/Score");
		score.tag = "Score";
		score.AddComponent<exSpriteFont>();
		GameObject player = Create("/Player");
		player.tag = "Player";
		player.AddComponent<PlayerController>();
		GameObject camera = Create("/Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<FixedResolution>();
		GameObject game = Create("/GameManager");
		game.AddComponent<GameManager>();
		gameUI = game.AddComponent<GameUI>();
		AudioManager.Load("button");
		Engine.Step();
		return gameUI;
	}
	
	static GameObject Create(string path)
	{
		int slash = path.LastIndexOf('/');
		GameObject gameObject = new GameObject(path.Substring(slash + 1));
		if (slash > 0)
			gameObject.transform.parent = (GameObject.Find(path.Substring(0, slash)) ?? Create(path.Substring(0, slash))).transform;
		objects[path] = gameObject;
		return gameObject;
	}
	
	/// <summary>
	/// What Unity does for a mouse click: OnMouseDown, a few frames, OnMouseUp, then half a second.
	/// </summary>
	public static bool Click(string path)
	{
		GameObject target = GameObject.Find(path);
		if (target == null)
			return false;
		target.SendMessage("OnMouseDown");
		Frames(0.1f);
		target.SendMessage("OnMouseUp");
		Frames(0.5f);
		return true;
	}
	
	public static void Frames(float seconds)
	{
		for (float time = 0; time < seconds; time += 1f / 60)
			Engine.Step(1f / 60);
	}
	
	static string Shown(string path)
	{
		return objects[path].active ? "shown" : "hidden";
	}
	
	static string Text(string path)
	{
		return "\"" + objects[path].GetComponent<exSpriteFont>().text + "\"";
	}
	
	/// <summary>
	/// One line of what the screen shows.
	/// </summary>
	public static string Describe()
	{
		AudioClip sound = AudioSource.heard.LastOrDefault();
		return "level " + Application.loadedLevelName + ", timeScale " + Time.timeScale
			+ ", pause menu " + Shown("/UIMenuPause") + ", result menu " + Shown("/UIMenuResult")
			+ ", score " + Text("/Score") + ", result " + Text("/UIMenuResult/FontScore") + " / " + Text("/UIMenuResult/FontHighScore")
			+ ", acorns " + string.Join(" ", Enumerable.Range(1, 3).Select(slot => atlas.elements[objects["/UI/DisplayAcorn/DisplayAcorn" + slot].GetComponent<exSprite>().index]))
			+ ", position " + Shown("/UI/DisplayPosition") + " " + Text("/UI/DisplayPosition/FontHighScore")
			+ " at y " + objects["/UI/DisplayPosition/DisplayPositionSquirrel"].transform.localPosition.y
			+ ", banner " + (AdManager.bannerShown ? "on" : "off") + ", sleep " + Screen.sleepTimeout
			+ ", saved " + PlayerPrefs.GetInt("Player HighScore") + " upload " + PlayerPrefs.GetInt("HighScoreNeedUpload")
			+ ", heard " + (sound == null ? "nothing" : sound.name);
	}
	
	/// <summary>
	/// Runs one input line and gives the line to print.
	/// </summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		string argument = words.Length > 1 ? words[1] : "";
		float number;
		if (words[0] == "click" && words.Length == 2)
		{
			if (!Click(argument))
				return "nothing to click at " + argument;
		}
		else if (words[0] == "score" && float.TryParse(argument, out number))
			gameUI.UpdateScore(number);
		else if (words[0] == "acorns" && float.TryParse(argument, out number))
			gameUI.UpdateDisplayAcorn((int)number);
		else if (line.Trim() == "gameover")
			gameUI.GameOver();
		else
			return "commands: click PATH, score N, acorns N, gameover";
		return Describe();
	}
	
	public static void Main()
	{
		Build();
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
	}
}
