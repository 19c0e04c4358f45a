/*
 * Sets up the main menu. On the first run, Start seeds the saved progress keys. The button
 * handlers switch between the play/info buttons and the info window, or load the map scene. The
 * handlers share no fields. They work only through scene lookups, so the panels named below must
 * exist under the anchors "BottomCenter", "TopRight" and "Center".
 */
using UnityEngine;

public class MenuAI : MonoBehaviour {
	public GameObject Fon;
	float fonx,fony;
	// Use this for initialization
	void Start () {

		// The "aveLevel" key marks a first run, so this block runs once per install: level 1 is
		// reached, no levels are counted, and the per-level flags j1 to j40 are zeroed.
		if (!PlayerPrefs.HasKey ("aveLevel")) {
			PlayerPrefs.SetInt ("aveLevel", 1);
			PlayerPrefs.SetInt ("CountLevels", 0);
			for (int i=1; i<=40; i++) {
				PlayerPrefs.SetInt ("j"+i, 0);
			}
			PlayerPrefs.Save ();
		}
	}
	void onBtns(){
		GameObject go = GameObject.Find("BottomCenter").transform.Find("BtnPlay").gameObject;
		go.SetActive (true);
		GameObject go1 = GameObject.Find("TopRight").transform.Find("BtnInfo").gameObject;
		go1.SetActive (true);
	}
	void onInfo(){
		// GameObject.Find only returns active objects, so these two lookups need BtnPlay and
		// BtnInfo to be visible when info is opened.
		GameObject go0 = GameObject.Find("BtnPlay").gameObject;
		go0.SetActive (false);
		GameObject go01 = GameObject.Find("BtnInfo").gameObject;
		go01.SetActive (false);
		GameObject go = GameObject.Find("TopRight").transform.Find("BtnBackInfo").gameObject;
		go.SetActive (true);
		GameObject go2 = GameObject.Find("Center").transform.Find("InfoWin").gameObject;
		go2.SetActive (true);
	}
	void onBackInfo(){
		// The hidden objects are reached through their active parent's transform.Find, which,
		// unlike GameObject.Find, also returns inactive children.
		GameObject go1 = GameObject.Find("BottomCenter").transform.Find("BtnPlay").gameObject;
		go1.SetActive (true);
		GameObject go11 = GameObject.Find("TopRight").transform.Find("BtnInfo").gameObject;
		go11.SetActive (true);
		GameObject go = GameObject.Find("Center").transform.Find("InfoWin").gameObject;
		go.SetActive (false);
		GameObject go2 = GameObject.Find("TopRight").transform.Find("BtnBackInfo").gameObject;
		go2.SetActive (false);
	}
	void onPlay(){
		Debug.Log ("onPlay");
		Application.LoadLevel ("map");

	}
	// Update is called once per frame
	void Update () {
	
	}
}
