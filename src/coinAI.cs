/*
 * Runs a level's falling object and its level-complete sequence. Update plays an animation once
 * Rucarb has dropped, ends the level if this object falls below -65, and, after onCanStartDetect
 * arrives, shows a restart prompt on "fon" once the rigidbody has stayed still for 5 seconds.
 * Hitting "part" marks the level complete and chains timed Invokes: the result panel, PlayerPrefs
 * progress, then key, crown and confetti reveals. Hitting "FailDetect" reloads the scene. The
 * iTween callbacks are reached by name through oncomplete.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class coinAI : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every coinAI instance; onScore flips it on each call.
	/// </summary>
	public static bool bRevMob;

	private GameObject flame;

	private Vector3 pos;

	private bool canStartDetect;

	public GameObject Rucarb;

	private int LevelKey;

	private int LevelCrown;

	public float y;

	public float _y;

	/// <summary>
	/// Lets "Ruzarb_2" play once, when Rucarb is at least 2 units below its start height, e.g.
	/// start 10 triggers at 8 or lower.
	/// </summary>
	public bool fall = true;

	private void Start()
	{
		y = Rucarb.transform.position.y;
	}

	private void Update()
	{
		_y = Rucarb.transform.position.y;
		if ((fall) && ((_y + 2) <= y))
		{
			Rucarb.GetComponent<Animation>().Play("Ruzarb_2");
			fall = false;
		}

		// While this object stays below -65, this runs every frame, destroying all children of the
		// "level"-tagged object except one named "hero".
		if (gameObject.transform.position.y < -65)
		{
			levelAI.bLevelComplete = true;
			GameObject go = GameObject.FindGameObjectWithTag("level");
			foreach (Transform child in go.transform)
			{
				if (child)
				{
					GameObject gochild = child.gameObject;
					if ((gochild) && (gochild.name != "hero"))
					{
						Destroy(gochild);
					}
				}
			}
		}

		if (canStartDetect == true)
		{
			if (gameObject.GetComponent<Rigidbody>())
			{
				Debug.Log(GetComponent<Rigidbody>().velocity.x);
				// The object counts as stopped when its rigidbody sleeps or its horizontal speed
				// is under 0.2; canStartCorotine keeps only one 5-second timer running.
				if ((gameObject.GetComponent<Rigidbody>().IsSleeping()) || (Mathf.Abs(GetComponent<Rigidbody>().velocity.x) < 0.2))
				{
					if (canStartCorotine)
					{
						canStartCorotine = false;
						StopCoroutine("detectRestart");
						StartCoroutine("detectRestart");
					}
				}
				else
				{
					// Movement hides the prompt, rearms the timer and cancels a pending
					// detectRestart; StopAllCoroutines does not cancel Invoke calls.
					GameObject.Find("fon").SendMessage("hideRe");
					canStartCorotine = true;
					StopAllCoroutines();
				}
			}
			else
			{
				// Once the rigidbody is removed, as after the "part" hit, no restart timer runs.
				StopAllCoroutines();
			}
		}
	}

	private bool canStartCorotine = true;

	/// <summary>
	/// Started by name so StopCoroutine("detectRestart") can cancel it; after 5 still seconds it
	/// rearms and sends showRe.
	/// </summary>
	private IEnumerator detectRestart()
	{
		yield return new WaitForSeconds(5);
		canStartCorotine = true;
		Debug.Log("need restart");
		GameObject.Find("fon").SendMessage("showRe");
		yield break;
	}

	private void onCanStartDetect()
	{
		Debug.Log("onCanStartDetect");
		canStartDetect = true;
	}

	private void OnCollisionEnter(Collision bam)
	{
		if (bam.gameObject.name == "part")
		{
			GameObject mus = GameObject.Find("music");
			MusicAI musAI = (MusicAI)mus.GetComponent("MusicAI");
			musAI.onPlayDragon();

			levelAI.bLevelComplete = true;

			onBoomDracon();

			// Levels below 6 wait 0.8 s before the panel, later levels 0.4 s.
			if (levelAI.currentLevel < 6)
			{
				Invoke("onAnimLevComp", 0.8f);
			}
			else
			{
				Invoke("onAnimLevComp", 0.4f);
			}

			if (!levelAI.bJevel)
			{
				GameObject jevel = GameObject.Find("jevejC");
				Destroy(jevel);
			}

			// Removing the collider and rigidbody ends further collisions and sends Update into
			// its StopAllCoroutines branch.
			SphereCollider scc = (SphereCollider)gameObject.GetComponent("SphereCollider");
			Destroy(scc);

			Rigidbody rig = (Rigidbody)gameObject.GetComponent("Rigidbody");
			Destroy(rig);
		}
		else if (bam.gameObject.name == "FailDetect")
		{
			Debug.Log("FailDetect");
			// Hides the panel, shows loading, reloads the current scene and sets the time scale
			// back to 1.
			GameObject.Find("UI").transform.Find("Level_compl_Anim").gameObject.SetActive(false);
			GameObject.Find("Center").transform.Find("LOADING").gameObject.SetActive(true);
			Application.LoadLevel(Application.loadedLevel);
			Time.timeScale = 1;
		}
	}

	private void onBoomDracon()
	{
		GameObject hero = GameObject.Find("hero_D");
		Vector3 posHero = hero.transform.position;

		GameObject boom = (GameObject)Instantiate(Resources.Load("boom_drakon"));
		boom.transform.position = posHero;
	}

	private void onAnimLevComp()
	{
		GameObject.Find("UI").transform.Find("Level_compl_Anim").gameObject.SetActive(true);

		// Level 1 hides Korona_0; level 40 adds the game-complete overlay after 2.4 s.
		if (levelAI.currentLevel == 1)
		{
			GameObject.Find("Level_compl_Anim").transform.Find("Korona_0").gameObject.SetActive(false);
		}

		if (levelAI.currentLevel == 40)
		{
			Invoke("onGameCompAnim", 2.4f);
		}

		// Progress and ads run at once, confetti 0.5 s later.
		Invoke("onConfeti", 0.5f);
		onLevelComplete();
		onAdsLevCompl();
	}

	private int k;

	/// <summary>
	/// k is never reset, so OpenPurticle_1 to 3 appear 0.2 s apart and later calls on this instance
	/// show nothing.
	/// </summary>
	private void onConfeti()
	{
		k++;
		if (k <= 3)
		{
			GameObject.Find("Level_compl_Anim").transform.Find(("OpenPurticle_" + k)).gameObject.SetActive(true);
			Debug.Log("onConfeti");
			Invoke("onConfeti", 0.2f);
		}
	}

	private void onAnimate()
	{
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(-2.03f, 1.58f, -1.646878f),
				"time",
				0.2f,
				"easetype",
				"linear",
				"islocal",
				true,
				"oncomplete",
				"onOpenEgg",
				"oncompletetarget",
				gameObject
			}));
	}

	/// <summary>
	/// Shifts the object 50 units along z; getChild then schedules onLevelComplete, 2.3 s in total.
	/// </summary>
	private void onOpenEgg()
	{
		Vector3 pos = gameObject.transform.position;
		pos.z += 50;
		gameObject.transform.position = pos;

		Invoke("getChild", 0.3f);
	}

	private void getChild()
	{
		Invoke("onLevelComplete", 2f);
	}

	private void moveHero()
	{
		GameObject hero = GameObject.Find("hero");
		Vector3 pos = hero.transform.position;
		pos.x -= 125;

		iTween.MoveTo(hero, iTween.Hash(new object[]
			{
				"position",
				pos,
				"time",
				4,
				"easetype",
				"linear",
				"oncomplete",
				"onLevelComplete",
				"oncompletetarget",
				gameObject
			}));
	}

	private int kk;

	/// <summary>
	/// kk grows with each call, so successive calls reveal Key_1, Key_2, Key_3.
	/// </summary>
	private void keyOnLevComp()
	{
		kk++;
		GameObject.Find("Level_compl_Anim").transform.Find(("Key_" + kk)).gameObject.SetActive(true);

		GameObject mus = GameObject.Find("music");
		MusicAI musAI = (MusicAI)mus.GetComponent("MusicAI");
		musAI.onPlayKey();
	}

	/// <summary>
	/// k is this run's key count; reveals start at 2.0 s, 0.2 s apart, and values outside 1 to 3
	/// reveal none.
	/// </summary>
	private void onKey(int k)
	{
		if (k == 1)
		{
			Invoke("keyOnLevComp", 2.0f);
		}

		if (k == 2)
		{
			Invoke("keyOnLevComp", 2.0f);
			Invoke("keyOnLevComp", 2.2f);
		}

		if (k == 3)
		{
			Invoke("keyOnLevComp", 2.0f);
			Invoke("keyOnLevComp", 2.2f);
			Invoke("keyOnLevComp", 2.4f);
		}
	}

	private void onGameCompAnim()
	{
		GameObject gameComplete = GameObject.Find("Center").transform.Find("ForGameComplete").gameObject;
		Debug.Log("GameComp");
		gameComplete.SetActive(true);
	}

	private void onAdsLevCompl()
	{
		AdsAI.instanse.onShowFullScreen();
	}

	private void onLevelComplete()
	{
		int keys = 0;

		int crown = PlayerPrefs.GetInt("LevelCrown");

		Debug.Log("k =" + keys);
		Debug.Log("c =" + crown);

		int allKeys = PlayerPrefs.GetInt("AllKeys");
		int allCrown = PlayerPrefs.GetInt("AllCrown");


		// keys stays 0 unless "LevelKey" exists. AllKeys grows only by the improvement: best 1 and
		// now 3 adds 2 and stores 3 as the best.
		if (PlayerPrefs.HasKey("LevelKey"))
		{
			keys = PlayerPrefs.GetInt("LevelKey");
			int bestKeys = PlayerPrefs.GetInt("LevelKey_" + levelAI.currentLevel);
			if (keys > bestKeys)
			{
				PlayerPrefs.SetInt("LevelKey_" + levelAI.currentLevel, keys);

				PlayerPrefs.SetInt("AllKeys", (allKeys + (keys - bestKeys)));

				PlayerPrefs.Save();
			}
		}

		onKey(keys);

		// The first time the level's crown key exists without its "_crown_1" marker, AllCrown
		// rises by one; either way Korona_1 appears after 1.4 s.
		if (PlayerPrefs.HasKey(levelAI.currentLevel + "_crown"))
		{
			if (!PlayerPrefs.HasKey(levelAI.currentLevel + "_crown_1"))
			{
				PlayerPrefs.SetInt((levelAI.currentLevel + "_crown_1"), 1);
				PlayerPrefs.SetInt("AllCrown", (allCrown + 1));
				PlayerPrefs.Save();

				Invoke("crownOnLevComp", 1.4f);
			}
			else
			{
				Invoke("crownOnLevComp", 1.4f);
			}
		}

		// LevFin_ marks a first completion: CountLevels rises once per level, and aveLevel
		// advances only when it equals the finished level, e.g. 7 becomes 8 on finishing level 7,
		// while replaying level 3 changes nothing.
		int levFin = PlayerPrefs.GetInt("LevFin_" + levelAI.currentLevel);
		if (levFin != 1)
		{
			PlayerPrefs.SetInt("CountLevels", (PlayerPrefs.GetInt("CountLevels") + 1));
			PlayerPrefs.Save();
			Debug.Log("Has crown!!");

			int lev = PlayerPrefs.GetInt("aveLevel");
			if (lev == levelAI.currentLevel)
			{
				lev++;
				PlayerPrefs.SetInt("aveLevel", lev);
				PlayerPrefs.Save();
			}
		}

		PlayerPrefs.SetInt("LevFin_" + levelAI.currentLevel, 1);

		Debug.Log("CurLev =" + levelAI.currentLevel);
		if (levelAI.currentLevel == 40)
		{
			Debug.Log("CurLev = 1");
			GameObject.Find("Level_compl_Anim").transform.Find("Next_btn").gameObject.SetActive(false);
		}

		// Set to 1 when bJevel is true, never cleared here.
		int j = PlayerPrefs.GetInt("j" + levelAI.currentLevel);

		if (levelAI.bJevel)
		{
			j = 1;
			PlayerPrefs.SetInt("j" + levelAI.currentLevel, j);
		}

		PlayerPrefs.Save();

		Debug.Log("AveLevel = " + PlayerPrefs.GetInt("CountLevels"));
	}

	private void crownOnLevComp()
	{
		Debug.Log("crownOnLevComp");
		GameObject.Find("Level_compl_Anim").transform.Find("Korona_1").gameObject.SetActive(true);

		GameObject mus = GameObject.Find("music");
		MusicAI musAI = (MusicAI)mus.GetComponent("MusicAI");
		musAI.onPlayJevel();
	}

	public GameObject salut;

	private void onScore()
	{
		bRevMob = !bRevMob;

		GameObject sou = GameObject.Find("podl");
		sou.GetComponent<AudioSource>().Play();

		GameObject scoreO = GameObject.Find("scoreObj");
		tk2dTextMesh sTMesh = (tk2dTextMesh)scoreO.GetComponent("tk2dTextMesh");

		int aveLevel = PlayerPrefs.GetInt("aveLevel");
		Debug.Log((aveLevel));
		// Adds the displayed score to the saved total only for the level just below aveLevel,
		// which holds right after onLevelComplete advanced aveLevel.
		if (levelAI.currentLevel == (aveLevel - 1))
		{
			Debug.Log("sendToGameCenter");

			int score = PlayerPrefs.GetInt("score");
			score = (score + (int.Parse(sTMesh.text)));
			PlayerPrefs.SetInt("score", score);
			PlayerPrefs.Save();

			Debug.Log((PlayerPrefs.GetInt("score")));
		}

		iTween.MoveTo(scoreO, iTween.Hash(new object[]
			{
				"position",
				new Vector3(-3.42f, 7.86f, -17.59744f),
				"time",
				0.5f,
				"easetype",
				"linear",
				"islocal",
				true,
				"oncomplete",
				"onJevel",
				"oncompletetarget",
				gameObject
			}));

		// Each "salut" object moves to its own position, so the tween only waits: delays 0, 0.8,
		// 1.6 s and so on, then onSetAnim shows it and plays its animation.
		float s = 0;

		GameObject[] salutes = GameObject.FindGameObjectsWithTag("salut");
		foreach (GameObject salute in salutes)
		{
			Vector3 salutePos = salute.transform.position;
			iTween.MoveTo(salute, iTween.Hash(new object[]
				{
					"position",
					salutePos,
					"time",
					0.1f,
					"delay",
					s,
					"oncomplete",
					"onSetAnim",
					"oncompletetarget",
					gameObject,
					"oncompleteparams",
					salute
				}));
			s += 0.8f;
		}
	}

	private void onSetAnim(GameObject go)
	{
		go.GetComponent<Renderer>().enabled = true;
		tk2dSpriteAnimator anim = (tk2dSpriteAnimator)go.GetComponent("tk2dSpriteAnimator");
		anim.Play();
	}

	private void onJevel()
	{
		if (levelAI.bJevel == true)
		{
			GameObject mus = GameObject.Find("music");
			MusicAI musAI = (MusicAI)mus.GetComponent("MusicAI");
			musAI.onPlayJevel();

			GameObject scoreO = GameObject.Find("scoreObj");
			tk2dTextMesh scoreTMesh = (tk2dTextMesh)scoreO.GetComponent("tk2dTextMesh");
			// Shows levelAI.score plus 1000.
			scoreTMesh.text = ((levelAI.score) + 1000).ToString();
			scoreTMesh.Commit();

			GameObject jevej = GameObject.Find("jevejC");

			// The jewel and score each scale to 1.2 over 0.5 s and back to 1.0 in a second tween
			// delayed 0.5 s, a pulse; setScore is called after the first.
			iTween.ScaleTo(jevej, iTween.Hash(new object[]
				{
					"scale",
					new Vector3(1.2f, 1.2f, 1.2f),
					"time",
					0.5f,
					"easetype",
					"linear",
					"oncomplete",
					"setScore",
					"oncompletetarget",
					gameObject
				}));

			iTween.ScaleTo(jevej, iTween.Hash(new object[]
				{
					"scale",
					new Vector3(1.0f, 1.0f, 1.0f),
					"time",
					0.5f,
					"easetype",
					"linear",
					"delay",
					0.5f
				}));

			iTween.ScaleTo(scoreO, iTween.Hash(new object[]
				{
					"scale",
					new Vector3(1.2f, 1.2f, 1.2f),
					"time",
					0.5f,
					"easetype",
					"linear"
				}));

			iTween.ScaleTo(scoreO, iTween.Hash(new object[]
				{
					"scale",
					new Vector3(1.0f, 1.0f, 1.0f),
					"time",
					0.5f,
					"easetype",
					"linear",
					"delay",
					0.5f
				}));
		}
	}

	private void setScore()
	{
	}
}
