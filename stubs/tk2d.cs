// Stand-in for 2D Toolkit (tk2d), a Unity plug-in that can't be had here: the text mesh, sprite,
// button and sprite animator, with only the members that the scripts and the scenes use.
using UnityEngine;

namespace tk2dRuntime { }

public class tk2dTextMesh : Behaviour
{
	public string text = "";
	public void Commit() { }
}

public class tk2dSprite : Behaviour { }

/// <summary>A tap on its object sends messageName to targetObject while it is enabled (see Engine.Tap).</summary>
public class tk2dButton : Behaviour
{
	public GameObject targetObject;
	public string messageName;
	public void UpdateSpriteIds() { }
}

public class tk2dSpriteAnimator : Behaviour
{
	public string lastPlayed;
	public void Play() => Play("default");
	public void Play(string clip) => lastPlayed = clip;
}
