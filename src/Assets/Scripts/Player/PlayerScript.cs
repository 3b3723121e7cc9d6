/*
 * Drives the player in a lane between two walls. A tap or the space key flips the magnetic sign,
 * and each physics step pushes the rigidbody right for Plus and left for Minus, harder near the
 * walls. Spending boost_at batteries by an upward swipe or the up arrow starts a two-second boost:
 * the player lifts, scrolling copies and beams appear and the wall spawner speeds up, with Invoke
 * callbacks ending each phase. Leaving the lane or touching "electro" sets bDead, which Update
 * handles once. It also writes boost meter size, position and "BOOST X" labels into the menu
 * buttons of MenuControlScript.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	public event System.EventHandler playerDied;
	public event System.EventHandler playerSpawned;
	public event System.EventHandler playerBoost;
	
	private bool enlargeMeter;
	private bool shrinkMeter;
	private bool turnAlphaUp;
	private bool turnAlphaDown;
	private bool boostUp;
	private bool boostDown;
	/// <summary>
	/// Vertical target during a boost: rises from -13.4 to -10, then sinks back toward -13.4.
	/// </summary>
	private float boostUpY = -13.4f;
	/// <summary>
	/// Alpha shared by both beam sprites, raised at 2 per second after a boost starts and lowered
	/// at 4 per second once startAlphaTurnDown runs.
	/// </summary>
	private float boostAlpha;
	/// <summary>
	/// Taken from menu button 2 in Start so the shrinking meter knows where to stop.
	/// </summary>
	public float meterDefSize;
	public float meterDefY;
	public float meterTargetX;
	public float meterMaxSize = 4.0f;
	public float meterDefX;
	public float meterTargetY = -1.5f;
	
	// player effects
	public Transform cyanBlink;
	public Transform magentaBlink;
	private Transform currentBlink;
	private bool blink;
	private float blinkScale;
	private int blinks;
	public Transform cyanBoostBeam;
	public Transform magentaBoostBeam;
	public Transform swipeIndicator;
	
	// Swiping mechanics
	public int MinimalSwipeDistance;
	/// <summary>
	/// Minimal upward swipe in pixels, screen height / 6.5: on a 1300 pixel tall screen a swipe
	/// must rise more than 200 pixels.
	/// </summary>
	private float swipeScreenFactor;
	
	// battery levels
	public float batteries;
	/// <summary>
	/// Batteries spent per boost and the threshold for boost readiness, trails and halo tiers.
	/// </summary>
	public float boost_at = 150;
	private float fillpercent;
	private float newsize;
	private float tier;
	
	// Rings around player
	public bool polarity;
	public Transform blue_ring_fix;
	public Transform blue_ring_indicator;
	public Transform blue_fill;
	public Transform blue_trail;
	
	public Transform red_ring_fix;
	public Transform red_ring_indicator;
	public Transform red_fill;
	public Transform red_trail;

	// boost move back effect
	public Transform boostBg;
	public Transform boostFg;
	private Transform boostBgObject;
	private Transform boostFgObject;
	
	// variables to set and controll in Update (mainly called by Movement)
	public bool boostActive;
	public bool debugging;
	public Transform wallHitAnimation;
	public bool bDead;

	/// <summary>
	/// Captured in Start; movement snaps the player back to this y whenever no boost is active.
	/// </summary>
	private float defaultY;
	public bool bControlable;
	public bool bMoving;

	public enum MagSign{Plus, Minus}
	public MagSign CurrentSign;

	public WallSpawnScript WS ;
	public float moveSpeed;	
	public float rotSpeed;
	
	private bool wallHit;
	
	public bool bMinusWall;
	public bool bPlusWall;
	public float maxMagneticPower;
	
	public bool bDependendOnSpeed;
	public float speedRelToMag;
	/// <summary>
	/// Set by FixPos; Update holds the player at fixedPos until it is both controllable and moving.
	/// </summary>
	private bool bFixPos;
	private Vector3 fixedPos;

	// press space button to init game
	public bool startgame;

	public float HitDistanceThreshold;

	public Transform rightWall;
	public float distanceToRightWall;

	public Transform leftWall;
	public float distanceToLeftWwall;
	
	// deathEffect
	public Transform deathExplosionEffect;
	public Transform deathElectroEffect;
	public Transform deathHitEffect;
	public int deathID;
	
	public WallSpawnScript WSS;
	/// <summary>
	/// Side of the last wall hit animation: 1 right of center, 0 left of center. A new hit on the
	/// same side does not replay the animation, and Update picks the animation offset from it.
	/// </summary>
	private int wallHitLeftRight;
	private float wallHitAnimationFactor = 1f;
	
	private Vector2 firstTouch;
	private Vector2 lastTouch;
	
	
	
	//sprite
	private Sprite defaultSprite;
	public Sprite RedStateSprite;
	private SpriteRenderer mySpriteRenderer;
	
	
	
	
	public float widthBetweenWalls;
	public float centerBetweenWalls;
	public float distanceToPlusWall;
	public float distanceToMinusWall;
	public float magPower;
	
	// audio
	public SoundManagerScript SM; // ref to SoundManager for playing feedback
	public SoundManagerRoll SMR; //ref to SoundManager for playing feedback
	public SoundManagerMusicScript SMM; // ref to SoundManager for playing feedback
	
	private Animator wallhitAnimator;
	
	
	// game state
	public int CurrentLevelState = -1;
	
	
	
	public MenuControlScript MS;

	/// <summary>
	/// Sound managers and MS are looked up by GameObject name before spawning; MS.PS is set before
	/// menu button 2 is read for the meter defaults.
	/// </summary>
	void Start () {
		if (!PlayerPrefs.HasKey("GameMode")) {
			PlayerPrefs.SetInt("GameMode", 0);
		}

		swipeScreenFactor = Screen.height/6.5f;
		
		
		mySpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        defaultY = transform.position.y;
		defaultSprite = mySpriteRenderer.sprite;
		
		SM = GameObject.Find("SoundManager").GetComponent<SoundManagerScript>(); 
		SMR = GameObject.Find("SoundManagerRoll").GetComponent<SoundManagerRoll>();
		SMM = GameObject.Find("SoundManagerMusic").GetComponent<SoundManagerMusicScript>();  
		MS = GameObject.Find("Main Camera").GetComponent<MenuControlScript>();
        
		// Only handlers already attached at this point receive the spawn event.
		OnSpawn(System.EventArgs.Empty);
		
		MS.PS = this;
		
		meterDefSize = MS.Menus[0].Buttons[2].textSize;
		meterDefY = MS.Menus[0].Buttons[2].y;
		meterDefX = MS.Menus[0].Buttons[2].x;
		
		wallhitAnimator = wallHitAnimation.GetComponent<Animator>();
		wallhitAnimator.StopPlayback();
	}
	void activatePlayer() {
		
		bMoving = true ;
		bControlable = true;
	}
	
	public void FixPos () {
		fixedPos = transform.position;
		bFixPos = true;
	}
	

	
	
	/// <summary>
	/// Movement runs only after startgame is set and while alive and not debugging; distanceToWalls
	/// runs first and can set bDead.
	/// </summary>
	void FixedUpdate () {
		
		
		if (startgame && !bDead && !debugging){
			distanceToWalls();
			if(bMoving){
			movement();
			}
			
		}
		
		if (boostActive) {
			// add boost movement effect on bg
		    boostBgObject.Translate(- Vector3.up * 250.0f * Time.deltaTime);
		    boostFgObject.Translate(- Vector3.up * 300.0f * Time.deltaTime);
			
			// controll beam alpha
			if (turnAlphaUp) {
				// At 2 per second the beams reach full alpha in about 0.5 s; the value can pass 1
				// slightly before the flag clears.
				boostAlpha += 2.0f * Time.deltaTime;
				
				cyanBoostBeam.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, boostAlpha);
				magentaBoostBeam.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, boostAlpha);
				
				if (boostAlpha >= 1.0f) {
					turnAlphaUp = false;
				}
			}
			if (turnAlphaDown) {
				// At 4 per second a fade from 1 takes about 0.25 s, which fits the gap between
				// startAlphaTurnDown at 1.75 s and ResetBoost at 2 s.
				boostAlpha -= 4.0f * Time.deltaTime;
				
				cyanBoostBeam.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, boostAlpha);
				magentaBoostBeam.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, boostAlpha);
				
				if (boostAlpha <= 0.0f) {
					turnAlphaDown = false;
				}
			}
		}
	}

	void Update () {
		if (startgame){
			// Pins the player to the position saved by FixPos until both bControlable and bMoving
			// are true.
			if(bFixPos){
				transform.position = fixedPos;
				if(bControlable && bMoving){
					bFixPos = false;	
				}
			}
			
			// is player dead
			if (!bDead && !debugging) {
				if (bControlable){
					TouchInput();
				}
				
			} else if (renderer.enabled && !debugging) { // only play effect once
				
				SM.playDieSound(transform.position.x);
				SMR.audio.Stop();
				SMM.stop();
				
				OnDeath(System.EventArgs.Empty);
				
				disabelAllRings();
				renderer.enabled = false;
			
				if (deathID == 0) {
					Instantiate(deathExplosionEffect, transform.position, Quaternion.identity);
				}
				if (deathID == 1) {
					Instantiate(deathElectroEffect, transform.position, Quaternion.identity);
				}
				
				// Depends on the ninth child of the player carrying a CircleCollider2D.
				transform.GetChild(8).GetComponent<CircleCollider2D>().enabled = false; // DestroyAll light effect 
				
				// Removing the player's own collider ends further collision callbacks after death.
				Destroy(GetComponent<CircleCollider2D>());				
			}
			
			
			// player wall hit animation
			if (wallHitLeftRight == 0) {
				wallHitAnimation.transform.position = transform.position + new Vector3(0.8f, 0, -8);
			}
			else if (wallHitLeftRight == 1) {
				wallHitAnimation.transform.position = transform.position + new Vector3(-0.8f, 0, -8);
			}
		}
		
		
		//  META MENU ANIMATIONS
		if (enlargeMeter) {
			MS.Menus[0].Buttons[2].textAnchor = TextAnchor.MiddleCenter;
			MS.Menus[0].Buttons[1].textAnchor = TextAnchor.MiddleCenter;
			// left to right and both stretch
			if (MS.Menus[0].Buttons[2].textSize >= meterMaxSize) {
				enlargeMeter = false;
			} else {
				
				MS.Menus[0].Buttons[2].textSize +=  0.1f;
				MS.Menus[0].Buttons[1].textSize = MS.Menus[0].Buttons[2].textSize;	
				
				MS.Menus[0].Buttons[2].y += 0.1f;
				MS.Menus[0].Buttons[1].y = MS.Menus[0].Buttons[2].y + 0.02f;
				
			}
		} else if (shrinkMeter) {
			// Shrinks back to the size read in Start, then restores the right-aligned anchors.
			if (MS.Menus[0].Buttons[2].textSize <= meterDefSize) {
				MS.Menus[0].Buttons[2].textAnchor = TextAnchor.MiddleRight;
				MS.Menus[0].Buttons[1].textAnchor = TextAnchor.MiddleRight;
				shrinkMeter = false;
			} else {
				
				MS.Menus[0].Buttons[2].textSize -=  0.1f;
				MS.Menus[0].Buttons[1].textSize = MS.Menus[0].Buttons[2].textSize;	
				
				MS.Menus[0].Buttons[2].y -= 0.1f;
				MS.Menus[0].Buttons[1].y = MS.Menus[0].Buttons[2].y + 0.02f;
					
			}
		}
		
		
		
		
		// constrain rotation!
		if (boostActive) {
			// Rotation is overwritten every frame of a boost, here and in movement, so wall-hit
			// torque cannot turn the player while boosting.
			transform.rotation = new Quaternion(0, 0, 0, 0);			
		}
	}
	
	
	/// <summary>
	/// Plus shows RedStateSprite, Minus the sprite captured in Start.
	/// </summary>
	void changeMat () {
		if (CurrentSign == MagSign.Plus) {
			mySpriteRenderer.sprite = RedStateSprite;
		}
		else {
			mySpriteRenderer.sprite = defaultSprite;
		}
	}
	
	/// <summary>
	/// Runs only while controllable and alive. A touch that begins flips the sign at once, so a
	/// swipe-up boost also flips the sign at its start.
	/// </summary>
	void TouchInput () {
		
		// tapping to toggle polarntiy
		if (Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began && !boostActive) {
				
				if (CurrentSign == MagSign.Plus){											
					CurrentSign = MagSign.Minus;
				}
				else if(CurrentSign == MagSign.Minus){
					CurrentSign = MagSign.Plus;
				}				
				changeMat();
				changePol();
				SM.playTouchFeedback();
				
				// Leaving the wall by switching sign ends the looping roll sound.
				if(SMR.audio.isPlaying){ 
					SMR.stopOnwall();
				}
			}
		}
		
		// Switches to magpole touch	
		if (Input.GetKeyDown("space")&& !boostActive) {
			if (CurrentSign == MagSign.Plus){											
				CurrentSign = MagSign.Minus;
			}
			else if(CurrentSign == MagSign.Minus){
				CurrentSign = MagSign.Plus;
			}				
			changeMat();
			changePol();
			SM.playTouchFeedback();
			if(SMR.audio.isPlaying){ 
				SMR.stopOnwall();
				// Unlike the tap path, space also plays the from-wall sound when the roll sound
				// was running.
				SM.playFromWall();
			}
		}
		
		
		// using arrows or buttons
		if (Input.GetKeyDown(KeyCode.UpArrow) && !boostActive && batteries >= boost_at) {
			boost();
		}
		
		
		// boosting by swiping up
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				firstTouch = touch.position;
				lastTouch = touch.position;
			}
			if (touch.phase == TouchPhase.Moved) {
				lastTouch = touch.position;
			}
			if (touch.phase == TouchPhase.Ended) {
				
				if (firstTouch.y - lastTouch.y < -swipeScreenFactor && !boostActive
				  && batteries >= boost_at){
					boost();
				}
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Kills the player with the explosion effect (deathID 0) once x is more than 5.5 from zero,
	/// whatever the wall fields say.
	/// </summary>
	void distanceToWalls () {
		if (Mathf.Abs(transform.position.x) > 5.5f) {
			bDead = true;
			deathID = 0;
		}
		
	}
	
	
	 /// <summary>
	 /// With center 0, width 8 and maxMagneticPower 10: at x 2, mapCenter 2/4+0.1 = 0.6, so
	 /// magPower is 6 and then 9 outside the middle band. At x 0.3, mapCenter 0.175 gives 1.75, and
	 /// dividing by 3 inside the band gives about 0.58. At exactly the center mapCenter stays 0, so
	 /// the power is clamped to 1 and then 0.33.
	 /// </summary>
	 void movement () {		
		if (!boostActive) {
			
//			MagneticPower Calculator
			magPower = 1;
			float mapCenter = 0;
			
			if(transform.position.x > centerBetweenWalls){
				float halfWidth = widthBetweenWalls /2;
				float distance = transform.position.x - centerBetweenWalls;
				
				mapCenter = (distance / halfWidth)+0.1f;
				
			}
			else if(transform.position.x < centerBetweenWalls){
				float halfWidth = widthBetweenWalls /2;
				// Left of center the distance is taken from x itself, not from centerBetweenWalls.
				float distance = transform.position.x;
						
				mapCenter = Mathf.Abs((distance / halfWidth)-0.1f);
			}
			
			magPower = mapCenter*maxMagneticPower;		
			magPower = Mathf.Clamp(magPower,1,maxMagneticPower);
			if(transform.position.x > centerBetweenWalls - 0.5f 
			   && transform.position.x < centerBetweenWalls + 0.5f){
				magPower = magPower/3;
				
			}
			else{
				//power when not in middle
				magPower = magPower * 1.5f;
			}
			
			
			// Force is moveSpeed × magPower × CurrentLevelState, times WS.currentSpeed when
			// bDependendOnSpeed is set.
			if( CurrentSign == MagSign.Plus ){
					if (bDependendOnSpeed) {
						rigidbody2D.AddForce(Vector2.right * moveSpeed * magPower * (CurrentLevelState) * WS.currentSpeed);
					}
					else {
						rigidbody2D.AddForce(Vector2.right * moveSpeed * magPower * (CurrentLevelState) );
					}
				
				
			}
			if( CurrentSign == MagSign.Minus ){
				
				if (bDependendOnSpeed) {
					rigidbody2D.AddForce(-Vector2.right * moveSpeed * magPower * (CurrentLevelState) * WS.currentSpeed);
				}
				else {
					rigidbody2D.AddForce(-Vector2.right * moveSpeed * magPower * (CurrentLevelState) );
				}
				
			}
										
		}
		
		
		
		else {
			// bootsing enabled, disabel controlls and jump out the magnetic area
			
			// boostUp to the top and down to defalut pos again
			if (boostUp) {	
				// Rising at 30 per second takes about 0.11 s. After a 0.5 s pause set by
				// switchBoostUp, the fall at 2.5 per second takes about 1.36 s, ending close to
				// the 2 s ResetBoost.
				boostUpY += 30.0f * Time.deltaTime;
				
				if (boostUpY >= -10f) {
					boostUp = false;
					Invoke("switchBoostUp", 0.5f);
				}
			}
			else if (boostDown) {	
				boostUpY -= 2.5f * Time.deltaTime;
				
				if (boostUpY <= -13.4f) {
					boostDown = false;
				}
			}
			
			// Moves at most 1.5 units per physics step toward x 0 and z -9, centering the player
			// during a boost.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, boostUpY, -9f), 1.5f);
			
			// contrain rotation!
			transform.rotation = new Quaternion(0, 0, 0, 0);
		}
		
		// Also snaps the player back to defaultY on the first step after ResetBoost.
		if (!boostActive){
			Vector3 tempPos = transform.position;
			tempPos.y = defaultY;
			transform.position = tempPos;
		}
		
	}
	
	/// <summary>
	/// Collisions count only while controllable. During a boost the collider is disabled, so none
	/// arrive.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		
		if (bControlable){
			
			// playing wall hit FB
			if (coll.transform.tag == "minusWall" || coll.transform.tag == "plusWall") {
				// Starts the looping roll sound and the to-wall sound only if the roll is not
				// already playing.
				if (!SMR.audio.isPlaying) {
					SMR.startOnwall();
					SM.playToWall();
				}
				
				
				// player wall AN
				if (transform.position.x > centerBetweenWalls) {
					
					if (wallHitLeftRight != 1) {
						wallHitLeftRight = 1;
						wallHitAnimation.transform.localScale = new Vector3(-2, 2, 2);
						wallhitAnimator.Play("wallHitAnim");
						wallHit = true;
					}
					
					rigidbody2D.AddTorque(- WSS.currentSpeed * rotSpeed);
				} else if (transform.position.x < centerBetweenWalls) {
					
					// trigger wall hit effect ONCE
					if (wallHitLeftRight != 0) {
						wallHitLeftRight = 0;
						wallHitAnimation.transform.localScale = new Vector3(2, 2, 2);
						wallhitAnimator.Play("wallHitAnim");
						wallHit = true;
					}
					
					rigidbody2D.AddTorque( WSS.currentSpeed * rotSpeed);
				}
			}
			
			// die from electro
			else if (coll.transform.tag == "electro") {
				
				// Death is only flagged here; the next Update plays the electro effect.
				bDead = true;
				deathID = 1;
			}
		}
	}
	
	protected virtual void OnDeath(System.EventArgs e) {
		if (playerDied != null)
			playerDied(this, e);
	}
	
	protected virtual void OnSpawn(System.EventArgs e) {
		if (playerSpawned != null)
			playerSpawned(this, e);
	}
	
	protected virtual void OnBoost(System.EventArgs e) {
		if (playerBoost != null)
			playerBoost(this, e);
	}
	
	// boost by swipe or arrow up
	public void boost() {
		// Does nothing while a boost is running. The collider is disabled until ResetBoost, and
		// the scrolling copies start at y 44.
		if (!boostActive) {
			Vector3 pos = transform.position;
			pos.z = -9f;
			transform.position = pos;
			
			boostAlpha = 0;
			
			GetComponent<CircleCollider2D>().enabled = false;
			
			OnBoost(System.EventArgs.Empty);
			
			// create boost near obj to run back effect
			boostBgObject = Instantiate(boostBg, new Vector3(0, 44, -7), Quaternion.identity) as Transform;
			boostFgObject = Instantiate(boostFg, new Vector3(0, 44, -10), Quaternion.identity) as Transform;
			
			
			boostActive = true;
			
			
			// Speeds up the wall spawner for the boost; ResetBoost sets the extra speed back to 0.
			WS.temporarySpeedBoost = 25.0f;
			WS.replaceLastSpawned();
			
			// Timeline: fade-out starts at 1.75 s and everything is undone at 2 s.
			Invoke("ResetBoost", 2.0f);
			Invoke("startAlphaTurnDown", 1.75f);
				
			SMM.boost();
			SM.playBoost();
			SMR.audio.Stop();
			
			
			// Set to current player color
			if (polarity) {
				magentaBoostBeam.gameObject.SetActive(true);
			}
			else {
				cyanBoostBeam.gameObject.SetActive(true);
			}
			
			
			// For example, 320 batteries with boost_at 150 leave 170, redrawn as tier 1 with a
			// partial indicator ring.
			batteries -= boost_at;
			change_halo_size();
			turnAlphaUp = true;
			boostUp = true;
			
			
			enlargeMeter = true;
			
			
		}
	}
	
	// Booster has Ended. Clean up
	void ResetBoost() {
		GetComponent<CircleCollider2D>().enabled = true;
		boostActive = false;
		WS.temporarySpeedBoost = 0.0f;

		Destroy(boostBgObject.gameObject);
		Destroy(boostFgObject.gameObject);
		
		boostDown = false;
		boostUp = false;
		
		cyanBoostBeam.gameObject.SetActive(false);
		magentaBoostBeam.gameObject.SetActive(false);
		
		shrinkMeter = true;
		
		SMM.boostStop();
	}
	
	void startAlphaTurnDown () {
		turnAlphaUp = false;
		turnAlphaDown = true;
	}
	
	
	
	void switchBoostUp () {
		boostUp = false;
		boostDown = true;
	}
	
	/// <summary>
	/// Notifies WS.GC, then flips polarity and swaps the blue and red ring sets. A trail in the new
	/// color shows only when a boost is affordable.
	/// </summary>
	public void changePol () {
		WS.GC.changeState();
		if (polarity) {
			polarity = false;
			blue_fill.renderer.enabled = true;
			blue_ring_fix.renderer.enabled = true;
			blue_ring_indicator.renderer.enabled = true;
			
			red_fill.renderer.enabled = false;
			red_ring_fix.renderer.enabled = false;
			red_ring_indicator.renderer.enabled = false;
			
				if (batteries >= boost_at) {
					blue_trail.renderer.enabled = true;
					red_trail.renderer.enabled = false;
				}
				else {
					
					red_trail.renderer.enabled = false;
					blue_trail.renderer.enabled = false;
				}
		}
		else {
			polarity = true;
			blue_fill.renderer.enabled = false;
			blue_ring_fix.renderer.enabled = false;
			blue_ring_indicator.renderer.enabled = false;
			
			red_fill.renderer.enabled = true;
			red_ring_fix.renderer.enabled = true;
			red_ring_indicator.renderer.enabled = true;
			
				if (batteries >= boost_at) {
					blue_trail.renderer.enabled = false;
					red_trail.renderer.enabled = true;
				}
				else {
					red_trail.renderer.enabled = false;
					blue_trail.renderer.enabled = false;
				}
		}
	}
	
	/// <summary>
	/// Hides all eight ring, fill and trail renderers; Update calls it on death.
	/// </summary>
	public void disabelAllRings () {
		blue_fill.renderer.enabled = false;
		blue_ring_fix.renderer.enabled = false;
		blue_ring_indicator.renderer.enabled = false;
		blue_trail.renderer.enabled = false;
		
		red_fill.renderer.enabled = false;
		red_ring_fix.renderer.enabled = false;
		red_ring_indicator.renderer.enabled = false;
		red_trail.renderer.enabled = false;
	}

	/// <summary>
	/// Below boost_at, the indicator rings scale to zero and the fill grows from 0.4 to 1.0: with
	/// boost_at 150 and 75 batteries, fillpercent is 50 and the size is 0.7. At or above, the fill
	/// is full, tier is batteries / boost_at, and the remainder sizes the indicator: 225 gives tier
	/// 1 and a 0.7 ring.
	/// </summary>
	public void change_halo_size () {
		if (batteries < boost_at) {
			blue_ring_indicator.transform.localScale = new Vector3(0, 0, 0);
			red_ring_indicator.transform.localScale = new Vector3(0, 0, 0);
			
			fillpercent = 100/boost_at * batteries;
			newsize = 0.4f + 0.6f*(fillpercent/100);
			blue_fill.transform.localScale = new Vector3(newsize, newsize, newsize);
			red_fill.transform.localScale = new Vector3(newsize, newsize, newsize);
			tier = 0;
		}
		if (batteries >= boost_at) {
			
			// Turns on the swipe hint once and replays its animation after 1 s and 2 s.
			if (!swipeIndicator.gameObject.active) {
				swipeIndicator.gameObject.SetActive(true);
				Invoke("replaySwipe", 1.0f);
				Invoke("replaySwipe", 2.0f);
			}
			
			
			// At an exact multiple of boost_at, both boost labels grow to 1.5 and shrink back
			// after 0.75 s.
			if (batteries%boost_at == 0) {
				MS.Menus[0].Buttons[3].textSize = 1.5f;
				MS.Menus[0].Buttons[4].textSize = 1.5f;
				Invoke("resetBoostLabel", 0.75f);
			}
			
			blue_fill.transform.localScale = new Vector3(1, 1, 1);
			red_fill.transform.localScale = new Vector3(1, 1, 1);
			
			tier = batteries / boost_at;
			fillpercent = 100/boost_at * (batteries - (boost_at*(int)tier));
			
			newsize = 0.4f + 0.6f*(fillpercent/100);
			
			blue_ring_indicator.transform.localScale = new Vector3(newsize, newsize, newsize);
			red_ring_indicator.transform.localScale = new Vector3(newsize, newsize, newsize);
		}
		// The label uses the whole tier, so 1.5 shows "BOOST X 1"; below the threshold it shows 0.
		MS.Menus[0].Buttons[3].ButtonName = "BOOST X " + (int)tier;
		MS.Menus[0].Buttons[4].ButtonName = "BOOST X " + (int)tier;
	}
	
	void resetBoostLabel () {
		MS.Menus[0].Buttons[3].textSize = 1.25f;
		MS.Menus[0].Buttons[4].textSize = 1.25f;
	}
	
	void boostReadyBlink () {
		blinks = 0;
		blinkStart();
	}
	/// <summary>
	/// Trace: blinks 0 shows a 0.1 s blink and schedules a repeat; the repeat at 0.2 s blinks
	/// again, raises blinks to 2, cancels the pending call and resets the counter, so there are two
	/// blinks.
	/// </summary>
	void blinkStart () {
		if (blinks <= 1) {
			if (polarity) {
				magentaBlink.gameObject.SetActive(true);
				Invoke("resetMagentaBlink", 0.1f);
			}
			else {
				cyanBlink.gameObject.SetActive(true);
				Invoke("resetCyanBlink", 0.1f);
			}
			Invoke("blinkStart", 0.2f);
		}
		
		blinks++;
		
		if (blinks > 1) {
			CancelInvoke("blinkStart");
			blinks = 0;
		}
	}
	
	void resetCyanBlink () {
		cyanBlink.gameObject.SetActive(false);
	}
	
	void resetMagentaBlink () {
		magentaBlink.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Hides both blink sprites by scaling them to zero.
	/// </summary>
	void resetBlink () {
		magentaBlink.transform.localScale = new Vector3(0, 0, 0);
		cyanBlink.transform.localScale = new Vector3(0, 0, 0);
		blink = false;
	}
	
	void replaySwipe () {
		swipeIndicator.GetComponent<Animator>().Play("swipeIndicator");
	}
}
