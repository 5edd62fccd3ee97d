/*
 * Tweens a sprite's uniform scale from fromValue to toValue over one second with a bouncing ease,
 * using an iTween value tween on its GameObject.
 */
using UnityEngine;

public class ExTween {
	
	public static void ScaleBounce(exSprite targetSprite, float fromValue, float toValue)
	{
		iTween.ValueTo(targetSprite.gameObject, iTween.Hash (
                "from", fromValue,
                "to", toValue,
                "onupdate", new System.Action<object>((object newValue) =>
                {
                    targetSprite.scale = Vector2.one *(float)newValue;
                }),
                "easetype", "easeOutBounce",
                "time", 1f
            ));	
    }	
}
