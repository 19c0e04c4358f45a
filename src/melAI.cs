/*
 * Spins the object it is attached to around its z axis. Flags set in the Inspector choose the
 * direction, and speed is the seconds per turn. A spinning body is made kinematic so that physics
 * does not fight the rotation. Every instance writes the static instance in Start, so it ends up
 * holding whichever ran last.
 */
using UnityEngine;

public class melAI : MonoBehaviour {
	public bool free = true;
	public float speed = 1.2f;
	public bool Right;
	public bool Left;
	public string nam = "Itwe";
	public static melAI instance;
	// Use this for initialization
	void Start () {
		instance = this;
		if (Right || Left) {
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			if(Right){
				startRight();
			}
			if(Left){
				startLeft();
			}
		}
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void startLeft(){
			// iTween RotateBy takes full turns, so z = 1 is one counter-clockwise revolution every
			// speed seconds. Linear easing with a loop gives a steady, endless spin.
			iTween.RotateBy( gameObject, iTween.Hash("z", 1f, "time",speed, "easetype", "linear","looptype","loop") );
	}
	public void startRight(){
				iTween.RotateBy( gameObject, iTween.Hash("z", -1f, "time",speed, "easetype", "linear","looptype","loop") );
	}
	public void StopT(){
		// Stops every iTween running on this object, not just the spin.
		iTween.Stop (gameObject);
	}
}
