// Stand-in for NGUI's tweens, from a Unity plug-in that can't be had here: Begin moves the local
// position, scale or rotation to the value given over scaled game time; a new Begin on the same
// object takes the place of the running one.
using UnityEngine;

public class TweenPosition
{
	public static void Begin(GameObject go, float duration, Vector3 pos) =>
		Engine.AddTween("TweenPosition", go, 0, duration, () => go.transform.localPosition, v => go.transform.localPosition = v, _ => pos, false, null);
}

public class TweenScale
{
	public static void Begin(GameObject go, float duration, Vector3 scale) =>
		Engine.AddTween("TweenScale", go, 0, duration, () => go.transform.localScale, v => go.transform.localScale = v, _ => scale, false, null);
}

public class TweenRotation
{
	public static void Begin(GameObject go, float duration, Quaternion rot) =>
		Engine.AddTween("TweenRotation", go, 0, duration, () => go.transform.localEulerAngles, v => go.transform.localEulerAngles = v,
			_ => new Vector3(0, 0, Transform.ZAngle(rot)), false, null);
}
