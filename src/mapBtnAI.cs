/*
 * Controls one level button on the map. Start decorates buttons 1 to 40 with the saved keys and
 * crown, covers buttons past the next unopened gate with a cloud and disables their click, unlocks
 * buttons up to the reached level and writes the level number. Button 41 is a "coming soon" entry.
 * Each button also bobs up and down forever, with a random start delay and random timing.
 */
using UnityEngine;

public class mapBtnAI : MonoBehaviour {
	public int level = 1;
	public bool islock;
	public GameObject CloudAnim;
	float s,sp;
	// Use this for initialization
	void Start () {
		onRandom ();
		if(level<=40){
			setKeyCrown();
			setAnimLockLevel();
			int alev = PlayerPrefs.GetInt ("aveLevel");
			
			// islock is only ever cleared here, so a button beyond the reached level keeps
			// whatever value the Inspector gave it.
			if(alev>=level){islock = false;}
			GameObject go = GameObject.Find("btn"+level).transform.Find("Number").gameObject; 
			tk2dTextMesh number = go.GetComponent<tk2dTextMesh>();
			number.text = level+"";
			number.Commit();
		}
		// The extra button 41 gets its click enabled only once all 40 levels are counted as
		// complete.
		if (level == 41 && PlayerPrefs.GetInt ("CountLevels") == 40) {
			gameObject.GetComponent<tk2dButton> ().enabled = true;
		}
	}
	void onStartGame(){
		if(level==41){
			GameObject go = GameObject.Find("Center").transform.Find("ComSoonWin").gameObject;
			go.SetActive(true);
		}else if(!islock){
		GameObject go = GameObject.Find("Center").transform.Find("LOADING").gameObject;
		go.SetActive(true);
		// The chosen level goes through the static levelAI.currentLevel before scene index 2
		// loads, because this object does not survive the load.
		levelAI.currentLevel = level;
		Application.LoadLevel (2);
		}
	}
	void onRandom(){
		// The int Random.Range excludes 9, so r is 1 to 8. Each value starts the bob after a
		// different delay, from 0.1 to 2.1 seconds, which keeps the buttons out of phase.
		int r = Random.Range (1, 9);
		if(r==1){
			Invoke("onFly_1",0.1f);
			s=0.1f;
		}else if(r==2){
			Invoke("onFly_2",0.4f);
			s=0.2f;
		}else if(r==3){
			Invoke("onFly_1",0.7f);
			s=0.3f;
		}else if(r==4){
			Invoke("onFly_2",1.0f);
			s=0.4f;
		}else if(r==5){
			Invoke("onFly_1",1.3f);
			s=0.1f;
		}else if(r==6){
			Invoke("onFly_1",1.6f);
			s=0.2f;
		}else if(r==7){
			Invoke("onFly_1",1.9f);
			s=0.3f;
		}else if(r==8){
			Invoke("onFly_1",2.1f);
			s=0.4f;
		}
	}
	/// <summary>
	/// onFly_1 moves up one unit and onFly_2 moves down one unit, each over 5 seconds plus sp, and
	/// each schedules the other, so the bob never stops. sp is 0.1 to 0.4 because Random.Range(1,
	/// 5) yields 1 to 4.
	/// </summary>
	void onFly_1(){
		int r = Random.Range (1, 5);
		if(r==1){
			sp = 0.1f;
		}else if(r==2){
			sp = 0.2f;
		}else if(r==3){
			sp = 0.3f;
		}else if(r==4){
			sp = 0.4f;
		}
		Vector3 v = this.gameObject.transform.localPosition;
		float y = v.y;
		float x = v.x;
		float z = v.z;
		TweenPosition.Begin(gameObject,5.0f+sp,new Vector3(x,y+1,z));
		Invoke("onFly_2",5.0f+sp);
	}
	void onFly_2(){
		int r = Random.Range (1, 5);
		if(r==1){
			sp = 0.1f;
		}else if(r==2){
			sp = 0.2f;
		}else if(r==3){
			sp = 0.3f;
		}else if(r==4){
			sp = 0.4f;
		}
		Vector3 v = this.gameObject.transform.localPosition;
		float y = v.y;
		float x = v.x;
		float z = v.z;
		TweenPosition.Begin(gameObject,5.0f+sp,new Vector3(x,y-1,z));
		Invoke("onFly_1",5.0f+sp);
	}
	/// <summary>
	/// Gate thresholds follow LockNum: 0 clouds levels above 7, 1 above 12, and so on up to 6 above
	/// 37. For example, LockNum 2 clouds level 18 but not 17. LockNum 7 or more matches no branch,
	/// so no clouds appear.
	/// </summary>
	void setAnimLockLevel(){
		if (level > 7) {
			int l = PlayerPrefs.GetInt ("LockNum");
			Debug.Log ("LockNum =" + l);
			if (l == 0 && level>7) {
				startAnimCloud ();
			} else if (l == 1 && level>12) {
			
				startAnimCloud ();
			} else if (l == 2 && level>17) {
			
				startAnimCloud ();
			} else if (l == 3 && level>22) {
			
				startAnimCloud ();
			} else if (l == 4 && level>27) {
			
				startAnimCloud ();
			} else if (l == 5 && level>32) {
			
				startAnimCloud ();
			} else if (l == 6 && level>37) {
			
				startAnimCloud ();
			} else {
			
			}
				
		}
	}
	void startAnimCloud(){
		CloudAnim.SetActive (true);
		// Disabling the tk2dButton stops clicks, so a clouded level cannot call onStartGame.
		gameObject.GetComponent<tk2dButton> ().enabled = false;
	}
	void setKeyCrown(){
		// "LevelKey_" plus the level holds the number of keys earned, 1 to 3. 0 or a missing key
		// shows none.
		int k = PlayerPrefs.GetInt ("LevelKey_" + level);
		if (k != 0) {
						onShowKeys (k);		
				}
		Debug.Log ("k =" + k);
		// Only the key's presence is tested, so the crown appears whatever value was saved.
		if (PlayerPrefs.HasKey(level+"_crown_1")) {
			GameObject go = GameObject.Find ("btn" + level).transform.Find ("Korona_1").gameObject;
			go.SetActive (true);
		}
	}
	void onShowKeys(int k){
		if(level!=1 || level!=2){
		// Keys are turned on cumulatively: k = 2 shows key_1 and key_2, and values outside 1 to 3
		// show nothing.
		switch (k) {
				case 1:
						GameObject go1 = GameObject.Find ("btn" + level).transform.Find ("key_1").gameObject;
						go1.SetActive (true);
						Debug.Log ("case 1:");
						break;
				case 2:
						GameObject go2 = GameObject.Find ("btn" + level).transform.Find ("key_1").gameObject;
						GameObject go22 = GameObject.Find ("btn" + level).transform.Find ("key_2").gameObject;
						go2.SetActive (true);
						go22.SetActive (true);
						Debug.Log ("case 2:");
						break;
				case 3:
						GameObject go3 = GameObject.Find ("btn" + level).transform.Find ("key_1").gameObject;
						GameObject go23 = GameObject.Find ("btn" + level).transform.Find ("key_2").gameObject;
						GameObject go33 = GameObject.Find ("btn" + level).transform.Find ("key_3").gameObject;
						go3.SetActive (true);
						go23.SetActive (true);
						go33.SetActive (true);
						Debug.Log ("case 3:");
						break;
				}			
		}
	}
}
