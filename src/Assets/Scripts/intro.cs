/*
 * Shows two full-screen logos in turn, each fading in at 0.5 alpha per second and out at 0.75. The
 * wait flag holds the fade-in and ends one second after full opacity, or at once on a touch, Space
 * or Escape. When the first logo has faded out, next swaps in the second, and once that one fades
 * out the "firstrun" scene loads.
 */
using UnityEngine;
using System.Collections;

public class intro : MonoBehaviour {
	public Texture2D garnebexLogo;
	public Texture2D magnetoidLogo;
	public float fadeOutTimer;

	private Texture2D current;
	private float alpha;
	private bool wait = true;

	private bool second;

	
	void Start () {
		current = garnebexLogo;
		wait = true;
		second = false;
	}
	
	void OnGUI () {
		GUI.color = new Color (1,1,1,alpha);
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height),current);

	}
	
	// Update is called once per frame
	
	void Update () {
		if(Input.touchCount > 0 && wait){
			wait = false;
		}

		if(Input.GetKeyDown(KeyCode.Space)){
			wait = false;
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			wait = false;
		}

		if(alpha <= 1 && wait){
			alpha +=0.5f*Time.deltaTime;
		}

		// This runs every frame while the logo is opaque and waiting, so several resetWait calls
		// can be queued, and each one only clears wait.
		if(alpha>1 && wait){
			Invoke("resetWait", 1f);
		}else if(alpha>=0 && !wait){
			alpha-=0.75f*Time.deltaTime;
		}

		if(alpha <= 0 && !wait){
			if(!second){
				next();
			}else if(second){
				loadGame();
			}
		}
	}
	
	void loadGame(){
		StartCoroutine(Load());
		Application.LoadLevel("firstrun");
	}

	void next(){
		current = magnetoidLogo;
		wait = true;
		second = true;
	}

	void resetWait(){
		wait = false;
	}
	
	IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}
}
