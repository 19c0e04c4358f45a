/*
 * Runs one level: Start resets per-run counters, shows saved keys, registers itself as instanse,
 * and schedules the level prefab at 0.7 s and the hiding of the loading screen at 2 s. Pickups
 * call ShowKeys, onGetNumKey and onGetNumCrown to light HUD icons, count into PlayerPrefs and
 * queue flashes.
 */
using System;
using UnityEngine;

public class levelAI : MonoBehaviour
{
	private void Start()
	{
		PlayerPrefs.SetInt("SKeys", 0);
		PlayerPrefs.Save();
		this.setKeysOnStart();
		GameObject.Find("Center").transform.Find("LOADING").gameObject.SetActive(true);
		// instanse is set here, before onStartLevel instantiates the level prefab at 0.7 s, so
		// pickups from that prefab can call this object.
		levelAI.instanse = this;
		this.scoreObj = GameObject.Find("scoreObj");
		this.txt = (tk2dTextMesh)this.scoreObj.GetComponent("tk2dTextMesh");
		this.hideRe();
		GameObject[] salutes = GameObject.FindGameObjectsWithTag("salut");
		foreach (GameObject salute in salutes)
		{
			salute.GetComponent<Renderer>().enabled = false;
		}
		levelAI.bJevel = false;
		levelAI.bLevelComplete = false;
		Physics.gravity = new Vector3(0f, -40f, 0f);
		base.Invoke("onHideLoading", 2f);
		base.Invoke("onStartLevel", 0.7f);
		// LevelKey and LevelCrown count only this run; the per-level crown flag "<level>_crown" is
		// not cleared.
		PlayerPrefs.DeleteKey("LevelKey");
		PlayerPrefs.DeleteKey("LevelCrown");
		// Level 1 hides the crown and both HUD backgrounds, while level 2 hides only the keys
		// background.
		if (levelAI.currentLevel == 1)
		{
			GameObject.Find("Center").transform.Find("Korona_a").gameObject.SetActive(false);
			GameObject.Find("TopLeft").transform.Find("keysBG").gameObject.SetActive(false);
			GameObject.Find("TopLeft").transform.Find("korBG").gameObject.SetActive(false);
		}
		if (levelAI.currentLevel == 2)
		{
			GameObject.Find("TopLeft").transform.Find("keysBG").gameObject.SetActive(false);
		}
	}

	private void onStartLevel()
	{
		UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Levels/level2_" + levelAI.currentLevel.ToString()));
		base.Invoke("onStartZamokAnim", 2f);
		this.onShowTut();
		GameObject.Find("Maska").gameObject.SetActive(false);
	}

	private void onStartZamokAnim()
	{
		GameObject.Find("Zamok").GetComponent<Animation>().Play();
	}

	private void onShowTut()
	{
		// Tutorials appear only on tutLevels, and only until onCloseTut saves their "Tut_<level>"
		// key.
		if (Array.IndexOf(levelAI.tutLevels, levelAI.currentLevel) < 0)
		{
			return;
		}
		string tutName = "Tut_" + levelAI.currentLevel.ToString();
		if (!PlayerPrefs.HasKey(tutName))
		{
			GameObject.Find("Center").transform.Find(tutName).gameObject.SetActive(true);
		}
	}

	private void onCloseTut()
	{
		if (Array.IndexOf(levelAI.tutLevels, levelAI.currentLevel) < 0)
		{
			return;
		}
		string tutName = "Tut_" + levelAI.currentLevel.ToString();
		GameObject tut = GameObject.Find("Center").transform.Find(tutName).gameObject;
		// A tap before onShowTut has shown the tutorial neither closes it nor marks it as seen.
		if (!tut.activeSelf)
		{
			return;
		}
		tut.SetActive(false);
		PlayerPrefs.SetInt(tutName, 1);
		PlayerPrefs.Save();
	}

	private void onAnimCloudFon()
	{
		// Re-schedules itself every 30 s; the first call only sets bCloud, and each later call
		// moves Cloud to x = -80.
		Vector3 position = this.Cloud.transform.position;
		if (!this.bCloud)
		{
			position.x = 80f;
			this.bCloud = true;
		}
		else
		{
			position.x = -80f;
			this.Cloud.transform.position = position;
			position.x = 80f;
		}
		Debug.Log("Cloud pos =" + position);
		base.Invoke("onAnimCloudFon", 30f);
	}

	private void onHideLoading()
	{
		GameObject.Find("Center").transform.Find("LOADING").gameObject.SetActive(false);
	}

	private void setKeysOnStart()
	{
		// Each saved "<level>_N_1" flag adds one HUD key in order, so flags for keys 1 and 3 give
		// k = 2 and show key_1 and key_2.
		if (PlayerPrefs.HasKey(levelAI.currentLevel.ToString() + "_1_1"))
		{
			this.ShowKeys();
		}
		if (PlayerPrefs.HasKey(levelAI.currentLevel.ToString() + "_2_1"))
		{
			this.ShowKeys();
		}
		if (PlayerPrefs.HasKey(levelAI.currentLevel.ToString() + "_3_1"))
		{
			this.ShowKeys();
		}
	}

	public void ShowKeys()
	{
		// k counts the keys shown this run; past 3 it only increases and nothing more is shown.
		this.k++;
		Debug.Log("K =" + this.k);
		switch (this.k)
		{
		case 1:
			GameObject.Find("TopLeft").transform.Find("key_1").gameObject.SetActive(true);
			base.Invoke("onKeyFlash", 0.3f);
			break;
		case 2:
			GameObject.Find("TopLeft").transform.Find("key_2").gameObject.SetActive(true);
			base.Invoke("onKeyFlash", 0.3f);
			break;
		case 3:
			GameObject.Find("TopLeft").transform.Find("key_3").gameObject.SetActive(true);
			base.Invoke("onKeyFlash", 0.3f);
			break;
		}
	}

	public void onGetNumKey()
	{
		// GetInt returns 0 when the key is absent, so the first pickup after Start stores 1.
		int keys = PlayerPrefs.GetInt("LevelKey");
		PlayerPrefs.SetInt("LevelKey", keys + 1);
		PlayerPrefs.Save();
	}

	public void onGetNumCrown()
	{
		PlayerPrefs.SetInt("LevelCrown", 1);
		PlayerPrefs.Save();
		base.Invoke("onKoronaFlash", 0.5f);
	}

	private void onKeyFlash()
	{
		GameObject flash = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Flash"));
		// Flashes fire in the order ShowKeys set them, one for each of keys 1 to 3.
		this.kFlash++;
		flash.transform.position = GameObject.Find("key_" + this.kFlash).transform.position;
	}

	private void onKoronaFlash()
	{
		GameObject flash = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Flash"));
		flash.transform.position = GameObject.Find("Korona").transform.position;
	}

	private void showRe()
	{
		Debug.Log("showRe");
	}

	private void hideRe()
	{
	}

	private void onScore()
	{
		// Each call lowers the static score by 1 and repeats 0.2 s later, which is 5 points a
		// second, so 4000 reaches 0 in 800 s; it stops at 0 or on level completion.
		if (levelAI.score > 0f && !levelAI.bLevelComplete)
		{
			levelAI.score -= 1f;
			this.txt.text = levelAI.score.ToString();
			this.txt.Commit();
			base.Invoke("onScore", 0.2f);
		}
	}

	private void Update()
	{
		// Any tap or click closes the shown tutorial and marks it as seen.
		if (Input.GetMouseButtonUp(0))
		{
			this.onCloseTut();
		}
	}

	private void onUnPause()
	{
		// The pause object must handle onUnPause, since SendMessage with no receiver logs an error
		// by default.
		GameObject.Find("pause").SendMessage("onUnPause");
		Debug.Log("Touch");
	}

	private static readonly int[] tutLevels = new int[] { 1, 2, 3, 4, 7, 8, 13, 23 };

	public static int currentLevel = 1;

	public static levelAI instanse;

	/// <summary>
	/// Static, so the value onScore leaves carries over between scene loads; Start does not reset
	/// it.
	/// </summary>
	public static float score = 4000f;

	public static bool bLevelComplete;

	public static bool bJevel;

	public GameObject relevel;

	public GameObject Cloud;

	private tk2dTextMesh txt;

	private bool bCloud;

	private int k;

	private int kFlash;

	private GameObject scoreObj;
}
