// Stand-in for the ex2D sprite plug-in, a renderer: plain components that keep what the code sets
// and draw nothing. The host gives an atlas the names of its elements.
using System;
using UnityEngine;

public class exAtlas : UnityEngine.Object
{
	public string[] elements = new string[0];
	
	public int GetIndexByName(string name)
	{
		return Array.IndexOf(elements, name);
	}
}

public class exSprite : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
	public exAtlas atlas;
	public int index;
	
	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset)
	{
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
}

public class exSpriteAnimation : MonoBehaviour
{
}
