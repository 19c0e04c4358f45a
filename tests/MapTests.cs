/*
 * Drives the map scene: each test seeds prefs, loads "map", then taps level buttons, padlocks and
 * store buttons and runs game time, checking the marker, page, button clouds, counters and the
 * shortage window. Most tests seed Intro 1 so no intro plays. OpenWindow builds the shared case of
 * a key lock tapped with too few keys, which the store and video tests start from.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MapTests : GameTest
{
	static Vector3 Pos(string name) => GameObject.Find(name).transform.position;

	[Fact]
	public void First_visit_plays_the_intro_saves_level_1_and_marks_btn1()
	{
		Save(("AllKeys", 4), ("AllCrown", 1));
		Load("map");
		Assert.NotNull(GameObject.Find("Intro(Clone)"));
		Assert.Equal(("4", "1"), (Text("TextKey"), Text("TextCrown")));
		Assert.Equal(1, Pref("aveLevel"));
		// The first visit saves aveLevel 1 and puts the marker at (10, 4); the second load plays
		// no intro.
		Assert.Equal((10f, 4f), (Pos("CurAnim").x, Pos("CurAnim").y));
		Load("map");
		Assert.Null(GameObject.Find("Intro(Clone)"));
	}

	[Theory]
	[InlineData(16, 2, 3, "btn16", 4f)]
	[InlineData(8, 0, 1, "Lock_1", -2f)]
	[InlineData(13, 1, 2, "Lock_2", 4f)]
	public void The_marker_and_page_follow_the_open_level(int aveLevel, int lockNum, int page, string marked, float above)
	{
		Save(("aveLevel", aveLevel), ("LockNum", lockNum), ("Intro", 1));
		Load("map");
		Assert.Equal(page, simpleButton.page);
		Assert.Equal(Pos(marked).y + above, Pos("CurAnim").y);
		Assert.Equal(Pos(marked).x, Pos("CurAnim").x);
	}

	[Fact]
	public void The_marker_hides_once_level_40_is_open()
	{
		Save(("aveLevel", 40), ("LockNum", 7), ("Intro", 1));
		Load("map");
		Assert.Equal(6, simpleButton.page);
		Assert.False(Shown("CurAnim"));
	}

	[Fact]
	public void Level_buttons_show_progress_clouds_and_start_open_levels()
	{
		Save(("aveLevel", 9), ("LockNum", 1), ("LevelKey_3", 2), ("3_crown_1", 1), ("Intro", 1));
		Load("map");
		// LevelKey_3 of 2 shows two key icons on btn3; with aveLevel 9 and LockNum 1, btn12 is
		// clear and btn13 clouded and disabled, and tapping btn10 starts no loading.
		Assert.Equal("3", At("btn3/Number").GetComponent<tk2dTextMesh>().text);
		Assert.True(Shown("btn3/key_2") && Shown("btn3/Korona_1"));
		Assert.False(Shown("btn3/key_3") || Shown("btn4/Korona_1"));
		Assert.False(Shown("btn12/CloudAnim"));
		Assert.True(Shown("btn13/CloudAnim"));
		Assert.False(GameObject.Find("btn13").GetComponent<tk2dButton>().enabled);
		Engine.Tap("btn10");
		Assert.False(Shown("Center/LOADING"));
		Engine.Tap("btn3");
		Assert.Equal((2, 3), (Application.loadedLevel, levelAI.currentLevel));
	}

	[Fact]
	public void Loading_shows_on_a_level_tap_and_onHideLoading_hides_it()
	{
		Save(("Intro", 1));
		Load("map");
		GameObject.Find("btn1").SendMessage("onStartGame");
		Assert.True(Shown("Center/LOADING"));
		GameObject.Find("map").SendMessage("onHideLoading");
		Assert.False(Shown("Center/LOADING"));
	}

	[Fact]
	public void The_last_button_opens_only_after_40_levels_and_shows_coming_soon()
	{
		// btn41 does nothing at CountLevels 39 and opens the coming soon window at 40.
		Save(("CountLevels", 39), ("Intro", 1));
		Load("map");
		Engine.Tap("btn41");
		Assert.False(Shown("Center/ComSoonWin"));
		Save(("CountLevels", 40));
		Load("map");
		Engine.Tap("btn41");
		Assert.True(Shown("Center/ComSoonWin"));
		Engine.Tap("BtnComSoonClose");
		Assert.False(Shown("Center/ComSoonWin"));
	}

	[Fact]
	public void A_key_lock_spends_keys_and_opens_the_next_levels_for_good()
	{
		// Worked numbers: Padlock_1 costs 5 keys, so 7 becomes 2 and LockNum 1; buttons 8 to 12
		// open by 2.55 s while btn13 stays behind Lock_2, and the lock stays open on later loads.
		Save(("AllKeys", 7), ("aveLevel", 8), ("Intro", 1));
		Load("map");
		Assert.True(Shown("btn8/CloudAnim"));
		Engine.Tap("Padlock_1");
		Assert.Equal((2, 1), (Pref("AllKeys"), Pref("LockNum")));
		Assert.Equal("2", Text("TextKey"));
		Assert.Equal("Lock_Anim", GameObject.Find("Padlock_1").GetComponent<Animation>().lastPlayed);
		Engine.Run(1.35f);
		Assert.True(Shown("Lock_1/Open"));
		Assert.True(Shown("Lock_2/CloudAnim"));
		Engine.Run(1.2f);
		for (int i = 8; i <= 12; i++)
			Assert.True(!Shown("btn" + i + "/CloudAnim") && GameObject.Find("btn" + i).GetComponent<tk2dButton>().enabled);
		Assert.True(Shown("btn13/CloudAnim"));
		Assert.False(Shown("Lock_2/CloudAnim"));
		Assert.Null(GameObject.Find("Padlock_1"));
		Assert.Equal(Pos("btn8").x, Pos("CurAnim").x);
		Load("map");
		Assert.True(Shown("Lock_1/Open"));
		Assert.Null(GameObject.Find("Padlock_1"));
		Save(("LockNum", 7));
		Load("map");
		Assert.True(Shown("Lock_1/Open") && Shown("Lock_7/Open"));
		Assert.Null(GameObject.Find("Padlock_1"));
	}

	[Fact]
	public void A_key_lock_with_too_few_keys_opens_the_window_with_the_shortfall()
	{
		Save(("AllKeys", 3), ("aveLevel", 8), ("Intro", 1));
		Load("map");
		Engine.Tap("Padlock_1");
		Engine.Run(0.7f);
		Assert.True(Shown("Center/window") && Shown("UpRight/Btn_Restore") && Shown("BTN_Free") && Shown("Txt_Free"));
		// The text is the shortfall, 5 needed minus 3 held is 2; nothing is spent.
		Assert.Equal("2", Text("Txt_Need_Key"));
		Assert.Equal((3, 0), (Pref("AllKeys"), Pref("LockNum")));
	}

	[Fact]
	public void A_crown_lock_spends_crowns_or_shows_the_missing_crowns()
	{
		Save(("AllCrown", 2), ("aveLevel", 18), ("LockNum", 2), ("Intro", 1));
		Load("map");
		Engine.Tap("Padlock_3");
		Engine.Run(0.7f);
		Assert.True(Shown("Center/window") && Shown("UP/KORONA"));
		Assert.False(Shown("UP/KEY"));
		// Padlock_3 costs 5 crowns: with 2 the window shows 3 missing and only the crown icon;
		// with 6 it spends down to 1 and sets LockNum 3.
		Assert.Equal("3", Text("Txt_Need_Key"));
		Save(("AllCrown", 6));
		Load("map");
		Engine.Tap("Padlock_3");
		Assert.Equal((1, 3), (Pref("AllCrown"), Pref("LockNum")));
		Engine.Run(2.6f);
		Assert.False(Shown("btn22/CloudAnim") || Shown("Lock_4/CloudAnim"));
		Assert.Null(GameObject.Find("Padlock_3"));
	}

	/// <summary>
	/// 3 keys against Padlock_1's cost of 5, with 0.7 s for the window to open.
	/// </summary>
	static void OpenWindow()
	{
		Save(("AllKeys", 3), ("aveLevel", 8), ("Intro", 1));
		Load("map");
		Engine.Tap("Padlock_1");
		Engine.Run(0.7f);
	}

	[Fact]
	public void The_store_answering_unpaid_changes_nothing_and_restores_nothing()
	{
		OpenWindow();
		// GameTest makes the store answer unpaid, so keys, crowns and the window stay as they
		// were.
		Engine.Tap("BtnBuy");
		Engine.Tap("Btn_Restore");
		Engine.Run(1.5f);
		Assert.Equal((3, 0), (Pref("AllKeys"), Pref("AllCrown")));
		Assert.True(Shown("Center/window"));
	}

	[Fact]
	public void A_paid_pack_adds_90_keys_and_36_crowns()
	{
		OpenWindow();
		// Paid: 3+90 = 93 keys and 0+36 = 36 crowns; the window closes and the counters read the
		// new totals by 1.1 s.
		Store.AnswerPaid(true);
		Engine.Tap("BtnBuy");
		Assert.False(Shown("Center/window") || Shown("UpRight/Btn_Restore"));
		Assert.Equal((93, 36), (Pref("AllKeys"), Pref("AllCrown")));
		Assert.True(Shown("Center/Key_F"));
		Engine.Run(1.1f);
		Assert.False(Shown("Center/Key_F") || Shown("Center/Korona_F"));
		Assert.Equal((Pos("Key").x, Pos("Korona").x), (At("Center/Key_F").transform.position.x, At("Center/Korona_F").transform.position.x));
		Assert.Equal(("93", "36"), (Text("TextKey"), Text("TextCrown")));
	}

	[Fact]
	public void A_video_watched_to_the_end_gives_a_key_that_flies_to_the_counter()
	{
		OpenWindow();
		Engine.Tap("BTN_Free");
		// The key is saved at once, but the counter reads 3 until the flying key lands, by 1.4 s.
		Assert.Equal(4, Pref("AllKeys"));
		Assert.True(Shown("Center/ForReward/KEY_free_v"));
		Engine.Run(1.0f);
		Assert.Equal(Pos("Key").x, Pos("KEY_free_v").x);
		Assert.Equal("3", Text("TextKey"));
		Engine.Run(0.4f);
		Assert.False(Shown("Center/ForReward"));
		Assert.Equal("4", Text("TextKey"));
	}

	[Fact]
	public void With_no_video_ready_the_free_key_hides_and_gives_nothing()
	{
		// Set before loading, so the window opens without the free video option; onBuyFree sent
		// directly still gives nothing.
		Advertisement.ready = false;
		OpenWindow();
		Assert.False(Shown("Center/window/BTN_Free") || Shown("Center/window/Txt_Free"));
		Engine.Send("map", "onBuyFree");
		Engine.Run(1.5f);
		Assert.Equal(3, Pref("AllKeys"));
		Assert.False(Shown("Center/ForReward"));
	}
}
