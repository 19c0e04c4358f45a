/*
 * A pickup key: when an object named "coins" enters its trigger, it plays a sound, leaves a Poof,
 * updates the HUD and key count, and destroys itself.
 */
using System;
using UnityEngine;

public class KeyAI : MonoBehaviour
{
	private void Start()
	{
		this.level = levelAI.currentLevel;
		Debug.Log("Key =" + PlayerPrefs.GetInt(this.level.ToString() + "_" + this.key_num));
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider bam)
	{
		if (bam.gameObject.name == "coins")
		{
			GameObject music = GameObject.Find("music");
			MusicAI musicAI = (MusicAI)music.GetComponent("MusicAI");
			musicAI.onPlayKey();
			GameObject poof = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Poof"));
			poof.transform.position = base.gameObject.transform.position;
			// Which HUD key lights up comes from the pickup count, not from key_num.
			levelAI.instanse.ShowKeys();
			levelAI.instanse.onGetNumKey();
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private int level;

	public int key_num = 1;
}
