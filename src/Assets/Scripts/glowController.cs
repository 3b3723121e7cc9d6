/*
 * Keeps the glow effect on the player while the player moves after the game has started, and
 * switches between a blue and a red effect. enableRenIn shows the blue effect after the same
 * countdown that WallSpawnScript waits before starting.
 */
using UnityEngine;

public class glowController : MonoBehaviour {

	public Transform blueEffect;
	public Transform redEffect;

	public Transform player;

	public WallSpawnScript WS;
	private PlayerScript PS;

	public bool startgame;

	// Use this for initialization
	void Start () {
		PS = player.GetComponent<PlayerScript>();
	}

	void FixedUpdate(){
		if(PS.bMoving && startgame){
			this.transform.position = player.position;
		}
	}

	public void enableRenIn(){
		Invoke("activate", WS.countdown);
	}

	/// <summary>
	/// Each call swaps the visible effect and plays the matching transition animation.
	/// </summary>
	public void changeState(){
		if(blueEffect.renderer.enabled){
			blueEffect.renderer.enabled = false;
			redEffect.renderer.enabled = true;
			redEffect.GetComponent<Animator>().Play("changeCtoM", 0);
		}else{
			blueEffect.renderer.enabled = true;
			blueEffect.GetComponent<Animator>().Play("changeMtoC", 0);
			redEffect.renderer.enabled = false;
		}
	}

	void activate(){
		blueEffect.renderer.enabled = true;
	}
}
