// Stand-in for the game's Unity scenes and prefabs, which are engine files and not written here:
// each is built in code with just the objects, components, field values and starting active
// state that the scripts look up. Objects that a script shows with SetActive(true) start inactive.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] names = { "menu", "map", "level" };

	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static tk2dButton Button(GameObject go, GameObject target, string message)
	{
		go.AddComponent<BoxCollider>();
		var button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return button;
	}

	static tk2dTextMesh Text(GameObject go, string text)
	{
		var mesh = go.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static void Build(int index)
	{
		if (index == 0) Menu();
		if (index == 1) Map();
		if (index == 2) Level();
	}

	static void Menu()
	{
		var menu = Obj("menu");
		menu.AddComponent<MenuAI>();
		Button(Obj("BtnPlay", Obj("BottomCenter"), false), menu, "onPlay");
		var topRight = Obj("TopRight");
		Button(Obj("BtnInfo", topRight, false), menu, "onInfo");
		Button(Obj("BtnBackInfo", topRight, false), menu, "onBackInfo");
		Obj("InfoWin", Obj("Center"), false);
	}

	// Which locks take crowns, and how many keys or crowns each one takes.
	static readonly bool[] crownLock = { false, false, true, false, true, false, true };
	static readonly int[] toUnlock = { 5, 10, 5, 20, 10, 30, 15 };

	static void Map()
	{
		var map = Obj("map");
		var ai = map.AddComponent<mapAI>();
		Obj("Ads").AddComponent<AdsAI>();
		Obj("InApp").AddComponent<InApp>();
		ai.CurAnim = Obj("CurAnim");
		for (int i = 1; i <= 41; i++)
		{
			var btn = Obj("btn" + i, null, true, 10 * i);
			Text(Obj("Number", btn), "");
			foreach (string child in new[] { "key_1", "key_2", "key_3", "Korona_1" }) Obj(child, btn, false);
			var level = btn.AddComponent<mapBtnAI>();
			level.level = i;
			level.islock = true;
			level.CloudAnim = Obj("CloudAnim", btn, false);
			Button(btn, btn, "onStartGame").enabled = i != 41;
			btn.AddComponent<tk2dSprite>();
		}
		for (int n = 1; n <= 7; n++)
		{
			var gate = Obj("Lock_" + n, null, true, 10 * (2 + 5 * n) + 5, 5);
			Obj("Open", gate, false);
			Obj("CloudAnim", gate, n > 1);
			var padlock = Obj("Padlock_" + n, gate);
			var keys = padlock.AddComponent<CrownKeysAI>();
			keys.NumLock = n;
			keys.keyToUnlock = toUnlock[n - 1];
			padlock.AddComponent<Animation>();
			Button(padlock, padlock, crownLock[n - 1] ? "openLockCrown" : "openLock");
		}
		var center = Obj("Center");
		var window = Obj("window", center, false);
		Button(Obj("BtnBuy", window), map, "onBuy");
		var free = Obj("BTN_Free", window);
		Button(free, map, "onBuyFree");
		ai.BTN_Free = free.AddComponent<tk2dSprite>();
		ai.Txt_Free = Obj("Txt_Free", window).AddComponent<tk2dSprite>();
		ai.Txt_Need_Key = Text(Obj("Txt_Need_Key", window), "");
		Obj("LOADING", center, false);
		Obj("KEY_free_v", Obj("ForReward", center, false));
		Obj("Key_F", center, false, -20, -10);
		Obj("Korona_F", center, false, 20, -10);
		Button(Obj("BtnComSoonClose", Obj("ComSoonWin", center, false)), map, "offComSoonWin");
		Button(Obj("Btn_Restore", Obj("UpRight"), false), map, "onRestore");
		var up = Obj("UP");
		Obj("KEY", up);
		Obj("KORONA", up, false);
		var cc = Obj("CC", null, true, 0, 30);
		Obj("Key", cc, true, -10);
		Obj("Korona", cc, true, 10);
		ai.TextKey = Text(Obj("TextKey", cc, true, -5), "0");
		ai.TextCrown = Text(Obj("TextCrown", cc, true, 15), "0");
	}

	static void Level()
	{
		var fon = Obj("fon");
		var cloud = Obj("Cloud", null, true, 80, 20);
		fon.AddComponent<levelAI>().Cloud = cloud;
		Obj("pause").AddComponent<simpleButton>();
		var music = Obj("music");
		music.AddComponent<AudioSource>();
		var mus = music.AddComponent<MusicAI>();
		mus.complete = new AudioClip("complete");
		mus.bomb = new AudioClip("bomb");
		mus.fail = new AudioClip("fail");
		mus.jevel = new AudioClip("jevel");
		mus.good = new AudioClip("good");
		mus.Cust1 = new AudioClip("Cust1");
		mus.Cust2 = new AudioClip("Cust2");
		mus.Key_1 = new AudioClip("Key_1");
		mus.Key_2 = new AudioClip("Key_2");
		mus.Key_3 = new AudioClip("Key_3");
		mus.Dragon = new AudioClip("Dragon");
		Obj("Ads").AddComponent<AdsAI>();
		var center = Obj("Center");
		Obj("LOADING", center, false);
		Obj("Korona_a", center, true, -30, 30);
		foreach (int n in new[] { 1, 2, 3, 4, 7, 8, 13, 23 }) Obj("Tut_" + n, center, false);
		Obj("ForGameComplete", center, false);
		var topLeft = Obj("TopLeft", null, true, -40, 30);
		for (int n = 1; n <= 3; n++) Obj("key_" + n, topLeft, false, 5 * n);
		Obj("keysBG", topLeft);
		Obj("korBG", topLeft);
		Obj("Korona", topLeft, false, 20);
		var panel = Obj("Level_compl_Anim", Obj("UI"), false);
		Obj("Korona_0", panel);
		Obj("Korona_1", panel, false);
		for (int n = 1; n <= 3; n++) Obj("Key_" + n, panel, false);
		for (int n = 1; n <= 3; n++) Obj("OpenPurticle_" + n, panel, false);
		Obj("Next_btn", panel);
		Obj("Maska");
		Obj("Zamok").AddComponent<Animation>();
		Obj("hero_D", null, true, 60);
		Obj("Pod_Korona (2)", null, true, 30);
		Obj("jevejC", null, true, 0, 25);
		Text(Obj("scoreObj", null, true, 0, 28), "4000");
		Obj("podl").AddComponent<AudioSource>().clip = new AudioClip("podl");
		for (int n = 1; n <= 3; n++)
		{
			var salut = Obj("salut_" + n, null, true, 10 * n, 20);
			salut.tag = "salut";
			salut.AddComponent<Renderer>();
			salut.AddComponent<tk2dSpriteAnimator>();
		}
	}

	public static GameObject Prefab(string path)
	{
		if (path == "shine")
		{
			var shine = Obj("shine");
			shine.AddComponent<otherAnim>();
			return shine;
		}
		if (path.StartsWith("Levels/level2_") && int.TryParse(path.Substring(14), out int n) && n >= 1 && n <= 40)
			return LevelPrefab(n);
		return null;
	}

	static GameObject LevelPrefab(int n)
	{
		var root = Obj("level2_" + n);
		root.tag = "level";
		var hero = Obj("hero", root, true, -20);
		hero.AddComponent<HeroAI>();
		hero.AddComponent<tk2dSpriteAnimator>();
		var coins = Obj("coins", root, true, -10, 10);
		var rucarb = Obj("Rucarb", root, true, -10, 5);
		rucarb.AddComponent<Animation>();
		coins.AddComponent<coinAI>().Rucarb = rucarb;
		coins.AddComponent<Rigidbody>();
		coins.AddComponent<SphereCollider>();
		Obj("part", root, true, 60).AddComponent<BoxCollider>();
		Obj("FailDetect", root, true, 0, -60).AddComponent<BoxCollider>();
		for (int k = 1; n >= 3 && k <= 3; k++)
		{
			var key = Obj("key" + k, root, true, 10 * k, 2);
			key.AddComponent<KeyAI>().key_num = k;
			key.AddComponent<BoxCollider>();
		}
		if (n >= 2)
		{
			var crown = Obj("jevel", root, true, 30, 4);
			crown.AddComponent<jevelAI>();
			crown.AddComponent<SphereCollider>();
		}
		var box = Obj("box", root, true, 45);
		box.AddComponent<destroyAI>();
		box.AddComponent<Animation>();
		Button(box, box, "onClickBox");
		Obj("Melnica_Btn_1", root, true, 50, 10).AddComponent<melAI>();
		var mill = Obj("Btn_Mel", root, true, 50, 0).AddComponent<Btn_Mel2>();
		mill.gameObject.AddComponent<BoxCollider>();
		mill.Right = true;
		var blades = new GameObject[4];
		for (int k = 0; k < 4; k++)
		{
			blades[k] = Obj("k" + (k + 1), root, true, 50, 10);
			var blade = blades[k].AddComponent<melAI>();
			blade.Right = true;
			blade.enabled = false;
			blades[k].AddComponent<Rigidbody>();
		}
		mill.k1 = blades[0];
		mill.k2 = blades[1];
		mill.k3 = blades[2];
		mill.k4 = blades[3];
		return root;
	}
}
