// Stand-in for iTween, a Unity plug-in that can't be had here: MoveTo, ScaleTo, RotateBy and Stop
// with the keys the scripts use. Values move linearly over scaled game time; "oncomplete" is sent
// to "oncompletetarget" (else the tweened object) with "oncompleteparams".
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args["islocal"] is true;
		Start(target, args, () => local ? t.localPosition : t.position,
			v => { if (local) t.localPosition = v; else t.position = v; }, _ => (Vector3)args["position"]);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Start(target, args, () => t.localScale, v => t.localScale = v, _ => (Vector3)args["scale"]);
	}

	/// <summary>"z" is in whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Start(target, args, () => t.localEulerAngles, v => t.localEulerAngles = v, from => from + new Vector3(0, 0, 360 * Number(args, "z", 0)));
	}

	public static void Stop(GameObject target) => Engine.StopTweens(target, "iTween");

	static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	static void Start(GameObject target, Hashtable args, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> to)
	{
		var receiver = args["oncompletetarget"] as GameObject ?? target;
		var message = args["oncomplete"] as string;
		Action done = null;
		if (message != null) done = () => { if (receiver) receiver.SendMessage(message, args["oncompleteparams"]); };
		Engine.AddTween("iTween", target, Number(args, "delay", 0), Number(args, "time", 1), get, set, to,
			args["looptype"] as string == "loop", done);
	}
}
