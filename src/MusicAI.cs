/*
 * Plays one-shot sound effects through the AudioSource on the same object, one public method per
 * clip. Two of the methods add a choice: one picks between two clips at random, and the other
 * picks a key sound from a counter saved in PlayerPrefs, so that count survives scene loads.
 */
using UnityEngine;

public class MusicAI : MonoBehaviour {
	public AudioClip complete,bomb,fail,jevel,good,Cust1,Cust2,Key_1,Key_2,Key_3,Dragon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void onPlayBomb(){
		this.GetComponent<AudioSource> ().PlayOneShot (bomb);
	}
	public void onPlayComplete(){
		this.GetComponent<AudioSource> ().PlayOneShot (complete);
	}
	public void onPlayJevel(){
		this.GetComponent<AudioSource> ().PlayOneShot (jevel);
	}
	public void onPlayCust(){
		// Random.Range with ints excludes the upper bound, so r is 1 or 2 and each clip has an
		// even chance.
		int r = Random.Range (1,3);
		Debug.Log ("R = "+r);
		if(r==1){
			this.GetComponent<AudioSource>().PlayOneShot ( Cust1);
		}else{
			this.GetComponent<AudioSource>().PlayOneShot ( Cust2);
		}
	}
	public void onPlayFail(){
		this.GetComponent<AudioSource> ().PlayOneShot (fail);
	}
	public void onPlayGood(){
		this.GetComponent<AudioSource> ().PlayOneShot (good);
	}
	public void onPlayDragon(){
		this.GetComponent<AudioSource> ().PlayOneShot (Dragon);
	}
	public void onPlayKey(){
		// A missing "SKeys" reads as 0, so successive calls play Key_1, Key_2, Key_3. After the
		// third, the counter is reset to 0, and a fourth call starts again at Key_1.
		int s = PlayerPrefs.GetInt ("SKeys")+1;
		PlayerPrefs.SetInt ("SKeys", s);
		PlayerPrefs.Save ();

		if(s==1){
		this.GetComponent<AudioSource>().PlayOneShot ( Key_1);
		}
		if(s==2){
			this.GetComponent<AudioSource>().PlayOneShot (Key_2);
		}
		if(s==3){
			this.GetComponent<AudioSource>().PlayOneShot (Key_3);
			PlayerPrefs.SetInt ("SKeys", 0);
			PlayerPrefs.Save ();
		}
	}
}
