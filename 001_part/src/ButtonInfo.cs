/*
 * Touch owner and press gate shared by all Button instances.
 */
using UnityEngine;
public class ButtonInfo
{		
	public static GameObject CurrentButton = null;
	public static bool ClickAble = true;
}
