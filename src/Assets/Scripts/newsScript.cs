/*
 * Shows a news image that fades in. On a touch, Space or Escape it fades out at 0.5 alpha per
 * second. After fadeOutTimer seconds it clears the how-to request, marks the game as played and
 * loads GameScene, with no busy indicator.
 */
using UnityEngine;

public class newsScript : MonoBehaviour {
	public Texture2D news;
	public float fadeOutTimer;
	
	private float alpha;
	private bool tapped;
	
	void Start () {
		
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

		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!tapped){
				Invoke("loadGame", fadeOutTimer);
			} 
			tapped = true;
		}
		
		GUI.color = new Color (1,1,1,alpha);
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height),news);
		
	}
	
	// Update is called once per frame
	
	void Update () {
		if(alpha <= 1 && !tapped){
			alpha +=0.5f*Time.deltaTime;
		}else if(alpha>=0 && tapped){
			alpha-=0.5f*Time.deltaTime;
		}
		
	}
	
	void loadGame(){
		PlayerPrefs.SetInt("showHowto", 0);
		PlayerPrefs.SetInt("playedBefore", 1);
		Application.LoadLevel("GameScene");
	}
}
