/*
 * Holds static game state and settings that all scripts share without an instance: pause and
 * flight flags, scores, platform counts, screen aspect ratio and a leaderboard ID.
 */
using System;
using UnityEngine;

[Serializable]
public class GloVar : MonoBehaviour
{
	[NonSerialized]
	public static bool isFlying;
	[NonSerialized]
	public static bool isProtected;
	[NonSerialized]
	public static bool isPause;
	[NonSerialized]
	public static float currentScore;
	/// <summary>
	/// Running total that UpdateScore adds to. currentScore keeps its highest value.
	/// </summary>
	[NonSerialized]
	public static float behindScore;
	[NonSerialized]
	public static int highScore;
	[NonSerialized]
	public static int totalPlatform;
	[NonSerialized]
	public static bool isSoundLoad;
	[NonSerialized]
	public static bool isLoadAds;
	[NonSerialized]
	public static float platformLimit = 683;
	[NonSerialized]
	public static float aspectRatio = 1.778f;
	[NonSerialized]
	public static string GCLeaderboardID = "com.syvivex.pizzajump.highscore";
}
