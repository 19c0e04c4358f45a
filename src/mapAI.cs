/*
 * Drives the level map scene. Start seeds the saved progress, turns the map page to the reached
 * level and marks either that level button or the next lock gate with a pulsing marker. Progress
 * lives in PlayerPrefs ("aveLevel", "LockNum", "AllKeys", "AllCrown"), and each method rereads
 * those keys instead of caching them. Reward and purchase flows grant keys and crowns, then run
 * chains of tweens timed with Invoke, and each step schedules the next. The static instanse lets
 * other scripts reach the map, for example to refresh the key and crown counters.
 */
using UnityEngine;

public class mapAI : MonoBehaviour {

	public static mapAI instanse;
	int aveLevel;
	public GameObject CurAnim;
	public tk2dTextMesh TextKey,TextCrown;
	public tk2dSprite BTN_Free,Txt_Free;
	public tk2dTextMesh Txt_Need_Key;
	bool ScaleLock=true;
	// Use this for initialization
	void Start () {
		instanse = this;
		// The intro prefab is instantiated only once per install; the saved "Intro" flag blocks it
		// on later visits.
		if(!PlayerPrefs.HasKey("Intro")){
			Instantiate(Resources.Load("Intro"));
			PlayerPrefs.SetInt("Intro", 1);
			PlayerPrefs.Save ();
		}
		onSetTextKeyCrown ();
		
		if(PlayerPrefs.HasKey("aveLevel")){
			
		}else{
			PlayerPrefs.SetInt("aveLevel", 1);
			PlayerPrefs.Save ();
		}
		setMapToActiveLevel ();
		// Resets timeScale to 1 in case the scene was entered with time paused, because the
		// Invoke-based animations below depend on it.
		Time.timeScale = 1;
		setActiveLevel ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void onTestAdmob(){
		AdsAI.instanse.onTestVideo();
	}
	/// <summary>
	/// Maps the reached level to one of six pages. For example, aveLevel 20 satisfies 15 &lt; 20
	/// &lt; 24, so page 3 is chosen. Values below 9, including 0, give page 1, and anything above
	/// 38 gives page 6.
	/// </summary>
	void setMapToActiveLevel(){
		aveLevel = PlayerPrefs.GetInt ("aveLevel");
		if(aveLevel<9 ){ 
			simpleButton.page =1;
			UpdPage(1);
		}
		if(aveLevel>8 && aveLevel<16){ 
			simpleButton.page =2;
			UpdPage(2);
		}
		if(aveLevel>15 && aveLevel<24){ 
			simpleButton.page =3;
			UpdPage(3);
		}
		if(aveLevel>23 && aveLevel<31){ 
			simpleButton.page =4;
			UpdPage(4);
		}
		if(aveLevel>30 && aveLevel<39){ 
			simpleButton.page =5;
			UpdPage(5);
		}
		if(aveLevel>38){ 
			simpleButton.page =6;
			UpdPage(6);
		}

		
	}
	void UpdPage(float p){
	}
	int num;
	/// <summary>
	/// Lock gates sit at levels 8, 13, 18, 23, 28, 33 and 38. A gate applies only when "LockNum"
	/// equals how many gates are already open. For example, aveLevel 13 with LockNum 1 targets
	/// Lock_2. With LockNum 2, no gate matches, so the final branch marks btn13 instead.
	/// </summary>
	public void setActiveLevel(){
		aveLevel = PlayerPrefs.GetInt ("aveLevel");
		int numLoc = PlayerPrefs.GetInt ("LockNum");
		if(aveLevel==8 &&numLoc==0  ){
			GameObject go = GameObject.Find("Lock_1");
			Vector3 v = go.transform.position;
				// Only the first gate puts the marker 2 units below its lock; every other case
				// puts it 4 units above.
				v.y -= 2;
			CurAnim.transform.position = v;
			// num selects which Lock_ object the pulse methods look up by name, so it must be set
			// before onScaleUpLock runs.
			num = 1;
			onScaleUpLock();
			}else if(aveLevel==13 && numLoc==1){
				GameObject go = GameObject.Find("Lock_2");
				Vector3 v = go.transform.position;
					v.y += 4;
				CurAnim.transform.position = v;
				num = 2;
				onScaleUpLock();
			}else if(aveLevel==18 && numLoc==2 ){
			Debug.Log("aveLevel ="+aveLevel);
				GameObject go = GameObject.Find("Lock_3");
				Vector3 v = go.transform.position;
					v.y += 4;
				CurAnim.transform.position = v;
				num = 3;
				onScaleUpLock();
			}else if(aveLevel==23 && numLoc ==3){
			Debug.Log("aveLevel ="+aveLevel);
				GameObject go = GameObject.Find("Lock_4");
				Vector3 v = go.transform.position;
					v.y += 4;
				CurAnim.transform.position = v;
				num = 4;
				onScaleUpLock();
			}else if(aveLevel==28 && numLoc == 4){
			Debug.Log("aveLevel ="+aveLevel);
				GameObject go = GameObject.Find("Lock_5");
				Vector3 v = go.transform.position;
					v.y += 4;
				CurAnim.transform.position = v;
				num = 5;
				onScaleUpLock();
			}else if(aveLevel==33 && numLoc == 5){
			Debug.Log("aveLevel ="+aveLevel);
				GameObject go = GameObject.Find("Lock_6");
				Vector3 v = go.transform.position;
					v.y += 4;
				CurAnim.transform.position = v;
				num = 6;
				onScaleUpLock();
			}else if(aveLevel==38 && numLoc == 6	){
			Debug.Log("aveLevel ="+aveLevel);
				GameObject go = GameObject.Find("Lock_7");
				Vector3 v = go.transform.position;
					v.y += 4;
				CurAnim.transform.position = v;
				num = 7;
				onScaleUpLock();
			}
			else if(aveLevel>=40){
				CurAnim.SetActive(false);
			}else{
			Debug.Log("aveLevel ="+aveLevel);
				// Needs a scene object named "btn" plus the level number; a missing button makes
				// go null and the next line throws.
				GameObject go = GameObject.Find("btn"+aveLevel);
				Vector3 v = go.transform.position;
				v.y += 4;
				CurAnim.transform.position = v;
				onScaleUpActiveLevel();
				loadLevel();
				// Clearing ScaleLock makes any later onScaleUpLock call return at once, which ends
				// a lock pulse still bouncing between the two methods.
				ScaleLock = false;
		}
	}
	/// <summary>
	/// onScaleUpLock and onScaleDownLock call each other through Invoke after each 1-second tween,
	/// so the lock grows and shrinks by 0.1 forever. The loop is gated only on the upward half by
	/// ScaleLock.
	/// </summary>
	void onScaleUpLock(){
		if(ScaleLock){
		aveLevel = PlayerPrefs.GetInt ("aveLevel");
		GameObject go = GameObject.Find("Lock_"+num);
		Vector3 v = go.transform.localScale;
		v.x += 0.1f;
		v.y += 0.1f;
		TweenScale.Begin(go.gameObject,1.0f,v);
		Invoke("onScaleDownLock",1.0f);
		}
	}
	void onScaleDownLock(){
		aveLevel = PlayerPrefs.GetInt ("aveLevel");
		GameObject go = GameObject.Find("Lock_"+num);
		Vector3 v = go.transform.localScale;
		v.x -= 0.1f;
		v.y -= 0.1f;
		TweenScale.Begin(go.gameObject,1.0f,v);
		Invoke("onScaleUpLock",1.0f);
	}
	/// <summary>
	/// Same ping-pong as the lock pulse but faster, 0.4 seconds each way, and with no gate, so the
	/// reached level button keeps pulsing while the scene lives.
	/// </summary>
	void onScaleUpActiveLevel(){
		aveLevel = PlayerPrefs.GetInt ("aveLevel");
		GameObject go = GameObject.Find("btn"+aveLevel);
		Vector3 v = go.transform.localScale;
		v.x += 0.1f;
		v.y += 0.1f;
		TweenScale.Begin(go.gameObject,0.4f,v);
		Invoke("onScaleDownActiveLevel",0.4f);
	}
	void onScaleDownActiveLevel(){
		aveLevel = PlayerPrefs.GetInt ("aveLevel");
		GameObject go = GameObject.Find("btn"+aveLevel);
		Vector3 v = go.transform.localScale;
		v.x -= 0.1f;
		v.y -= 0.1f;
		TweenScale.Begin(go.gameObject,0.4f,v);
		Invoke("onScaleUpActiveLevel",0.4f);
	}
	/// <summary>
	/// Shows the reward panel and stages the free key at the centre, doubled in size, ready for
	/// onStartTween to fly it to the counter.
	/// </summary>
	public void onScaleKeyFree(){
		GameObject go = GameObject.Find("Center").transform.Find("ForReward").gameObject;
		go.SetActive(true);
		GameObject go1 = GameObject.Find("KEY_free_v");
		go1.transform.position = new Vector3 (0,0,8.4f);
		go1.transform.localScale =new Vector3 (2,2,2);
	}
	public void onStartTween(){
		GameObject go = GameObject.Find("KEY_free_v");
		GameObject got = GameObject.Find("CC").transform.Find("Key").gameObject;
		Vector3 v = got.transform.position;
		// The key flies to the HUD key icon's world position while shrinking back to scale 1, both
		// over 0.5 seconds.
		TweenPosition.Begin(go.gameObject,0.5f,v);
		TweenScale.Begin(go.gameObject,0.5f,new Vector3(1,1,1));
		// The 0.6-second delay lets the 0.5-second tweens finish before the flash appears.
		Invoke("onAnimKeyFree",0.6f);
	}
	int numRot;
	/// <summary>
	/// numRot is only ever incremented, so this self-rescheduling step runs at most three times
	/// over the life of this component.
	/// </summary>
	void onRotFreeKey(){
		if(numRot<3){
			GameObject go = GameObject.Find("KEY_free_v");
			Quaternion v = go.transform.localRotation;
			v.z += 180;
			TweenRotation.Begin(go.gameObject,0.25f,v);
			numRot+=1;
			Invoke("onRotFreeKey",0.25f);
		}
	}
	/// <summary>
	/// Marks the free key's arrival: a flash at the HUD key icon, the reward panel hidden, and the
	/// key count popped to 1.5 scale. onScDowTXT then writes the new count and shrinks it back.
	/// </summary>
	void onAnimKeyFree(){

		GameObject anim = (GameObject)Instantiate (Resources.Load ("Flash"));
		GameObject go = GameObject.Find("Center").transform.Find("ForReward").gameObject;
		go.SetActive(false);
		GameObject got = GameObject.Find("CC").transform.Find("Key").gameObject;
		Vector3 v = got.transform.position;
		anim.transform.position = v;
		anim.transform.localScale =new Vector3 (1.5f,1.5f,1);
		TweenScale.Begin(TextKey.gameObject,0.2f,new Vector3(1.5f,1.5f,1));
		Invoke("onScDowTXT",0.2f);
	}
	void onBuy(){
		InApp.instance.onBuy1 ();
	}
	void onRestore(){
		InApp.instance.RestorePurchases ();
	}
	void onBuyFree(){
		AdsAI.instanse.onShowVideoRewarded();
	}
	/// <summary>
	/// Purchase-complete callback. It adds 90 keys and 36 crowns to the saved totals and saves,
	/// then plays the fly-in animation. The window lookup uses GameObject.Find, so the "window"
	/// object must be active at that moment.
	/// </summary>
	public void onBuyed(){
		GameObject windows = GameObject.Find("window").gameObject;
		windows.SetActive(false);
		GameObject go = GameObject.Find("UpRight").transform.Find("Btn_Restore").gameObject;
		go.SetActive(false);
		int allKey = PlayerPrefs.GetInt("AllKeys");
		int allCrown = PlayerPrefs.GetInt("AllCrown");
		PlayerPrefs.SetInt("AllKeys",allKey+90);
		PlayerPrefs.SetInt("AllCrown",allCrown+36);
		PlayerPrefs.Save ();
		Debug.Log ("onBuyed");
		onAnimF ();
	}
	/// <summary>
	/// Purchase animation, step 1 of 3: the key and crown icons fly to their HUD counters over 0.8
	/// seconds, and onAnimF1 is timed to follow.
	/// </summary>
	void onAnimF(){
		GameObject goK = GameObject.Find("Center").transform.Find("Key_F").gameObject;
		GameObject goC = GameObject.Find("Center").transform.Find("Korona_F").gameObject;
		goK.SetActive(true);
		goC.SetActive(true);
		Vector3 cv = GameObject.Find("CC").transform.Find("Korona").gameObject.transform.position;
		Vector3 kv = GameObject.Find("CC").transform.Find("Key").gameObject.transform.position;
		TweenPosition.Begin(goK.gameObject,0.8f,kv);
		TweenPosition.Begin(goC.gameObject,0.8f,cv);
		Invoke("onAnimF1",0.8f);
	}
	/// <summary>
	/// Step 2: hides the flown icons, flashes at both counters and pops both texts to 1.5 scale for
	/// 0.2 seconds.
	/// </summary>
	void onAnimF1(){
		GameObject goK = GameObject.Find("Key_F").gameObject;
		goK.SetActive(false);
		GameObject goC = GameObject.Find("Korona_F").gameObject;
		goC.SetActive(false);
		Vector3 cv = GameObject.Find("CC").transform.Find("Korona").gameObject.transform.position;
		Vector3 kv = GameObject.Find("CC").transform.Find("Key").gameObject.transform.position;
		
		GameObject a = (GameObject)Instantiate (Resources.Load ("Flash"));
		GameObject b = (GameObject)Instantiate (Resources.Load ("Flash"));
		a.transform.position = cv;
		b.transform.position = kv;
		TweenScale.Begin(TextKey.gameObject,0.2f,new Vector3(1.5f,1.5f,1));
		TweenScale.Begin(TextCrown.gameObject,0.2f,new Vector3(1.5f,1.5f,1));
		Invoke("onAnimF2",0.2f);
	}
	/// <summary>
	/// Step 3: the new totals are written only now, while the texts are enlarged, and then scaled
	/// back to 1.
	/// </summary>
	void onAnimF2(){
		onSetTextKeyCrown ();
		TweenScale.Begin(TextKey.gameObject,0.2f,new Vector3(1f,1f,1));
		TweenScale.Begin(TextCrown.gameObject,0.2f,new Vector3(1f,1f,1));
	}
	void onScDowTXT(){
		onSetTextKeyCrown ();
		TweenScale.Begin(TextKey.gameObject,0.2f,new Vector3(1f,1f,1));
	}
	/// <summary>
	/// Unset keys read as 0, so a fresh install shows "0" for both counters. Commit rebuilds the
	/// tk2d text meshes so the new strings appear.
	/// </summary>
	public void onSetTextKeyCrown(){
		int allKey = PlayerPrefs.GetInt("AllKeys");
		int allCrown = PlayerPrefs.GetInt("AllCrown");
		TextKey.text = ""+ allKey;
		TextCrown.text = ""+ allCrown;
		TextKey.Commit();
		TextCrown.Commit();
	}
	void onHideLoading(){
		GameObject go2 = GameObject.Find ("Center").transform.Find ("LOADING").gameObject;
		go2.SetActive (false);
	}
	public void setKeyNeeded (int k) {
	}
	void setLevelLock(){
			// l is fixed at 1, so the switch always takes case 1.
			int l = 1;
		Debug.Log("l ="+l);
		switch (l) {
				case 0:
						for (int i=8; i>=40; i++) {
					
								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
							Debug.Log("l = 00");
						}
						break;
				case 1:
						for (int i=13; i>=40; i++) {

								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
							Debug.Log("l = 11");
						}
						break;
				case 2:
						for (int i=18; i>=40; i++) {
					
								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
						}
						break;
				case 3:
						for (int i=23; i>=40; i++) {
					
								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
						}
						break;
				case 4:
						for (int i=28; i>=40; i++) {
					
								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
						}
						break;
				case 5:
						for (int i=33; i>=40; i++) {
					
								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
						}
						break;
				case 6:
						for (int i=38; i>=40; i++) {
					
								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
						}
						break;
				}
				
				if (PlayerPrefs.HasKey ("LockNum")) {
			
				} else {
						
						for (int i=8; i>=12; i++) {
					
								GameObject go = GameObject.Find ("btn" + i);
								GameObject go1 = (GameObject)Instantiate (Resources.Load ("LockAnimLevel"));
								Vector3 v = go.transform.position;
								v.y = v.y + 5.5f;
								go1.transform.position = v;	
						}
				}
	}
	void offComSoonWin(){
		GameObject go = GameObject.Find ("Center").transform.Find ("ComSoonWin").gameObject; 
		go.SetActive (false);
	}
	/// <summary>
	/// Walks btn1 to btn40 and reads each button's first child text mesh and its tk2d components.
	/// Every button must exist and have at least one child, because those lookups sit outside the
	/// try.
	/// </summary>
	void loadLevel(){		
		
		for (int i = 1; i <41; i++) {
			GameObject go = GameObject.Find("btn"+i);
			
			Transform childTransform = go.transform.GetChild(0);
			GameObject goTXT = childTransform.gameObject;
			tk2dTextMesh tk2dtxt = (tk2dTextMesh)goTXT.GetComponent ("tk2dTextMesh");
			tk2dSprite sp = (tk2dSprite)go.GetComponent("tk2dSprite");
			mapBtnAI mai = (mapBtnAI)go.GetComponent("mapBtnAI");
			tk2dButton btn = (tk2dButton)go.GetComponent("tk2dButton");			
			if(i<=aveLevel){
				int s = PlayerPrefs.GetInt("j"+i);
				if(s==1){
				}
			}
			
			// A button without a tk2dButton leaves btn null. The resulting exception is swallowed,
			// so the loop still reaches the remaining buttons.
			try {
				btn.UpdateSpriteIds();
			} catch (System.Exception) {
			}

		}
	}
}
