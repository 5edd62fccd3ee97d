using UnityEngine;

public static class Utils
{
	/// <summary>
	/// Screen pixels per world unit. FixedResolution fixes the visible width at 768 units.
	/// </summary>
	public static float ScreenRatio
	{
		get { return Screen.width / 768f; }
	}
	
	/// <summary>
	/// The vector's angle in degrees: 0 along +x, counter-clockwise.
	/// </summary>
	public static float Vector2Angle(this Vector2 vector)
	{
		return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
	}
}
