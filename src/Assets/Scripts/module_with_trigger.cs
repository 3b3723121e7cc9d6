/*
 * When anything enters this trigger, writes the trigger's x position and collider width to the
 * player as the centre of and space between the walls.
 */
using UnityEngine;

public class module_with_trigger : MonoBehaviour {
	public float trigger_width;
	public float standard_wall_distance;
	public float trigger_center;
	public float standard_wall_center;

	public PlayerScript PS;

	// Use this for initialization
	void Start () {
		PS = GameObject.Find("Player").GetComponent<PlayerScript>();
		trigger_center = this.transform.position.x;
		// size.x is the collider's local size and does not include the object's scale.
		trigger_width = this.GetComponent<BoxCollider2D>().size.x;
	}

	void OnTriggerEnter2D(Collider2D other){
		PS.widthBetweenWalls = trigger_width;
		PS.centerBetweenWalls = trigger_center;
	}

	void OnTriggerExit2D(Collider2D other){
	}
}
