// Stand-in for the ad service: no network, it only records what it was asked, so a run can show it.
public static class AdManager
{
	public static bool bannerShown;
	/// <summary>
	/// The last ad moment the game told: "pause" or "gameover".
	/// </summary>
	public static string lastAd;
	
	public static void Banner(bool show)
	{
		bannerShown = show;
	}
	
	public static void PauseGame()
	{
		lastAd = "pause";
	}
	
	public static void GameOver()
	{
		lastAd = "gameover";
	}
}
