/*
 * Shows a full-screen image that fades in at 0.5 alpha per second. A touch, Space, or Escape when
 * showHowto is 1 makes it fade out at 0.75 per second and load GameScene after fadeOutTimer
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class easterEggScript : MonoBehaviour {
	public Texture2D easterEgg;
	public float fadeOutTimer;

	private float alpha;
	private bool tapped;

	void Start () {
		
	}

	void OnGUI () {
		if((Input.touchCount > 0)){
			// tapped makes sure loadGame is scheduled only once, because OnGUI can run several
			// times per frame.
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
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height),easterEgg);
		
	}

	// Update is called once per frame

	void Update () {
		if(alpha <= 1 && !tapped){
			alpha +=0.5f*Time.deltaTime;
		}else if(alpha>=0 && tapped){
			alpha-=0.75f*Time.deltaTime;
		}
		
	}

	void loadGame(){
		StartCoroutine(Load());
		Application.LoadLevel("GameScene");
	}

	IEnumerator Load(){
		// Shows a small busy indicator on handheld devices while the next scene loads.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}

}
