using UnityEngine;

/// <summary>
/// The level's pause button. bPause stops the level's boxes from breaking; page is the map page
/// that mapAI picks.
/// </summary>
public class simpleButton : MonoBehaviour {
	public static bool bPause;
	public static int page;
	void onUnPause () {
		bPause = false;
		Time.timeScale = 1;
	}
}
