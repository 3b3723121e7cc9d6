/*
 * Removes modules that reach this trigger. A wall collider removes its parent module and spawns
 * the next one, while objects tagged "destroy" are only removed.
 */
using UnityEngine;

public class nodeDestroyer : MonoBehaviour {
	public WallSpawnScript WS;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "minusWall" || other.tag == "plusWall"){
			// The module is taken out of walls before it is destroyed, because moveWalls moves
			// every entry in that list.
			WS.walls.Remove(other.transform.parent);
			WS.spawnNext();
			Destroy(other.transform.parent.gameObject);
		}else if(other.tag == "destroy"){
			WS.walls.Remove(other.transform);
			Destroy(other.gameObject);
		}
	}
}
