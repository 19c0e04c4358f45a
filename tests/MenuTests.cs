/*
 * Drives the menu scene: a first launch seeds progress prefs and later launches keep them, onBtns
 * reveals the title buttons, the info window swaps with them, and Play loads scene 1, the map.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void First_launch_saves_the_start_and_a_later_launch_keeps_progress()
	{
		Load("menu");
		Assert.Equal(1, Pref("aveLevel"));
		Assert.True(PlayerPrefs.HasKey("CountLevels") && PlayerPrefs.HasKey("j1") && PlayerPrefs.HasKey("j40"));
		// These saved values survive the next launch unchanged.
		Save(("aveLevel", 9), ("CountLevels", 8), ("j3", 1));
		Load("menu");
		Assert.Equal((9, 8, 1), (Pref("aveLevel"), Pref("CountLevels"), Pref("j3")));
	}

	[Fact]
	public void Title_shows_play_and_info_and_info_window_comes_and_goes()
	{
		Load("menu");
		Assert.False(Shown("BottomCenter/BtnPlay"));
		Engine.Send("menu", "onBtns");
		Assert.True(Shown("BottomCenter/BtnPlay") && Shown("TopRight/BtnInfo"));
		Engine.Tap("BtnInfo");
		Assert.False(Shown("BottomCenter/BtnPlay") || Shown("TopRight/BtnInfo"));
		Assert.True(Shown("Center/InfoWin") && Shown("TopRight/BtnBackInfo"));
		Engine.Tap("BtnBackInfo");
		Assert.True(Shown("BottomCenter/BtnPlay") && Shown("TopRight/BtnInfo"));
		Assert.False(Shown("Center/InfoWin") || Shown("TopRight/BtnBackInfo"));
	}

	[Fact]
	public void Play_opens_the_map_with_the_saved_counters()
	{
		Save(("AllKeys", 7), ("AllCrown", 2));
		Load("menu");
		Engine.Send("menu", "onBtns");
		// Scene index 1 is the map, which shows the saved key and crown counts.
		Engine.Tap("BtnPlay");
		Engine.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(("7", "2"), (Text("TextKey"), Text("TextCrown")));
	}
}
