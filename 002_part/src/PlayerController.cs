using System;
using UnityEngine;

[Serializable]
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Acorns the player holds, shown on GameUI's acorn slots.
	/// </summary>
	public int playerSize;
	
	public virtual void InitGame()
	{
		GloVar.isFlying = false;
		GloVar.isProtected = false;
		playerSize = 0;
		GameObject.Find("/GameManager").GetComponent<GameUI>().UpdateDisplayAcorn(playerSize);
	}
}
