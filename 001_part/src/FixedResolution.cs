using UnityEngine;

public class FixedResolution : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Fixes the visible width at 768 units: on a 1024x768 screen, 768*768/1024/2 = 288
		// half-height.
		float amt = 768f*Screen.height/Screen.width / 2;
		camera.orthographicSize = Mathf.Round(amt);
	}
}
