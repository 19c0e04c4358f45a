/*
 * A collectible jewel: Start hides it by scale and adds two shine effects, then timed Invokes fly
 * the HUD crown Korona_a to it, play a sound and restore its size with a flash. When an object
 * named "coins" touches it, the crown is saved for the level and for this run, and the TopLeft
 * crown appears.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;

public class jevelAI : MonoBehaviour
{
	private void Start()
	{
		this.level = levelAI.currentLevel;
		// X and y start at 0.01 so the jewel stays invisible until onAnimKor sets them back to 1.
		Vector3 localScale = base.transform.localScale;
		localScale.x = 0.01f;
		localScale.y = 0.01f;
		base.transform.localScale = localScale;
		Vector3 position = base.transform.position;
		position.z += 0.1f;
		GameObject shine = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("shine"));
		shine.transform.position = position;
		shine.transform.parent = base.gameObject.transform;
		shine.name = "shine";
		GameObject shine2 = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("shine"));
		shine2.transform.position = position;
		shine2.transform.parent = base.gameObject.transform;
		shine2.name = "shine";
		otherAnim otherAnim = (otherAnim)shine2.GetComponent("otherAnim");
		otherAnim.bFirst = true;
		// The shine spot, 0.1 along z from the jewel, is where the crown tween ends.
		this.shinePos = position;
		base.Invoke("onAnimkor0", 0.3f);
	}

	private void onAnimkor0()
	{
		GameObject korona = GameObject.Find("Korona_a");
		TweenPosition.Begin(korona, 0.65f, this.shinePos);
		TweenScale.Begin(korona, 0.65f, new Vector3(4f, 4f, 1f));
		// Both delays count from this call, which runs 0.3 s after Start, so the sound plays at
		// 0.7 s and the reveal comes at 1.1 s.
		base.Invoke("onAnimKor", 0.8f);
		base.Invoke("onPlayS", 0.4f);
	}

	private void onPlayS()
	{
		GameObject music = GameObject.Find("music");
		MusicAI musicAI = (MusicAI)music.GetComponent("MusicAI");
		musicAI.onPlayGood();
	}

	private void onAnimKor()
	{
		Vector3 localScale = base.transform.localScale;
		localScale.x = 1f;
		localScale.y = 1f;
		base.transform.localScale = localScale;
		// Hides the HUD crown that onAnimkor0 flew here.
		GameObject.Find("Center").transform.Find("Korona_a").gameObject.SetActive(false);
		GameObject flash = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Flash"));
		flash.transform.position = base.transform.position;
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider bam)
	{
		if (bam.gameObject.name == "coins")
		{
			GameObject poof = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Poof"));
			poof.transform.position = GameObject.Find("Pod_Korona (2)").transform.position;
			// Destroy takes effect after this frame, so the lines below still run.
			UnityEngine.Object.Destroy(base.gameObject);
			levelAI.bJevel = true;
			GameObject music = GameObject.Find("music");
			MusicAI musicAI = (MusicAI)music.GetComponent("MusicAI");
			musicAI.onPlayJevel();
			PlayerPrefs.SetInt(levelAI.currentLevel.ToString() + "_crown", 1);
			PlayerPrefs.Save();
			levelAI.instanse.onGetNumCrown();
			GameObject.Find("TopLeft").transform.Find("Korona").gameObject.SetActive(true);
		}
	}

	private int level;

	private Vector3 shinePos;
}
