/*
 * Plays every game sound effect through one AudioSource on an object kept alive across scene
 * loads, and other scripts reach it through Instance or by name. Each play method uses
 * PlayOneShot, so clips overlap instead of cutting each other off. Pickup sounds are panned by the
 * pickup's x position and limited to one per interval. Every other sound first sets pan back to
 * centre, because pan stays set on the shared source. The source volume is saved in PlayerPrefs
 * under "sfx_volume".
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour {
	public AudioClip startingSequence;
	public AudioClip collect_1, collect_2, collect_3, collect_4, collect_5;
	public AudioClip TouchFeedback;
	public AudioClip electricObstacle;
	public AudioClip menuChoice;
	public AudioClip menuBack;
	public AudioClip toWall;
	public AudioClip fromWall;
	public AudioClip onWall;
	public AudioClip dieSound;
	public AudioClip scoreboard;
	public AudioClip dieAndScoreboard;
	public AudioClip scoreboardRetry;
	public AudioClip boost;

	public int max_pickup_sounds = 5;
	public float pickup_interval = 0.1f;
	public float pickup_vol =1f;
	public bool pickup_random; 

	public float touchFeedbackVolume;

	/// <summary>
	/// Time since level load after which the next pickup sound may play.
	/// </summary>
	private float newtime;
	/// <summary>
	/// Index of the last pickup clip played. In sequential mode it is advanced before use, so
	/// starting from 0 the first pickup plays collect_2.
	/// </summary>
	private int x;

	private static SoundManagerScript instance=null;

	public static SoundManagerScript Instance{
		get{return instance;}
	}

	void Awake(){
		// A second copy, for example from reloading the scene that holds it, destroys its own
		// object so the first one stays the single Instance.
		if(instance!=null && instance!=this){
			Destroy(this.gameObject);
		}else{
			instance = this;
			DontDestroyOnLoad(this.gameObject);

			// On the first run the editor volume is saved, and on later runs the saved volume is
			// restored.
			if (PlayerPrefs.HasKey("sfx_volume") == false) {
				//Do Nothing : Value already set in editor
				PlayerPrefs.SetFloat("sfx_volume", this.audio.volume);
			}else{
				this.audio.volume = PlayerPrefs.GetFloat("sfx_volume");
			}

		}

	}
	
	void Start () {


	}


	public void playDieSound(float _pos){
		audio.PlayOneShot(dieSound);
		
	}

	public void playStartingsquence(){
		audio.pan = 0;
		audio.PlayOneShot(startingSequence);
	}

	public void playCollect(float _pos){
		// Calls that arrive before pickup_interval has passed since the last accepted one are
		// dropped. With an interval of 0.1 and a call accepted at 2.00, the next call is accepted
		// only after 2.10.
		if (Time.timeSinceLevelLoad > newtime) {
			
			
			newtime = Time.timeSinceLevelLoad + pickup_interval;
			
			// With _pos 2 this gives 0.75, then 0.5, a little to the right. Positions beyond ±4
			// are clamped to the edges.
			float panTemp = (_pos + 4.0f) / 8.0f; // X position from -4 to +4/ 0 to 1
			panTemp = 2 * panTemp - 1; //0 to 1 / -1 to 1
			panTemp = Mathf.Clamp(panTemp, -1f, 1f);
			audio.pan = panTemp;
			
			if(pickup_random) 
			{
				x = Random.Range(0, max_pickup_sounds);
			}
			else
			{
				x = x+1;
				// Wrapping to 0 cycles the index through 0 to max_pickup_sounds-1. An index of 5
				// or more matches none of the branches below and plays nothing.
				if(x == max_pickup_sounds)
				{x = 0;}
			}
			
			if (x==0){audio.PlayOneShot(collect_1, pickup_vol);}
			if (x==1){audio.PlayOneShot(collect_2, pickup_vol);}
			if (x==2){audio.PlayOneShot(collect_3, pickup_vol);}
			if (x==3){audio.PlayOneShot(collect_4, pickup_vol);}
			if (x==4){audio.PlayOneShot(collect_5, pickup_vol);}
			
		}
	}

	public void playTouchFeedback(){
		audio.pan = 0;
		audio.PlayOneShot(TouchFeedback, touchFeedbackVolume);
	}

	public void playElectricObstacle(){
		audio.pan = 0;
		audio.PlayOneShot(electricObstacle);
	}

	public void playMenuChoice(){
		audio.pan = 0;
		audio.PlayOneShot(menuChoice);
	}

	public void playMenuBack(){
		audio.pan = 0;
		audio.PlayOneShot(menuBack);
	}

	public void playToWall(){
		audio.pan = 0;
		audio.PlayOneShot(toWall);
	}

	public void playFromWall(){
		audio.pan = 0;
		audio.PlayOneShot(fromWall);
	}

	public void playOnWall(){
		audio.pan = 0;
		audio.PlayOneShot(onWall);
	}

	public void playScoreboard(){
		audio.pan = 0;
		audio.PlayOneShot(scoreboard);
	}

	public void playDieAndScoreboard(){
		audio.pan = 0;
		audio.PlayOneShot(dieAndScoreboard);
	}

	public void playScoreboardRetry(){
		audio.pan = 0;
		audio.PlayOneShot(scoreboardRetry);
	}

	public void playBoost(){
		audio.pan = 0;
		audio.PlayOneShot(boost);
	}
}
