/*
 * Drives the game scene from GameScene.Build through its buttons and GameUI calls, and checks
 * menus, time scale, sleep timeout, ad banner, score text, acorn slots, position marker and saved
 * high score. The constructor resets the static button state, the platform and both saved values,
 * because they outlive each test. Build's LoadLevel then drops the objects of the previous test.
 * The helpers read the screen through GameObject.Find, which finds only active objects, so a null
 * from Find on a menu that Build created means that menu is hidden.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	public GameTests()
	{
		ButtonInfo.CurrentButton = null;
		ButtonInfo.ClickAble = true;
		Application.platform = RuntimePlatform.LinuxPlayer;
		// A saved high score of zero is what leaves the position display hidden in the first test;
		// another test saves 12 to show it.
		PlayerPrefs.SetInt("Player HighScore", 0);
		PlayerPrefs.SetInt("HighScoreNeedUpload", 0);
	}
	
	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<exSpriteFont>().text;
	}
	
	static string ScoreText()
	{
		return GameObject.FindWithTag("Score").GetComponent<exSpriteFont>().text;
	}
	
	static int[] Acorns()
	{
		return Enumerable.Range(1, 3).Select(slot => GameObject.Find("/UI/DisplayAcorn/DisplayAcorn" + slot).GetComponent<exSprite>().index).ToArray();
	}
	
	static float Marker()
	{
		return GameObject.Find("/UI/DisplayPosition/DisplayPositionSquirrel").transform.localPosition.y;
	}
	
	[Fact]
	public void RoundStartsWithMenusHiddenAndScoreZero()
	{
		GameScene.Build();
		Assert.Equal(0.2f, AudioManager.VolumeMusic);
		// -1 is SleepTimeout.NeverSleep while playing; the pause test expects -2, SystemSetting.
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.True(AdManager.bannerShown);
		Assert.Null(GameObject.Find("/UIMenuPause"));
		Assert.Null(GameObject.Find("/UIMenuResult"));
		Assert.Null(GameObject.Find("/UI/DisplayPosition"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GloVar.isPause);
		Assert.Equal("0", ScoreText());
	}
	
	[Fact]
	public void SavedHighScoreShowsThePositionDisplay()
	{
		PlayerPrefs.SetInt("Player HighScore", 12);
		GameScene.Build();
		Assert.Equal("12", Text("/UI/DisplayPosition/FontHighScore"));
		Assert.Equal(0, Marker());
	}
	
	[Fact]
	public void PauseStopsTimeAndShowsThePauseMenu()
	{
		GameScene.Build();
		AudioSource.heard.Clear();
		GameScene.Click("/UI/BtnPause");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("/UIMenuPause/BtnResume"));
		Assert.True(GloVar.isPause);
		Assert.Equal(-2, Screen.sleepTimeout);
		Assert.False(AdManager.bannerShown);
		Assert.Equal("pause", AdManager.lastAd);
		Assert.Equal("button", AudioSource.heard.Last().name);
	}
	
	[Fact]
	public void PauseIsRefusedWhileTheResultScreenShows()
	{
		// GameOver comes first here, so the pause click that follows must find the result screen
		// showing and do nothing.
		GameScene.Build().GameOver();
		GameScene.Click("/UI/BtnPause");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("/UIMenuPause"));
	}
	
	[Fact]
	public void ResumeRestartsTimeAndHidesThePauseMenu()
	{
		GameScene.Build();
		GameScene.Click("/UI/BtnPause");
		GameScene.Click("/UIMenuPause/BtnResume");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("/UIMenuPause"));
		Assert.False(GloVar.isPause);
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.True(AdManager.bannerShown);
	}
	
	[Theory]
	[InlineData("/UI/BtnPause", "/UIMenuPause/BtnRestart")]
	[InlineData(null, "/UIMenuResult/BtnRestart")]
	public void RestartBringsScoreAcornsAndMenusBackToANewRound(string pause, string restart)
	{
		GameUI gameUI = GameScene.Build();
		gameUI.UpdateScore(40);
		gameUI.UpdateDisplayAcorn(2);
		GloVar.isFlying = true;
		// A null pause path means the round ends by GameOver and the restart button of the result
		// menu is used.
		if (pause == null)
			gameUI.GameOver();
		else
			GameScene.Click(pause);
		GameScene.Click(restart);
		Assert.Equal(0, GloVar.currentScore);
		Assert.Equal("0", ScoreText());
		Assert.False(GloVar.isFlying);
		Assert.Equal(new[] { 0, 0, 0 }, Acorns());
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.Null(GameObject.Find("/UIMenuPause"));
		Assert.Null(GameObject.Find("/UIMenuResult"));
	}
	
	[Theory]
	[InlineData("/UIMenuPause/BtnMenu")]
	[InlineData("/UIMenuResult/BtnMenu")]
	public void BackToMenuLoadsTheMainLevel(string menu)
	{
		GameUI gameUI = GameScene.Build();
		GameScene.Click("/UI/BtnPause");
		// Both cases pause first; for the result menu, GameOver follows, so leaving for the menu
		// must also restore time scale 1 from a paused game.
		if (menu.StartsWith("/UIMenuResult"))
			gameUI.GameOver();
		GameScene.Click(menu);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Null(GameObject.Find("/UI"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GloVar.isPause);
		Assert.False(AdManager.bannerShown);
	}
	
	[Fact]
	public void ShownScoreRisesByAQuarterOverAspectRatioAndNeverDrops()
	{
		GameUI gameUI = GameScene.Build();
		gameUI.UpdateScore(40);
		// 40 × 0.25 / 1.778 ≈ 5.62, and the text shows "5", so the fraction is dropped rather than
		// rounded.
		Assert.Equal(40 * 0.25f / 1.778f, GloVar.currentScore, 4);
		Assert.Equal("5", ScoreText());
		// Neither a negative nor a smaller value lowers the score, so it stays at 5.62.
		gameUI.UpdateScore(-20);
		gameUI.UpdateScore(10);
		Assert.Equal(40 * 0.25f / 1.778f, GloVar.currentScore, 4);
		Assert.Equal("5", ScoreText());
	}
	
	[Fact]
	public void MarkerFollowsTheScoreTowardTheHighScoreUpTo240()
	{
		PlayerPrefs.SetInt("Player HighScore", 10);
		GameUI gameUI = GameScene.Build();
		// 20 × 1.778 gives a score of 5, half the high score of 10, and the marker is expected at
		// 120, half of 240; 40 × 1.778 gives 10 and the full 240.
		gameUI.UpdateScore(20 * 1.778f);
		Assert.Equal(120, Marker(), 2);
		gameUI.UpdateScore(40 * 1.778f);
		Assert.Equal(240, Marker());
	}
	
	[Fact]
	public void AcornSlotsLightUpToThePlayerSize()
	{
		GameUI gameUI = GameScene.Build();
		gameUI.UpdateDisplayAcorn(2);
		// Slot index 1 is the lit sprite "displayAcorn1" and 0 the unlit one, so two acorns light
		// the first two slots.
		Assert.Equal(new[] { 1, 1, 0 }, Acorns());
		gameUI.UpdateDisplayAcorn(1);
		Assert.Equal(new[] { 1, 0, 0 }, Acorns());
	}
	
	[Fact]
	public void GameOverShowsTheResultAndSavesOnlyAStrictlyGreaterScore()
	{
		PlayerPrefs.SetInt("Player HighScore", 5);
		GameUI gameUI = GameScene.Build();
		// A score equal to the saved 5 must not be saved or flagged for upload.
		GloVar.currentScore = 5;
		gameUI.GameOver();
		Assert.False(AdManager.bannerShown);
		Assert.Equal("gameover", AdManager.lastAd);
		Assert.NotNull(GameObject.Find("/UIMenuResult/BtnRestart"));
		Assert.Equal(0, PlayerPrefs.GetInt("HighScoreNeedUpload"));
		// 7.6 is saved as 7, not 8, so the saved score is cut down rather than rounded; both
		// result texts then show 7.
		GloVar.currentScore = 7.6f;
		gameUI.GameOver();
		Assert.Equal(7, PlayerPrefs.GetInt("Player HighScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("HighScoreNeedUpload"));
		Assert.Equal("7", Text("/UIMenuResult/FontScore"));
		Assert.Equal("7", Text("/UIMenuResult/FontHighScore"));
	}
}
