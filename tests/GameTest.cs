using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh device: nothing saved, the stand-ins reset, the log kept; an error logged fails it.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		PlayerPrefs.Open(null);
		Debug.output = log.Add;
		Time.timeScale = 1;
		Advertisement.ready = true;
		Store.AnswerPaid(false);
		simpleButton.bPause = false;
		levelAI.score = 4000;
	}

	public void Dispose() => Assert.DoesNotContain(log, line => line.StartsWith("Error"));

	protected static void Load(string scene, float seconds = 0.1f)
	{
		Engine.LoadScene(Array.IndexOf(Scenes.names, scene));
		Engine.Run(seconds);
	}

	protected static void Save(params (string key, int value)[] prefs)
	{
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
	}

	protected static int Pref(string key) => PlayerPrefs.GetInt(key);

	/// <summary>An object by its path from a root, active or not; null when it is gone.</summary>
	protected static GameObject At(string path)
	{
		string[] names = path.Split('/');
		var go = GameObject.Find(names[0]);
		for (int i = 1; go != null && i < names.Length; i++) go = go.transform.Find(names[i])?.gameObject;
		return go;
	}

	protected static bool Shown(string path) => At(path) is GameObject go && go && go.activeInHierarchy;

	protected static string Text(string name) => GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
}
