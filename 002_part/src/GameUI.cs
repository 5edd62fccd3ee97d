/*
 * Runs the in-game HUD, pause menu and result menu. Awake finds the UI objects by scene path,
 * Start loads the saved high score and wires the buttons, and InitGame resets the UI for each run.
 * Pause and resume switch Time.timeScale, GloVar.isPause and the screen sleep setting. UpdateScore
 * turns raw points into the shown score and moves the squirrel marker; GameOver saves a beaten
 * high score. All score and pause state lives in GloVar statics shared with other scripts.
 */
using System;
using UnityEngine;

[Serializable]
public class GameUI : MonoBehaviour
{
	private Button btnPause;
	private GameObject menuPause;
	private Button btnResume;
	private Button btnRestart;
	private Button btnMenu;
	private GameObject menuResult;
	private Button btnRestart2;
	private Button btnMenu2;
	private GameManager gameManager;
	private PlayerController playerController;
	private exSpriteFont fontCurrentScore;
	private exSpriteFont fontHighScore;
	private exSprite[] displayAcornSprites;
	/// <summary>
	/// Records which of the three acorn slots currently shows the lit frame, so UpdateDisplayAcorn
	/// only calls SetSprite when a slot changes.
	/// </summary>
	private bool[] displayAcornStat;
	/// <summary>
	/// Index 0 holds the unlit "displayAcorn0" frame and index 1 the lit "displayAcorn1" frame.
	/// </summary>
	private int[] acornIndex;
	private exSpriteFont scoreContainer;
	private exSprite displaySquirrelSprite;
	private GameObject displayPosition;
	private exSpriteFont fontPositionHighScore;
	private Transform displaySquirrel;
	
	public virtual void Awake()
	{
		menuPause = GameObject.Find("/UIMenuPause");
		menuResult = GameObject.Find("/UIMenuResult");
		btnPause = GameObject.Find("/UI/BtnPause").GetComponent<Button>();
		btnResume = GameObject.Find("/UIMenuPause/BtnResume").GetComponent<Button>();
		btnRestart = GameObject.Find("/UIMenuPause/BtnRestart").GetComponent<Button>();
		btnMenu = GameObject.Find("/UIMenuPause/BtnMenu").GetComponent<Button>();
		btnRestart2 = GameObject.Find("/UIMenuResult/BtnRestart").GetComponent<Button>();
		btnMenu2 = GameObject.Find("/UIMenuResult/BtnMenu").GetComponent<Button>();
		fontCurrentScore = GameObject.Find("/UIMenuResult/FontScore").GetComponent<exSpriteFont>();
		fontHighScore = GameObject.Find("/UIMenuResult/FontHighScore").GetComponent<exSpriteFont>();
		displayAcornSprites = new exSprite[3];
		for (int index = 0; index < displayAcornSprites.Length; index++)
		{
			// Array slots 0..2 map to the objects DisplayAcorn1..DisplayAcorn3.
			displayAcornSprites[index] = GameObject.Find("/UI/DisplayAcorn/DisplayAcorn" + (index + 1)).GetComponent<exSprite>();
		}
		acornIndex = new int[2];
		// Both indices come from the first sprite's atlas, but UpdateDisplayAcorn applies them
		// with each sprite's own atlas.
		acornIndex[0] = displayAcornSprites[0].atlas.GetIndexByName("displayAcorn0");
		acornIndex[1] = displayAcornSprites[0].atlas.GetIndexByName("displayAcorn1");
		scoreContainer = GameObject.FindWithTag("Score").GetComponent<exSpriteFont>();
		displayPosition = GameObject.Find("/UI/DisplayPosition");
		fontPositionHighScore = GameObject.Find("/UI/DisplayPosition/FontHighScore").GetComponent<exSpriteFont>();
		displaySquirrel = GameObject.Find("/UI/DisplayPosition/DisplayPositionSquirrel").transform;
		gameManager = GetComponent<GameManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		AudioManager.SetMusicVolume(0.2f);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public GameUI()
	{
		displayAcornStat = new bool[3];
	}
	
	public virtual void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, and InitGame treats 0 as no high score.
		GloVar.highScore = PlayerPrefs.GetInt("Player HighScore");
		btnPause.AddClickEvent(new Action<Button>(this.PauseGame));
		btnResume.AddClickEvent(new Action<Button>(this.ResumeGame));
		btnRestart.AddClickEvent(new Action<Button>(this.RestartGame));
		btnRestart2.AddClickEvent(new Action<Button>(this.RestartGame));
		btnMenu.AddClickEvent(new Action<Button>(this.BackToMenu));
		btnMenu2.AddClickEvent(new Action<Button>(this.BackToMenu));
		// Runs only after the buttons are wired. RestartGame calls it again for later runs.
		InitGame();
	}
	
	public virtual void InitGame()
	{
		AdManager.Banner(true);
		menuPause.SetActiveRecursively(false);
		menuResult.SetActiveRecursively(false);
		Time.timeScale = 1.0f;
		GloVar.isPause = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		scoreContainer.text = "0";
		// The position bar only appears when there is a high score to compare against. Each run
		// starts the squirrel at y = 0.
		if (GloVar.highScore > 0)
		{
			displayPosition.SetActiveRecursively(true);
			fontPositionHighScore.text = GloVar.highScore.ToString();
			Vector3 squirrelPosition = displaySquirrel.localPosition;
			squirrelPosition.y = 0;
			displaySquirrel.localPosition = squirrelPosition;
		}
		else
		{
			displayPosition.SetActiveRecursively(false);
		}
	}
	
	public virtual void PauseGame(Button btn)
	{
		// Pause is ignored once the result menu is showing.
		if (menuResult.active)
		{
			return;
		}
		AdManager.PauseGame();
		AdManager.Banner(false);
		AudioManager.PlaySound("button");
		Time.timeScale = 0.0f;
		menuPause.SetActiveRecursively(true);
		GloVar.isPause = true;
		// Restores the system sleep setting while paused. Play sets NeverSleep to keep the screen
		// awake.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	
	public virtual void ResumeGame(Button btn)
	{
		AdManager.Banner(true);
		AudioManager.PlaySound("button");
		Time.timeScale = 1.0f;
		menuPause.SetActiveRecursively(false);
		GloVar.isPause = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public virtual void RestartGame(Button btn)
	{
		AudioManager.PlaySound("button");
		// The UI resets first, then GameManager and PlayerController reset their own state.
		InitGame();
		gameManager.InitGame();
		playerController.InitGame();
	}
	
	public virtual void BackToMenu(Button btn)
	{
		AdManager.Banner(false);
		AudioManager.PlaySound("button");
		Time.timeScale = 1.0f;
		GloVar.isPause = false;
		// Time.timeScale is global and is not reset by a scene load, so it is restored to 1 before
		// leaving a paused game.
		Application.LoadLevel("Main");
	}
	
	public virtual void GameOver()
	{
		AdManager.Banner(false);
		AdManager.GameOver();
		menuPause.SetActiveRecursively(false);
		menuResult.SetActiveRecursively(true);
		// The score is a float and the high score an int. The cast truncates, so 123.7 is saved as
		// 123. The upload flag marks the new record.
		if (GloVar.currentScore > GloVar.highScore)
		{
			PlayerPrefs.SetInt("HighScoreNeedUpload", 1);
			PlayerPrefs.SetInt("Player HighScore", (int)GloVar.currentScore);
			GloVar.highScore = (int)GloVar.currentScore;
		}
		fontCurrentScore.text = Mathf.Floor(GloVar.currentScore).ToString();
		fontHighScore.text = Mathf.Floor(GloVar.highScore).ToString();
	}
	
	public virtual void UpdateDisplayAcorn(int playerSize)
	{
		for (int index = 0; index < displayAcornStat.Length; index++)
		{
			// With playerSize 2, slots 0 and 1 turn lit and slot 2 turns unlit. Sizes of 3 or more
			// light every slot, and 0 or less unlights all of them.
			if (playerSize >= index + 1 && !displayAcornStat[index])
			{
				displayAcornStat[index] = true;
				displayAcornSprites[index].SetSprite(displayAcornSprites[index].atlas, acornIndex[1], false);
			}
			else if (playerSize < index + 1 && displayAcornStat[index])
			{
				displayAcornStat[index] = false;
				displayAcornSprites[index].SetSprite(displayAcornSprites[index].atlas, acornIndex[0], false);
			}
		}
	}
	
	public virtual void UpdateScore(float addScore)
	{
		// With aspectRatio 1.778, addScore 10 adds about 1.406. currentScore only follows
		// behindScore upward, so the shown score never drops.
		GloVar.behindScore += addScore * 0.25f / GloVar.aspectRatio;
		if (GloVar.behindScore > GloVar.currentScore)
		{
			GloVar.currentScore = GloVar.behindScore;
			scoreContainer.text = Mathf.Floor(GloVar.currentScore).ToString();
			if (GloVar.highScore > 0)
			{
				Vector3 squirrelPosition = displaySquirrel.localPosition;
				// Maps progress toward the high score onto 0..240 local units. A score of 50
				// against 200 gives y = 60, and beating the record holds y at 240.
				squirrelPosition.y = Mathf.Clamp(GloVar.currentScore / GloVar.highScore * 240, 0, 240);
				displaySquirrel.localPosition = squirrelPosition;
			}
		}
	}
}
