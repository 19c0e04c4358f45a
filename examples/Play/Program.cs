// The host: plays Unity's part for the game. It loads scene 0 ("menu") and turns the commands read
// from standard input, one a line, into taps, touches, messages and passing time, printing what
// the scripts log. PlayerPrefs are kept in the file named by the first argument.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static string last;
	static int repeats;

	// A line logged again and again (a script logging every frame) is printed once, with its count.
	static void Print(string line)
	{
		if (line == last) { repeats++; return; }
		Flush();
		Console.WriteLine(line);
		last = line;
	}

	static void Flush()
	{
		if (repeats > 0) Console.WriteLine("  (the line above " + repeats + " more times)");
		last = null;
		repeats = 0;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Show(GameObject go, string indent)
	{
		var text = go.GetComponent<tk2dTextMesh>();
		Console.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)") + " at " + go.transform.position
			+ " scale " + go.transform.localScale + " turned " + go.transform.localEulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture)
			+ (text != null ? " text \"" + text.text + "\"" : ""));
		foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
	}

	static void Main(string[] args)
	{
		string prefs = Path.GetFullPath(args.Length > 0 ? args[0] : "playerprefs.txt");
		PlayerPrefs.Open(prefs);
		Debug.output = Print;
		Engine.LoadScene(0);
		Engine.Frame();
		Flush();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			string rest = string.Join(" ", w.Skip(1));
			try
			{
				switch (w[0])
				{
					case "tap": Engine.Tap(rest); break;
					case "hit": Engine.Touch(w[1], w[2]); break;
					case "leave": Engine.Touch(w[1], w[2], false); break;
					case "send": Engine.Send(w[1], w[2]); break;
					case "move": Engine.Move(w[1], new Vector3(Number(w[2]), Number(w[3]), Number(w[4]))); break;
					case "wait": Engine.Run(Number(w[1])); break;
					case "load":
						int scene = Array.IndexOf(Scenes.names, w[1]);
						if (scene < 0) throw new ArgumentException("scenes: " + string.Join(", ", Scenes.names));
						Engine.LoadScene(scene);
						Engine.Frame();
						break;
					case "show":
						var go = GameObject.Find(rest);
						if (go) Show(go, "  "); else Console.WriteLine("  no active object " + rest);
						break;
					case "prefs":
						foreach (string saved in File.Exists(prefs) ? File.ReadAllLines(prefs) : new string[0]) Console.WriteLine("  " + saved);
						break;
					default: Console.WriteLine("  commands: tap, hit, leave, send, move, wait, load, show, prefs"); break;
				}
			}
			catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
			{
				Console.WriteLine("  " + e.Message);
			}
			Flush();
		}
		// Unity saves PlayerPrefs when the game quits.
		PlayerPrefs.Save();
	}
}
