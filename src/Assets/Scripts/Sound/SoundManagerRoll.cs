/*
 * Persistent single-instance player for a looping wall-roll sound. startOnwall starts the loop if
 * it is idle; stopOnwall clears looping and stops playback 0.075 s later.
 */
using UnityEngine;

public class SoundManagerRoll : MonoBehaviour {
	
	public static SoundManagerRoll Instance;
	
     private static SoundManagerRoll instance = null;
 	

	
    void Start () {
		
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
        
		// Only the saved sfx volume is applied; with none saved, the AudioSource keeps its own
		// volume.
		if (PlayerPrefs.HasKey("sfx_volume")) {
			audio.volume = PlayerPrefs.GetFloat("sfx_volume");
		}
	
	

	}
	
	public void startOnwall () {
		
		if (!audio.isPlaying) {
			audio.loop = true;
			audio.Play();
		}
	}
	
	public void stopOnwall () {
		if (audio.isPlaying) {
			audio.loop = false;
			Invoke("timedStop", 0.075f);
		}
	}
	
	void timedStop () {
		audio.Stop();
	}
	
}
