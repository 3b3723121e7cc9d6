/*
 * Scrolls the level downward and spawns wall modules above the last one, so the player seems to
 * climb. Start takes speeds from the saved game mode and gathers the existing children into walls.
 * InvStart then schedules startGame after countdown, which unlocks Update and tells the other
 * scene scripts to begin. Each frame Update works out the height from the spawn count and the last
 * module's position, moves every module and the launcher, and recomputes speed from that height.
 * When a module leaves the screen, nodeDestroyer removes it from walls and calls spawnNext.
 */
using UnityEngine;
using System.Collections.Generic;

public class WallSpawnScript : MonoBehaviour {

	public int seed;
	public bool useSeed;
	public bool bActive;
	public bool bSpawn;
	public bool bRandomSide;
	
	public int heightCap;

	public float maxSpeed;
	public float baseSpeed;
	public float currentSpeed;
	public float temporarySpeedBoost;
	public float constantSpeedBoost;
	public float speedBoostTime;

	public float pickUpBoost;

	/// <summary>
	/// These are the prefabs spawnNext picks from at random. distanceSpawn is the vertical gap
	/// above lastSpawn where the next module is placed.
	/// </summary>
	public List<Transform> nodes;
	public float distanceSpawn;
	public float countdown=1.5f;
	
	public List<Transform> walls;
	public Transform baseModule;
	public Transform bonusModule;
	private Transform temp;

	private bool boostOnce;
	private bool spawnBonus;

	public Transform launcherStill;
	public Transform lastSpawn;

	private int wallsSpawned;
	public float currentHeight;

	public float currentHeightMeters;

	public PlayerScript PS;
	public MenuControlScript MS;

	public ParallaxBg1 PBG1;
	public ParallaxBg2 PBG2;
	public ParallaxAnimationStatics PAS;
	public ParallaxAnimations PA;
	public glowController GC;
	public SoundManagerMusicScript SMM;

	public Transform launcher;
	public bool startgame;

	// Use this for initialization
	void Start () {
		setupGameMode();

		if(useSeed){
			// A fixed seed makes the module order repeatable. spawnNext lowers the seed by one and
			// reapplies it before each pick.
			Random.seed = seed;
		}

		SMM = GameObject.Find("SoundManagerMusic").GetComponent<SoundManagerMusicScript>();

		walls = new List<Transform>();
		for(int i = 0; i<this.transform.childCount;i++){
			walls.Add(this.transform.GetChild(i));
		}

		currentSpeed = baseSpeed;
		temporarySpeedBoost = 0f;
		constantSpeedBoost = 0f;
		// Starts at 2 to match the modules already placed in the scene. It feeds the height
		// formula, which adds 60 units per spawn.
		wallsSpawned = 2;
		currentHeight = 0;

		if(!MS){
			MS = Camera.main.GetComponent<MenuControlScript>();
		}

		Camera.main.GetComponent<MenuControlScript>().WSS = this;

	
	}

	public void InvStart(){
		Invoke("startGame", countdown);
		GC.enableRenIn();
	}

	public void spawnNext(){

		// While the player boosts, only base modules spawn and spawnBonus is set. The first spawn
		// after the boost is then a bonus module placed 30 units up instead of 60.
		if(!PS.boostActive){
			if(!spawnBonus){
				if(useSeed){
					seed--;
					Random.seed = seed;
				}
				int pick = Random.Range(0, nodes.Count);
				temp = Instantiate(nodes[pick], lastSpawn.position+Vector3.up*distanceSpawn, Quaternion.identity) as Transform;
				temp.parent = this.transform;
				distanceSpawn = 60;
				lastSpawn = temp;
				walls.Add(temp);
				wallsSpawned++;
			}else{
				distanceSpawn = 30;
				temp = Instantiate(bonusModule, lastSpawn.position+Vector3.up*distanceSpawn, Quaternion.identity) as Transform;
				temp.parent = this.transform;
				distanceSpawn = 60;
				lastSpawn = temp;
				walls.Add(temp);
				wallsSpawned++;
				spawnBonus = false;
			}
		}else{
			temp = Instantiate(baseModule, lastSpawn.position+Vector3.up*distanceSpawn, Quaternion.identity) as Transform;
			temp.parent = this.transform;
			distanceSpawn = 60;
			lastSpawn = temp;
			walls.Add(temp);
			wallsSpawned++;
			spawnBonus = true;
		}
	}

	void moveWalls(){
		if(this.transform.childCount != 0){
			foreach(Transform go in walls){
				// Walls move by currentSpeed plus temporarySpeedBoost, while the launcher moves by
				// currentSpeed alone.
				go.Translate(-Vector3.up*(currentSpeed+temporarySpeedBoost)*Time.deltaTime);
			}
		}
		
		if(launcher){
			launcher.Translate(-Vector3.up*currentSpeed*Time.deltaTime);
		}
		
	}

	void updateCurrentSpeed(){
		// Speed rises linearly from baseSpeed to maxSpeed until heightCap meters, then stays flat.
		// In mode 0 at 4500 m, calc is 0.5 and speed is 11 + 18*0.5 = 20, plus any temporary
		// boost.
		float calc = currentHeightMeters/heightCap;
		if(currentHeightMeters <= heightCap){
			currentSpeed = baseSpeed + (maxSpeed-baseSpeed)*calc + temporarySpeedBoost;
		}else{
			currentSpeed = maxSpeed + temporarySpeedBoost;
		}
	}

	// Update is called once per frame
	void Update () {
		if(bActive && startgame){
			if(!PS.bDead){
				// Height is computed before moving and speed after it, so movement uses the speed
				// from the previous frame.
				calculateHeight();
				moveWalls();
				updateCurrentSpeed();
			}else{
				currentSpeed = 0;
			}
		}

	}

	void resetSpeedBoost(){
		temporarySpeedBoost = 0;
	}

	void addPickUp(){
		currentSpeed += 10f;
	}

	void calculateHeight(){

		if(!MS){
			MS = Camera.main.GetComponent<MenuControlScript>();
		}
		// Height grows as spawned modules add up and the last one sinks. With wallsSpawned at 3
		// and lastSpawn at y 40, this gives 8+180-100-88 = 0. Each 0.361 units then counts as 2.5
		// meters, so 36.1 units shows as 250M.
		currentHeight = 8 + wallsSpawned*60 + ((lastSpawn.position.y+60)*-1) - 88;
		currentHeightMeters = (float)(currentHeight/0.361)*2.5f;
		// Both labels on the first menu show the rounded height.
		MS.Menus[0].Buttons[1].ButtonName = Mathf.Round(currentHeightMeters)+"M";
		MS.Menus[0].Buttons[2].ButtonName = Mathf.Round(currentHeightMeters)+"M";
	}
	
	void startGame(){
		SMM.gameStart();
		startgame = true;
		PS.GetComponent<SpriteRenderer>().enabled = true;
		PS.blue_fill.renderer.enabled = true;
		PS.blue_ring_fix.renderer.enabled = true;
		PS.blue_ring_indicator.renderer.enabled = true;
		
		PS.startgame = true;
		PBG1.startgame = true;
		PBG2.startgame = true;
		PAS.startgame = true;
		PA.startgame = true;
		GC.startgame = true;
		
		MS.Menus[0].Buttons[0].ButtonName = string.Empty;
	}

	/// <summary>
	/// Swaps the newest module for a base module in the same spot. wallsSpawned is left alone, so
	/// the shown height does not jump.
	/// </summary>
	public void replaceLastSpawned(){
		Vector3 tempV3 = lastSpawn.position;
		walls.Remove(lastSpawn);
		Destroy(lastSpawn.gameObject);
		temp = Instantiate(baseModule, tempV3, Quaternion.identity) as Transform;
		temp.parent = this.transform;
		lastSpawn = temp;
		walls.Add(temp);
	}
	
	public void setupGameMode(){
		// Modes other than 0, 1 and 2 keep the inspector values. Mode 1 has equal base and max
		// speed, so speed stays at 29 apart from boosts.
		int mode = PlayerPrefs.GetInt("GameMode");
		
		switch(mode){
		case 0:
			heightCap = 9000;
			maxSpeed = 29;
			baseSpeed = 11;
			break;
		case 1:
			heightCap = 9000;
			maxSpeed = 29;
			baseSpeed = 29;
			break;
		case 2:
			heightCap = 23500;
			maxSpeed = 58;
			baseSpeed = 11;
			break;
		}
	}
}
