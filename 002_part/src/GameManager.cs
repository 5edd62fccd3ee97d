using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
	public virtual void Start()
	{
		// The round's state is static and outlives scene loads, so each game scene starts it anew.
		InitGame();
	}
	
	public virtual void InitGame()
	{
		GloVar.currentScore = 0;
		GloVar.behindScore = 0;
		GloVar.totalPlatform = 0;
	}
}
