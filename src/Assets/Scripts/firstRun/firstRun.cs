/*
 * Shows a disclaimer image that fades in, then on input fades out and opens GameScene after
 * fadeOutTimer seconds. The same screen is the first-run screen and also the how-to view when
 * showHowto is 1, which is the only case where Escape is accepted.
 */
using UnityEngine;
using System.Collections;

public class firstRun : MonoBehaviour {
	public Texture2D disclaimer;
	public float fadeOutTimer;

	private float alpha;
	private bool tapped;

	void Start () {
		// Returning players who did not ask for the how-to skip straight to the game. A first run
		// mutes the ambient sound, while the how-to view plays it at the saved effect volume.
		if(PlayerPrefs.HasKey("playedBefore") && PlayerPrefs.GetInt("showHowto") == 0){
			Application.LoadLevel("GameScene");
		}else if(PlayerPrefs.GetInt("showHowto") == 0){
			GameObject.Find("AmbientSound").GetComponent<AudioSource>().volume = 0;
		}else if(PlayerPrefs.GetInt("showHowto") == 1){
			GameObject.Find("AmbientSound").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sfx_volume");
		}
	}

	void OnGUI () {
		if((Input.touchCount > 0)){
			if(!tapped){
				Invoke("loadGame", fadeOutTimer);
			} 
			tapped = true;
		}

		if(Input.GetKeyDown(KeyCode.Space)){
			if(!tapped){
				Invoke("loadGame", fadeOutTimer);
			} 
			tapped = true;
		}

		if(Input.GetKeyDown(KeyCode.Escape) && PlayerPrefs.GetInt("showHowto") == 1){
			if(!tapped){
				Invoke("loadGame", fadeOutTimer);
			} 
			tapped = true;
		}

		GUI.color = new Color (1,1,1,alpha);
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height),disclaimer);

	}

	// Update is called once per frame

	void Update () {
		if(alpha <= 1 && !tapped){
			alpha +=0.5f*Time.deltaTime;
		}else if(alpha>=0 && tapped){
			alpha-=0.75f*Time.deltaTime;
		}
	
	}

	/// <summary>
	/// Restores the ambient volume, clears the how-to request and marks the game as played, so
	/// later launches skip this screen.
	/// </summary>
	void loadGame(){
		StartCoroutine(Load());
		GameObject.Find("AmbientSound").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sfx_volume");
		PlayerPrefs.SetInt("showHowto", 0);
		PlayerPrefs.SetInt("playedBefore", 1);
		Application.LoadLevel("GameScene");
	}

	/// <summary>
	/// Clearing the flag on quit stops a how-to request from carrying over into the next launch.
	/// </summary>
	void OnApplicationQuit(){
		PlayerPrefs.SetInt("showHowto", 0);
	}

	IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}

}
