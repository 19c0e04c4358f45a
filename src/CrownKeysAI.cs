/*
 * Opens a map lock by spending keys or crowns saved in PlayerPrefs, then reveals the next group of
 * level buttons. On Start, CheckLocks compares NumLock with the saved LockNum and removes the lock
 * object if it is already open. openLock and openLockCrown subtract keyToUnlock, advance LockNum
 * and schedule openLevels and onAnimOpenLevels through Invoke. If the total is too small they show
 * the shortfall window instead. onAnimOpenLevels picks the l1..l2 button range and starts
 * loadParticle, which calls itself to reveal one button per step.
 */
using UnityEngine;
using DG.Tweening;
using tk2dRuntime;
using UnityEngine.UI; 

public class CrownKeysAI : MonoBehaviour {
	public  int keyToUnlock;//сколько нужно ключей для открытия 
	public int NumLock = 1;
	/// <summary>
	/// Chooses which total onOpenWin reports; only openLockCrown's shortfall branch sets it to
	/// false.
	/// </summary>
	private  bool KeyOrCrown = true;
		
	private  int l1;// начальный индекс открытия новых уровней 
	private  int l2;// последний индекс открытия новых уровней 
	/// <summary>
	/// Unused.
	/// </summary>
	private int s;// значение для определения на какой пещере стоит этот замок 
	// Use this for initialization
	void Start () {
		CheckLocks();
	}
		
	void openLock(){
		// A missing key reads as 0. With allKeys 5 and keyToUnlock 3, the unlock goes ahead and
		// leaves 2.
		int allKeys = PlayerPrefs.GetInt ("AllKeys");
		if(allKeys >=keyToUnlock){
			gameObject.GetComponent<Animation>().Play("Lock_Anim");
			PlayerPrefs.SetInt("AllKeys",allKeys-keyToUnlock);
			// LockNum counts opened locks; openLevels and onAnimOpenLevels read it after this
			// increment, e.g. 0 becomes 1.
			int LockNum = PlayerPrefs.GetInt("LockNum");
			PlayerPrefs.SetInt("LockNum",LockNum+1);
			PlayerPrefs.SetInt("Lock_"+(LockNum+1),1);
			PlayerPrefs.Save();
			// The 1.3s and 1.4s delays let the lock animation start before the levels appear.
			Invoke("openLevels",1.3f);
			Invoke("onAnimOpenLevels",1.4f);
			mapAI.instanse.onSetTextKeyCrown();
			Debug.Log("openLock");
		}else{
			gameObject.GetComponent<Animation>().Play("IdleZamok");
			Invoke("onOpenWin",0.7f);
		}
	}

	void openLevels(){
		// Uses the saved LockNum rather than NumLock, so it must run after the increment.
		GameObject curLock=GameObject.Find("Lock_"+PlayerPrefs.GetInt("LockNum"));
		curLock.transform.Find("Open").gameObject.SetActive(true);
	}
		

	void openLockCrown(){
		int allCrown = PlayerPrefs.GetInt ("AllCrown");
		if(allCrown >=keyToUnlock){
			gameObject.GetComponent<Animation>().Play("TestOpen");
			Debug.Log("openLockCrown");
			PlayerPrefs.SetInt("AllCrown",allCrown-keyToUnlock);
			int LockNum = PlayerPrefs.GetInt("LockNum");
			PlayerPrefs.SetInt("LockNum",LockNum+1);
			PlayerPrefs.Save();
			Invoke("openLevels",1.3f);
			Invoke("onAnimOpenLevels",1.4f);
			mapAI.instanse.onSetTextKeyCrown();
		}else{
			// Makes onOpenWin show the crown icon and the crown shortfall.
			KeyOrCrown = false;
			gameObject.GetComponent<Animation>().Play("IdleZamok");
			Invoke("onOpenWin",0.7f);
		}
	}
	void onAnimOpenLevels(){
		// Maps each LockNum to a button range, e.g. 2 gives buttons 13..17; any value outside 1..7
		// does nothing.
		switch(PlayerPrefs.GetInt("LockNum")){
		case 1:
			l1=8;
			l2=12;
			Invoke("loadParticle",0.2f);
			Debug.Log("onAnimOpenLevels");
			break;
		case 2:
			l1=13;
			l2=17;
			Invoke("loadParticle",0.2f);
			break;
		case 3:
			l1=18;
			l2=22;
			Invoke("loadParticle",0.2f);
			break;
		case 4:
			l1=23;
			l2=27;
			Invoke("loadParticle",0.2f);
			break;
		case 5:
			l1=28;
			l2=32;
			Invoke("loadParticle",0.2f);
			break;
		case 6:
			l1=33;
			l2=37;
			Invoke("loadParticle",0.2f);
			break;
		case 7:
			l1=38;
			l2=40;
			Invoke("loadParticle",0.2f);
			// Lock 7 calls setActiveLevel here because loadParticle skips its next-lock branch
			// when LockNum is 7.
			mapAI.instanse.setActiveLevel();
			break;
		}	
	}
		
	/// <summary>
	/// Each call with l1&lt;=l2 reveals btn{l1} and re-invokes itself after 0.15s. For 8..12 that
	/// is five reveals; the sixth call sees l1 == 13 and moves on to the next lock.
	/// </summary>
	void loadParticle(){
		int lockNum = PlayerPrefs.GetInt("LockNum");
		if(l1 <= l2){
			Debug.Log("loadParticle");
			GameObject openPurticle=(GameObject)Instantiate(Resources.Load("OpenPurticle"));
			GameObject btn=GameObject.Find("btn"+l1);
			btn.transform.Find("CloudAnim").gameObject.SetActive(false);
			btn.GetComponent<tk2dButton>().enabled = true;
			Vector3 pos = btn.gameObject.transform.position;
			// Places the particle 5.5 units above the button.
			pos.y +=5.5f;
			openPurticle.transform.position = pos;
			Debug.Log("l1 ="+l1);
			Invoke("loadParticle",0.15f);
		}
		if(l1 == l2+1 && lockNum != 7){
			GameObject openPurticle=(GameObject)Instantiate(Resources.Load("OpenPurticle"));
			GameObject nextLock =GameObject.Find("Lock_"+(lockNum+1));
			nextLock.transform.Find("CloudAnim").gameObject.SetActive(false);
			Debug.Log("l ="+lockNum);
			Vector3 pos = nextLock.gameObject.transform.position;
			openPurticle.transform.position = pos;	
			Debug.Log("ll =");
			// Destroy takes effect at frame end, so the rest of this call still runs.
			Destroy (this.gameObject);
			mapAI.instanse.setActiveLevel();
		}
		// For lock 7 the branch above is skipped, so the object is destroyed in the call that
		// reveals button 40.
		if(l1 == 40){
			Destroy (this.gameObject);
		}
		l1++;
	}
	void particleOnLock(int l){
		GameObject openPurticle=(GameObject)Instantiate(Resources.Load("OpenPurticle"));
		GameObject nextLock =GameObject.Find("Lock_"+(l+1));
		nextLock.transform.Find("CloudAnim").gameObject.SetActive(false);
		Debug.Log("l ="+l);
		Vector3 pos = nextLock.gameObject.transform.position;
		openPurticle.transform.position = pos;	
	}
		
	/// <summary>
	/// Only reached when the total is below keyToUnlock, so the shown number is positive: need 5,
	/// have 2, shows 3.
	/// </summary>
	void onOpenWin(){
		GameObject center = GameObject.Find("Center");
		center.transform.Find("window").gameObject.SetActive(true);
		GameObject up = GameObject.Find("UpRight");
		up.transform.Find("Btn_Restore").gameObject.SetActive(true);
		AdsAI.instanse.onCanVideo();
		
		if (KeyOrCrown) {
			int AllKey =PlayerPrefs.GetInt("AllKeys");
			mapAI.instanse.Txt_Need_Key.text=(keyToUnlock-AllKey)+"";	
			mapAI.instanse.Txt_Need_Key.Commit();		
		}else {
			GameObject up1 = GameObject.Find("UP");
			up1.transform.Find("KEY").gameObject.SetActive(false);
			up1.transform.Find("KORONA").gameObject.SetActive(true);
			int AllCrown =PlayerPrefs.GetInt("AllCrown");
			mapAI.instanse.Txt_Need_Key.text=(keyToUnlock-AllCrown)+"";	
			mapAI.instanse.Txt_Need_Key.Commit();	
		}
		
	}
	/// <summary>
	/// On load, locks already opened show as open and are destroyed. Once LockNum reaches 7, every
	/// lock is shown open.
	/// </summary>
	void CheckLocks(){
		int lockNum = PlayerPrefs.GetInt("LockNum");
		
		if (lockNum >= 7) {
			
			GameObject curLock=GameObject.Find("Lock_"+NumLock);
			curLock.transform.Find("Open").gameObject.SetActive(true);
			curLock.transform.Find("CloudAnim").gameObject.SetActive(false);
			Destroy (this.gameObject);
		}else if(NumLock<=lockNum){
			GameObject curLock=GameObject.Find("Lock_"+NumLock);
			curLock.transform.Find("Open").gameObject.SetActive(true);
			
			// Clears clouds from lock 2 up to the next unopened lock, lockNum+1.
			for(int i=2;i<=lockNum+1;i++){
				GameObject nextLock =GameObject.Find("Lock_"+i);
				nextLock.transform.Find("CloudAnim").gameObject.SetActive(false);
			}
			
			Destroy (this.gameObject);
		}
	}
	

	// Update is called once per frame
	void Update () {
	
	}
}
