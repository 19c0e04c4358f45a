using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Interstitials and rewarded videos through the ad service. A video watched to the end gives one
/// key, which flies to the map's counter.
/// </summary>
public class AdsAI : MonoBehaviour {
	public static AdsAI instanse;
	void Start () {
		instanse = this;
	}
	/// <summary>
	/// The free key button and its text show only while a video is ready.
	/// </summary>
	public void onCanVideo () {
		bool ready = Advertisement.IsReady ();
		mapAI.instanse.BTN_Free.gameObject.SetActive (ready);
		mapAI.instanse.Txt_Free.gameObject.SetActive (ready);
	}
	public void onShowFullScreen () {
		Advertisement.Show ("video");
	}
	public void onShowVideoRewarded () {
		Advertisement.Show ("rewardedVideo", onVideoResult);
	}
	public void onTestVideo () {
		onShowVideoRewarded ();
	}
	void onVideoResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			int allKeys = PlayerPrefs.GetInt ("AllKeys");
			PlayerPrefs.SetInt ("AllKeys", allKeys + 1);
			PlayerPrefs.Save ();
			mapAI.instanse.onScaleKeyFree ();
			Invoke ("onKeyFly", 0.5f);
		}
	}
	void onKeyFly () {
		mapAI.instanse.onStartTween ();
	}
}
