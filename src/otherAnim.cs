using UnityEngine;

/// <summary>
/// Spins a crown's shine about z without end; the shine with bFirst set turns the other way.
/// </summary>
public class otherAnim : MonoBehaviour {
	public bool bFirst;
	void Start () {
		iTween.RotateBy( gameObject, iTween.Hash("z", bFirst ? 1f : -1f, "time", 4f, "easetype", "linear","looptype","loop") );
	}
}
