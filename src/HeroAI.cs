/*
 * Plays the hero's win or lose clip on its tk2dSpriteAnimator. On a win it also attaches a
 * castle_flame prefab as a child at a fixed local offset.
 */
using UnityEngine;
using tk2dRuntime;
public class HeroAI : MonoBehaviour {
	GameObject castle ;
	tk2dSpriteAnimator anim;
    // Use this for initialization
    void Start() {
		anim = (tk2dSpriteAnimator)gameObject.GetComponent("tk2dSpriteAnimator");
    }
	void onHappy(){
		anim.Play("win");
		GameObject castle = (GameObject)Instantiate(Resources.Load("castle_flame"));
		castle.transform.parent = gameObject.transform;
		castle.transform.localPosition = new Vector3(-0.1999998f,5.26f,-1.810916f);
	}
	void onUnHappy(){
		anim.Play("lost");
	}
	// Update is called once per frame
	void Update() {
	}
}
