/*
 * Drives the level scene through Engine: each test picks a level, loads scene "level", then taps,
 * touches, moves or messages named objects and advances scaled game time in set steps, checking
 * saved prefs, shown objects and last played clips. The asserted timings are windows between two
 * Run calls, so changing a step can move an event past its check. Every test starts from the fresh
 * prefs and statics set by GameTest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// currentLevel is set before Load so the scene builds that level (level 3 yields
	/// level2_3(Clone)); the default 0.8 s is enough for that prefab to appear, which it has not at
	/// 0.1 s.
	/// </summary>
	static void Play(int level, float seconds = 0.8f)
	{
		levelAI.currentLevel = level;
		Load("level", seconds);
	}

	/// <summary>
	/// Name of the clip last played on the music object's AudioSource, or null when nothing played
	/// since it was cleared.
	/// </summary>
	static string Heard() => GameObject.Find("music").GetComponent<AudioSource>().lastPlayed?.name;

	[Fact]
	public void A_level_starts_behind_loading_and_its_tutorial_shows_once()
	{
		// Seeded so the test shows that a level start sets SKeys to 0 and deletes LevelKey and
		// LevelCrown.
		Save(("SKeys", 2), ("LevelKey", 2), ("LevelCrown", 1));
		Play(3, 0.1f);
		// This tap comes at 0.1 s, before the tutorial exists; the tutorial still shows later.
		Engine.Tap("fon");
		Assert.Equal(0, Pref("SKeys"));
		Assert.False(PlayerPrefs.HasKey("LevelKey") || PlayerPrefs.HasKey("LevelCrown"));
		Assert.True(Shown("Center/LOADING") && Shown("Maska"));
		Assert.Null(GameObject.Find("level2_3(Clone)"));
		Engine.Run(0.7f);
		Assert.NotNull(GameObject.Find("level2_3(Clone)"));
		Assert.False(Shown("Maska"));
		Assert.True(Shown("Center/Tut_3"));
		// LOADING is gone by 2.1 s, while Zamok's animation starts only between 2.1 s and 2.8 s.
		Engine.Run(1.3f);
		Assert.False(Shown("Center/LOADING"));
		Assert.Null(GameObject.Find("Zamok").GetComponent<Animation>().lastPlayed);
		Engine.Run(0.7f);
		Assert.NotNull(GameObject.Find("Zamok").GetComponent<Animation>().lastPlayed);
		Engine.Tap("fon");
		Assert.False(Shown("Center/Tut_3"));
		// A second start of level 3 shows no tutorial.
		Play(3);
		Assert.False(Shown("Center/Tut_3"));
	}

	/// <summary>
	/// Level 1 shows neither HUD, level 2 only the crown HUD, level 5 both.
	/// </summary>
	[Theory]
	[InlineData(1, false, false)]
	[InlineData(2, true, false)]
	[InlineData(5, true, true)]
	public void The_first_levels_hide_the_crown_and_key_hud(int level, bool crownHud, bool keysHud)
	{
		Play(level, 0.1f);
		Assert.Equal((crownHud, crownHud, keysHud), (Shown("Center/Korona_a"), Shown("TopLeft/korBG"), Shown("TopLeft/keysBG")));
	}

	[Fact]
	public void Keys_are_picked_up_with_their_sound_and_counted()
	{
		Play(3);
		string[] sounds = { "Key_1", "Key_2", "Key_3" };
		// Key k plays Key_k, shows icon key_k, sets LevelKey to k and leaves a Poof; SKeys stays
		// 0.
		for (int k = 1; k <= 3; k++)
		{
			Engine.Touch("coins", "key" + k);
			Assert.Equal(sounds[k - 1], Heard());
			Assert.True(Shown("TopLeft/key_" + k));
			Assert.Equal(k, Pref("LevelKey"));
			Assert.Null(GameObject.Find("key" + k));
			Assert.NotNull(GameObject.Find("Poof(Clone)"));
		}
		Assert.Equal(0, Pref("SKeys"));
		Engine.Run(0.3f);
		Assert.NotNull(GameObject.Find("Flash(Clone)"));
	}

	[Fact]
	public void The_crown_flies_in_between_two_shines_and_is_taken()
	{
		// At 1.0 s the two shines differ in bFirst; by 2.0 s the crown HUD is gone, jevel is at
		// scale 1 and the shines are turned opposite ways.
		Play(2, 1.0f);
		var shines = GameObject.Find("jevel").transform.Cast<Transform>().Select(t => t.GetComponent<otherAnim>()).ToArray();
		Assert.Equal(new[] { false, true }, shines.Select(s => s.bFirst));
		Assert.True(Shown("Center/Korona_a"));
		Engine.Run(1.0f);
		Assert.False(Shown("Center/Korona_a"));
		Assert.Equal(1f, GameObject.Find("jevel").transform.localScale.x);
		Assert.True(shines[0].transform.localEulerAngles.z < 0 && shines[1].transform.localEulerAngles.z > 0);
		Engine.Touch("coins", "jevel");
		Assert.True(levelAI.bJevel);
		Assert.Equal("jevel", Heard());
		Assert.Equal((1, 1), (Pref("2_crown"), Pref("LevelCrown")));
		Assert.True(Shown("TopLeft/Korona"));
		Assert.Null(GameObject.Find("jevel"));
	}

	[Fact]
	public void The_dragon_ends_the_level_and_saves_the_best_run_once()
	{
		// Worked numbers: LevelKey_3 starts at 1 and three keys are taken, so AllKeys grows by
		// 3-1=2 (5 to 7) and LevelKey_3 becomes 3; the crown lifts AllCrown 4 to 5; finishing with
		// aveLevel 3 and CountLevels 2 raises both by one.
		Save(("aveLevel", 3), ("CountLevels", 2), ("LevelKey_3", 1), ("AllKeys", 5), ("AllCrown", 4));
		Play(3);
		foreach (string pickup in new[] { "key1", "key2", "key3", "jevel" }) Engine.Touch("coins", pickup);
		Engine.Touch("coins", "part");
		Assert.Equal("Dragon", Heard());
		Assert.Equal(GameObject.Find("hero_D").transform.position.x, GameObject.Find("boom_drakon(Clone)").transform.position.x);
		Assert.Null(GameObject.Find("coins").GetComponent<Collider>());
		Assert.Null(GameObject.Find("coins").GetComponent<Rigidbody>());
		// The level complete animation appears between 0.75 s and 0.85 s after the dragon.
		Engine.Run(0.75f);
		Assert.False(Shown("UI/Level_compl_Anim"));
		Engine.Run(0.1f);
		Assert.True(Shown("UI/Level_compl_Anim"));
		Assert.Equal((3, 7, 5, 1), (Pref("LevelKey_3"), Pref("AllKeys"), Pref("AllCrown"), Pref("3_crown_1")));
		Assert.Equal((3, 4, 1, 1), (Pref("CountLevels"), Pref("aveLevel"), Pref("LevFin_3"), Pref("j3")));
		// Results show the crown by 2.3 s, keys 1 and 2 by 3.0 s and key 3 by 3.2 s.
		Engine.Run(1.45f);
		Assert.True(Shown("Level_compl_Anim/Korona_1") && Shown("Level_compl_Anim/OpenPurticle_3"));
		Assert.False(Shown("Level_compl_Anim/Key_1"));
		Engine.Run(0.7f);
		Assert.True(Shown("Level_compl_Anim/Key_1") && Shown("Level_compl_Anim/Key_2"));
		Assert.False(Shown("Level_compl_Anim/Key_3"));
		Engine.Run(0.2f);
		Assert.True(Shown("Level_compl_Anim/Key_3"));

		// A second run with no keys and the same crown changes no saved total.
		Play(3);
		Engine.Touch("coins", "jevel");
		Engine.Touch("coins", "part");
		Engine.Run(1f);
		Assert.Equal((3, 7, 5, 3, 4), (Pref("LevelKey_3"), Pref("AllKeys"), Pref("AllCrown"), Pref("CountLevels"), Pref("aveLevel")));
	}

	[Fact]
	public void The_last_level_without_its_crown_ends_the_game()
	{
		// Finishing level 40 without its crown hides Next, leaves 40_crown_1 at 0, raises aveLevel
		// to 41 and shows ForGameComplete by 2.8 s.
		Save(("aveLevel", 40));
		Play(40);
		Engine.Touch("coins", "part");
		Assert.Null(GameObject.Find("jevejC"));
		Engine.Run(0.4f);
		Assert.True(Shown("UI/Level_compl_Anim"));
		Assert.False(Shown("Level_compl_Anim/Next_btn"));
		Assert.Equal((0, 41), (Pref("40_crown_1"), Pref("aveLevel")));
		Engine.Run(2.4f);
		Assert.True(Shown("Center/ForGameComplete"));
	}

	[Fact]
	public void Failing_reloads_the_same_level()
	{
		Play(5);
		// The failure puts timeScale back to 1 and removes the level prefab at once; scene 2
		// reloads the same level within 0.8 s.
		Time.timeScale = 0.5f;
		Engine.Touch("coins", "FailDetect");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("level2_5(Clone)"));
		Engine.Run(0.8f);
		Assert.Equal((2, 5), (Application.loadedLevel, levelAI.currentLevel));
		Assert.NotNull(GameObject.Find("level2_5(Clone)"));
	}

	[Fact]
	public void A_coin_fallen_off_the_world_clears_the_level_but_the_hero()
	{
		Play(3);
		Engine.Move("coins", new Vector3(0, -70, 0));
		Assert.True(levelAI.bLevelComplete);
		Assert.Equal(new[] { "hero" }, GameObject.FindGameObjectWithTag("level").transform.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void A_coin_at_rest_for_5_seconds_asks_for_a_restart_until_it_reaches_the_dragon()
	{
		// The move at 4 s restarts the rest count, so showRe comes between 4 s and 5.2 s after it,
		// once, and not again after the dragon.
		Play(3);
		Engine.Send("coins", "onCanStartDetect");
		Engine.Run(4f);
		Engine.Move("coins", new Vector3(0, 9, 0));
		Engine.Run(4f);
		Assert.DoesNotContain("showRe", log);
		Engine.Run(1.2f);
		Assert.Single(log, "showRe");
		Engine.Touch("coins", "part");
		Engine.Run(6f);
		Assert.Single(log, "showRe");
	}

	[Fact]
	public void Rucarb_plays_its_fall_once_when_2_below_its_start()
	{
		Play(3);
		var anim = GameObject.Find("Rucarb").GetComponent<Animation>();
		// y 3.5 does not start the fall and y 3 does; a lower position later does not replay it.
		Engine.Move("Rucarb", new Vector3(-10, 3.5f, 0));
		Assert.Null(anim.lastPlayed);
		Engine.Move("Rucarb", new Vector3(-10, 3, 0));
		Assert.Equal("Ruzarb_2", anim.lastPlayed);
		anim.lastPlayed = null;
		Engine.Move("Rucarb", new Vector3(-10, 0, 0));
		Assert.Null(anim.lastPlayed);
	}

	[Fact]
	public void A_box_breaks_on_one_tap_unless_paused()
	{
		Play(3);
		var box = GameObject.Find("box");
		// While paused with timeScale 0 a tap keeps the box whole; onUnPause clears the pause and
		// restores timeScale 1.
		simpleButton.bPause = true;
		Time.timeScale = 0;
		Engine.Tap("box");
		Assert.NotNull(box.GetComponent<BoxCollider>());
		Engine.Send("fon", "onUnPause");
		Assert.False(simpleButton.bPause);
		Assert.Equal(1f, Time.timeScale);
		Engine.Tap("box");
		Assert.Null(box.GetComponent<BoxCollider>());
		Assert.Equal("Cyst_crash", box.GetComponent<Animation>().lastPlayed);
		Assert.Contains(Heard(), new[] { "Cust1", "Cust2" });
		box.GetComponent<Animation>().lastPlayed = null;
		GameObject.Find("music").GetComponent<AudioSource>().lastPlayed = null;
		Engine.Tap("box");
		Assert.Null(box.GetComponent<Animation>().lastPlayed);
		Assert.Null(Heard());
		Engine.Send("box", "onDestroyObj");
		Assert.Null(GameObject.Find("box"));
	}

	[Fact]
	public void The_mill_button_sinks_once_starts_the_blades_and_rises_back()
	{
		Play(3);
		var blade = GameObject.Find("k1");
		var wheel = GameObject.Find("Melnica_Btn_1").transform;
		// The blades rest until the button is pressed; a second body on it does not sink it past
		// -1.7.
		Engine.Run(0.5f);
		Assert.Equal(0f, blade.transform.localEulerAngles.z);
		Engine.Touch("coins", "Btn_Mel");
		Engine.Touch("part", "Btn_Mel");
		Assert.Equal(-1.7f, GameObject.Find("Btn_Mel").transform.localPosition.y, 3);
		Engine.Run(0.5f);
		Assert.True(blade.GetComponent<Rigidbody>().isKinematic);
		Assert.True(blade.transform.localEulerAngles.z < 0 && wheel.localEulerAngles.z < 0);
		// After this touch the button is back at 0 and the wheel no longer turns.
		Engine.Touch("coins", "Btn_Mel", false);
		Assert.Equal(0f, GameObject.Find("Btn_Mel").transform.localPosition.y, 3);
		float stopped = wheel.localEulerAngles.z;
		Engine.Run(0.5f);
		Assert.Equal(stopped, wheel.localEulerAngles.z);
	}

	[Fact]
	public void The_hero_cheers_or_mourns()
	{
		Play(3);
		var hero = GameObject.Find("hero");
		Engine.Send("hero", "onHappy");
		Assert.Equal("win", hero.GetComponent<tk2dSpriteAnimator>().lastPlayed);
		Assert.Equal(5.26f, hero.transform.Find("castle_flame(Clone)").localPosition.y, 3);
		Engine.Send("hero", "onUnHappy");
		Assert.Equal("lost", hero.GetComponent<tk2dSpriteAnimator>().lastPlayed);
	}

	[Fact]
	public void The_score_counts_down_until_the_level_is_done_and_is_saved_with_the_crown_bonus()
	{
		// Worked numbers: score starts at 4000 and reads 3994 a second after onScore, holds
		// through the finish, then the coin's onScore saves 100+3994=4094 and the shown score
		// rises by 1000 to 4994.
		Save(("aveLevel", 4), ("score", 100));
		Play(3);
		Engine.Send("fon", "onScore");
		Engine.Run(1.0f);
		Assert.Equal("3994", Text("scoreObj"));
		Engine.Touch("coins", "jevel");
		Engine.Touch("coins", "part");
		Engine.Run(1.0f);
		Assert.Equal("3994", Text("scoreObj"));
		Engine.Send("coins", "onScore");
		Assert.Equal(4094, Pref("score"));
		Assert.Equal("podl", GameObject.Find("podl").GetComponent<AudioSource>().lastPlayed.name);
		Engine.Run(0.6f);
		Assert.Equal("4994", Text("scoreObj"));
		Assert.True(GameObject.Find("salut_1").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.Find("salut_3").GetComponent<Renderer>().enabled);
		Engine.Run(1.2f);
		Assert.Equal("default", GameObject.Find("salut_3").GetComponent<tk2dSpriteAnimator>().lastPlayed);
	}

	[Theory]
	[InlineData("onAnimate", 2.5f)]
	[InlineData("moveHero", 4f)]
	public void The_egg_and_the_hero_walk_end_in_the_level_complete(string message, float seconds)
	{
		Play(3);
		Engine.Send("coins", message);
		Engine.Run(seconds - 0.1f);
		Assert.Equal(0, Pref("LevFin_3"));
		Engine.Run(0.2f);
		Assert.Equal(1, Pref("LevFin_3"));
	}

	[Fact]
	public void The_background_cloud_goes_back_every_30_seconds_after_the_first_call()
	{
		Play(3);
		var cloud = GameObject.Find("Cloud").transform;
		// Moved after the call, the cloud stays at x 10 until about 30 s, then goes back to x -80.
		Engine.Send("fon", "onAnimCloudFon");
		cloud.position = new Vector3(10, 20, 0);
		Engine.Run(29.9f);
		Assert.Equal(10f, cloud.position.x);
		Engine.Run(0.2f);
		Assert.Equal(-80f, cloud.position.x);
	}
}
