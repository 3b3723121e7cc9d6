/*
 * When the Player-tagged collider enters this battery, it adds one to the player's count, resizes
 * the halo, plays the collect sound at its x and destroys itself.
 */
using UnityEngine;

public class batteryPickUp : MonoBehaviour {
	private PlayerScript PS;
	private SoundManagerScript SM;

	void Start () {
		PS = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
		SM = GameObject.Find("SoundManager").GetComponent<SoundManagerScript>();
	}

	void OnTriggerEnter2D(Collider2D other){

		if(other.tag == "Player"){
			PS.batteries++;
			PS.change_halo_size();
			SM.playCollect(transform.position.x);
			Destroy(gameObject);
		}
	}
}
