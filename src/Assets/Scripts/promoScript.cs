/*
 * Shows one randomly chosen promo image with a link button, fading in at 0.5 alpha per second.
 * Input is ignored until the image is fully opaque. After that, a touch, Space or Escape starts a
 * 0.75 per second fade-out and loads GameScene after fadeOutTimer seconds, setting afterPromo. The
 * button opens an external page and clears tapped, so the fade turns back toward full opacity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class promoScript : MonoBehaviour {
	public List<Texture2D> promoTextures;
	public Texture2D linkBox;
	public float fadeOutTimer;
	public Rect buttonRect;
	
	private float alpha;
	private bool tapped;
	public Texture2D current;

	private bool tappable;

	private float xFactor;
	private float yFactor;

	void Start () {
		current = promoTextures[Random.Range(0,promoTextures.Count)];
		// buttonRect is laid out for a 720x1280 screen. On a 1080x1920 screen both factors are
		// 1.5, so an x of 100 becomes 150.
		xFactor = Screen.width / 720f;
		yFactor = Screen.height / 1280f;
	}
	
	void OnGUI () {
		if((Input.touchCount > 0) && !tapped && tappable){
			Invoke("loadGame", fadeOutTimer);
			tapped = true;
		}
		
		if(Input.GetKeyDown(KeyCode.Space) && !tapped && tappable){
			Invoke("loadGame", fadeOutTimer);
			tapped = true;
		}	

		if(Input.GetKeyDown(KeyCode.Escape) && !tapped && tappable){
			Invoke("loadGame", fadeOutTimer);
			tapped = true;
		}		
		GUI.color = new Color (1,1,1,alpha);
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height),current);

		GUI.skin.button.active.background = linkBox;
		GUI.skin.button.hover.background = linkBox;
		GUI.skin.button.normal.background = linkBox;
		if(GUI.Button(new Rect(buttonRect.x*xFactor, buttonRect.y*yFactor, buttonRect.width*xFactor, buttonRect.height*yFactor)," ")){
			Application.OpenURL("http://www.gamestudio.example");
			tapped = false;
		}
		
	}
	
	// Update is called once per frame
	
	void Update () {
		if(alpha <= 1 && !tapped){
			alpha +=0.5f*Time.deltaTime;
		}else if(alpha>=0 && tapped){
			alpha-=0.75f*Time.deltaTime;
		}

		// tappable is never cleared, so once the image has been fully shown, later input is
		// accepted even during a fade.
		if(alpha >= 1){
			tappable = true;
		}
		
	}
	
	void loadGame(){
		StartCoroutine(Load());
		Debug.Log("loading main game");
		PlayerPrefs.SetInt("afterPromo", 1);
		Application.LoadLevel("GameScene");
	}
	
	/// <summary>
	/// Calling OnResume also loads the game straight away, without the fade delay.
	/// </summary>
	void OnResume(){
		loadGame();
	}

	IEnumerator Load(){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}
}
