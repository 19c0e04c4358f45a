/*
 * Breaks a clicked box unless the game is paused. It removes the BoxCollider so the box ignores
 * further clicks, then plays the crash animation and a sound through MusicAI.
 */
using UnityEngine;

public class destroyAI : MonoBehaviour {
    void Start() {
    }

    void Update() {
    }
    void onClickBox()
        {
        if (!simpleButton.bPause)
        {
            Destroy(gameObject.GetComponent<BoxCollider>());

            gameObject.GetComponent<Animation>().Play("Cyst_crash");

            GameObject music = GameObject.Find("music");
            MusicAI mus = (MusicAI)music.GetComponent("MusicAI");
            mus.onPlayCust();


        }
    }

       
    public void onDestroyObj()
    {
        Destroy(this.gameObject);

    }
}
