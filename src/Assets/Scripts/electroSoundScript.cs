/*
 * At Start, sets every AudioSource on objects tagged "electroSound" to the sound manager's volume.
 * Objects added after Start keep their own volume.
 */
using UnityEngine;

public class electroSoundScript : MonoBehaviour {


	private SoundManagerScript SME;
	
	private float volume;
	private GameObject[] electroBlocks;
	// Use this for initialization
	void Start () {
	
		SME = GameObject.Find("SoundManager").GetComponent<SoundManagerScript>();
		volume = SME.GetComponent<AudioSource>().volume;
		
		electroBlocks = GameObject.FindGameObjectsWithTag("electroSound");
		
		foreach(GameObject go in electroBlocks){
			go.GetComponent<AudioSource>().volume = volume;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
