/*
 * Persistent single-instance music player. gameStart plays the start clip, then bridge and full
 * alternate, each scheduled by Invoke after the length of the clip before, while
 * playBackgroundMusic stays true. boost fades the volume down by 0.05 every 0.025 s, and boostStop
 * raises it by 0.1 per step up to maxVol.
 */
using UnityEngine;

public class SoundManagerMusicScript : MonoBehaviour {
	
	public bool playBackgroundMusic;
	
	public AudioClip start ;
	public AudioClip bridge ;
	public AudioClip full ;
	
	public float maxVol;
	
	
     private static SoundManagerMusicScript instance = null;
     public static SoundManagerMusicScript Instance 
	 {
         get 
		 	{ return instance; }
     }

	
	void Start () {
		
		// The first instance to run Start is kept; later copies destroy their GameObject.
		if(instance != null && instance != this) 
        {
            Destroy(this.gameObject);
            return;
        } 
        else 
        {
            instance = this;
        }
 
        DontDestroyOnLoad(this.gameObject);
        
		if (PlayerPrefs.HasKey("music_volume")) {
			audio.volume = PlayerPrefs.GetFloat("music_volume");
			// maxVol is replaced only when a saved volume exists.
			maxVol = audio.volume;
		}
		else {
			PlayerPrefs.SetFloat("music_volume", audio.volume);
		}
		
		
	}
	

	
	public void gameStart(){
		playBackgroundMusic = true ;
		// Clearing the pending chain keeps a restart from running two clip loops at once.
		CancelInvoke("playBridge");
		CancelInvoke("playFinal");
		audio.PlayOneShot(start);
		Invoke("playBridge",start.length);
	}

	void playBridge () {
		if (playBackgroundMusic){
			audio.PlayOneShot(bridge);
			Invoke("playFinal",bridge.length);
		}
	}
	
	void playFinal () {
		if (playBackgroundMusic){
			audio.PlayOneShot(full);
			Invoke("playBridge",full.length);
		}
	}
	
	
	public void stop(){
		playBackgroundMusic = false ;
		audio.Stop();
	}
	
	
	
	public void boost () {
		Invoke("turnDown", 0.025f);
	}
	public void boostStop () {
	  CancelInvoke("turnDown");
	  Invoke("turnUp", 0.025f);
	}
	
	
	void turnDown () {
		// From volume 1, fading to 0 takes 20 steps, about 0.5 s.
		audio.volume -= 0.05f;
		if (audio.volume > 0) {
			Invoke("turnDown", 0.025f);
		}
	}
	
	void turnUp () {
		audio.volume += 0.1f;
		if (audio.volume < maxVol) {
		  	Invoke("turnUp", 0.025f);
		}
		else if (audio.volume > maxVol) {
			audio.volume = maxVol;
		}
		
	}
}
