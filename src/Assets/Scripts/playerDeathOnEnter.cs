/*
 * Marks the player dead when the player enters this trigger, unless the player's debugging flag is
 * set. WallSpawnScript then stops scrolling.
 */
using UnityEngine;

public class playerDeathOnEnter : MonoBehaviour {
	private PlayerScript PS;
	private SoundManagerScript SM;

	void Start () {
		PS = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
		SM = GameObject.Find("SoundManager").GetComponent<SoundManagerScript>();
	}

	void OnTriggerEnter2D(Collider2D other){

		if(other.tag == "Player"){
			if(!PS.debugging)
				PS.bDead = true;
		}
	}
}
