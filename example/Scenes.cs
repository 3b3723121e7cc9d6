/*
 * Registers the builders for the game's scenes and, when a scene loads, creates its objects with
 * make, adds colliders, sounds and the game's scripts, and fills their public fields with
 * placeholder assets. The game scene wires its scripts to one another directly: the sound managers
 * to the menu, and the wall spawner to the player, destroyer, parallax layers and glow and back
 * again. Wall modules and background pieces are built once and turned into prefabs that the
 * spawners copy.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The game's six scenes in build order, with the objects and the values that their scripts read.
// Textures are blank placeholders; sound clips are named placeholders with a length.
public static class Scenes
{
	public static void Register()
	{
		// Registration order is the build order the engine indexes by, so intro is level 0 and
		// GameScene is level 2; moving a line changes every level number.
		Engine.AddScene("intro", intro);
		Engine.AddScene("firstrun", firstrun);
		Engine.AddScene("GameScene", game);
		Engine.AddScene("promo", promo);
		Engine.AddScene("easteregg", easteregg);
		Engine.AddScene("news", news);
	}

	/// <summary>
	/// Textures carry only a name and a size, 64 by 16 unless given; the full-screen ones are 720
	/// by 1280.
	/// </summary>
	static Texture2D texture(string name, int width = 64, int height = 16) { return new Texture2D(width, height) { name = name }; }
	static AudioClip clip(string name, float length = 1) { return new AudioClip { name = name, length = length }; }

	/// <summary>
	/// x and y are offsets from the parent's position at creation, or from the origin without a
	/// parent, and z comes from the parent; for example, a node at the origin puts the plus wall at
	/// (5, 0, 0).
	/// </summary>
	static GameObject make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = (parent != null ? parent.transform.position : Vector3.zero) + new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A trigger box reports overlaps instead of blocking: the walls and the electro obstacle are
	/// solid, while the module trigger, the hazard and the destroyer are triggers.
	/// </summary>
	static void box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(width, height);
		collider.isTrigger = trigger;
	}

	/// <summary>
	/// The clip has the default length of one second; every caller here ignores the returned
	/// source.
	/// </summary>
	static AudioSource sound(GameObject go, string clipName)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip(clipName);
		return source;
	}

	// every AudioClip field of a sound manager, named after the field
	static void clips(Object manager, float length)
	{
		// The type test is exact, so only public fields declared as AudioClip are filled; private
		// fields and lists of clips stay empty.
		foreach (FieldInfo f in manager.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(manager, clip(f.Name, length));
	}

	static void intro()
	{
		intro logos = make("intro").AddComponent<intro>();
		logos.garnebexLogo = texture("studio logo", 720, 1280);
		logos.magnetoidLogo = texture("magnetoid logo", 720, 1280);
		logos.fadeOutTimer = 1;
	}

	static void firstrun()
	{
		// The disclaimer, promo and easter egg scenes each add an AmbientSound object; the intro
		// and news scenes have none.
		sound(make("AmbientSound"), "ambient");
		firstRun disclaimer = make("firstrun").AddComponent<firstRun>();
		disclaimer.disclaimer = texture("how to play", 720, 1280);
		disclaimer.fadeOutTimer = 1;
	}

	static void promo()
	{
		sound(make("AmbientSound"), "ambient");
		promoScript promo = make("promo").AddComponent<promoScript>();
		promo.promoTextures = new List<Texture2D> { texture("promo 1", 720, 1280), texture("promo 2", 720, 1280) };
		promo.linkBox = texture("link box");
		promo.fadeOutTimer = 1;
		// The button spans x 160 to 560 and y 1000 to 1120, centred on x 360, which is half the
		// width of the 720-wide promo textures.
		promo.buttonRect = new Rect(160, 1000, 400, 120);
	}

	static void easteregg()
	{
		sound(make("AmbientSound"), "ambient");
		easterEggScript egg = make("easteregg").AddComponent<easterEggScript>();
		egg.easterEgg = texture("easter egg", 720, 1280);
		egg.fadeOutTimer = 1;
	}

	static void news()
	{
		newsScript page = make("news").AddComponent<newsScript>();
		page.news = texture("news", 720, 1280);
		page.fadeOutTimer = 1;
	}

	// a row of batteries along a wall, where the player rolls
	static void batteries(GameObject node, float x)
	{
		// Ten batteries sit at y offsets 8, 10, up to 26 from the module's centre, i = 9 giving 8
		// + 18 = 26; x is -4 or 4, half a unit inside the wall faces at 4.5.
		for (int i = 0; i < 10; i++)
		{
			GameObject battery = make("battery", x, 8 + 2 * i, node);
			CircleCollider2D collider = battery.AddComponent<CircleCollider2D>();
			collider.radius = 0.3f;
			collider.isTrigger = true;
			battery.AddComponent<batteryPickUp>();
		}
	}

	// a wall module: two walls and the trigger between them, 60 high; an electro obstacle with its hum on the plus
	// wall, or a hazard there, or batteries along the minus wall (and the plus wall: both)
	static Transform module(string name, bool electro, int rows = 1, bool hazard = false)
	{
		GameObject node = make(name);
		// The walls sit at x -5 and 5 and are 1 wide, so their inner faces are at -4.5 and 4.5: a
		// 9-unit gap that the trigger box and player.widthBetweenWalls both match.
		box(make("minus wall", -5, 0, node, "minusWall"), 1, 60, false);
		box(make("plus wall", 5, 0, node, "plusWall"), 1, 60, false);
		GameObject between = make("trigger", 0, 0, node);
		box(between, 9, 60, true);
		between.AddComponent<module_with_trigger>();
		if (electro)
		{
			// The obstacle spans x 3.9 to 4.5, flush with the plus wall's inner face, and is
			// solid; the hazard below is the same box but a trigger with playerDeathOnEnter.
			GameObject obstacle = make("electro", 4.2f, 0, node, "electro");
			box(obstacle, 0.6f, 4, false);
			sound(make("electro hum", 0, 0, obstacle, "electroSound"), "electro hum");
		}
		else if (hazard)
		{
			GameObject trap = make("hazard", 4.2f, 0, node);
			box(trap, 0.6f, 4, true);
			trap.AddComponent<playerDeathOnEnter>();
		}
		else if (rows > 0) batteries(node, -4);
		// Traced: the plain module (rows 1) gets batteries at -4 only, and the bonus module (rows
		// 2) gets them at -4 and 4. The base and hazard modules (rows 0) get none, and an electro
		// module gets none because the else chain stops at the obstacle.
		if (rows > 1) batteries(node, 4);
		return node.transform;
	}

	/// <summary>
	/// Engine.Prefab takes the object out of the scene's list, so only Instantiate's copies of
	/// these empty objects take part in a frame.
	/// </summary>
	static Transform prefab(string name) { return Engine.Prefab(make(name)).transform; }

	static Transform sprite(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = make(name, 0, 0, parent);
		go.AddComponent<SpriteRenderer>().enabled = false;
		go.SetActive(active);
		return go.transform;
	}

	static Transform animated(string name, bool active = true)
	{
		Transform t = sprite(name, null, active);
		t.gameObject.AddComponent<Animator>();
		return t;
	}

	/// <summary>
	/// Every button gets text size 1.25 and white text; the size is 40 unless given, 20 for the
	/// small buttons and 0 for the arrows and the popup.
	/// </summary>
	static MenuControlScript.ButtonType button(string label, string function, float x, float y, float size = 40)
	{
		return new MenuControlScript.ButtonType { ButtonName = label, FunctionName = function, x = x, y = y, Size = size, textSize = 1.25f, fontColor = new Color(1, 1, 1, 1) };
	}

	static MenuControlScript.Menu menu(string name, MenuControlScript.MenuState state, Texture2D texture, params MenuControlScript.ButtonType[] buttons)
	{
		// This assignment compiles only because ButtonType is a class, so each button object
		// itself receives the shared texture before being copied into the list.
		foreach (MenuControlScript.ButtonType b in buttons) b.texture = texture;
		return new MenuControlScript.Menu { Name = name, thisState = state, fontColor = new Color(1, 1, 1, 1), textAnchor = TextAnchor.MiddleCenter, Buttons = new List<MenuControlScript.ButtonType>(buttons) };
	}

	static List<MenuControlScript.Menu> menus()
	{
		Texture2D t = texture("button");
		// The HUD menu has the closed state, the one in which AnimationObjectStrafe lets
		// background animations drift.
		return new List<MenuControlScript.Menu> {
			menu("HUD", MenuControlScript.MenuState.closed, t,
				button("GET READY", "", 0, -2), button("0M", "", 1.5f, -4.6f), button("0M", "", 1.5f, -4.6f),
				button("BOOST X 0", "", -1.5f, -4.6f), button("BOOST X 0", "", -1.5f, -4.6f),
				button("TAP TO START", "", 0, 2), button("TAP TO START", "", 0, 2)),
			menu("Main", MenuControlScript.MenuState.main, t,
				button("PLAY", "continueGame", 0, -2), button("OPTIONS", "openOptionMenu", 0, -1),
				button("HIGHSCORE", "openScoreMenu", 0, 0), button("CREDITS", "openCreditMenu", 0, 1),
				button("EXAMPLE STUDIO", "openBrowser", 0, 3.3f), button("", "", 0, 4.6f),
				button("HOW TO", "showHowTo", -1.4f, 2, 20), button("NEWS", "showNews", 1.4f, 2, 20)),
			menu("Options", MenuControlScript.MenuState.option, t,
				button("OPTIONS", "", 0, -4.2f), button("SOUND", "", 0, -3), button("MUSIC", "", 0, -2),
				button("RESET", "resetAchievement", 0, -0.9f), button("", "", 0, 3.6f), button("", "", 0, 3.6f),
				button("BACK", "restartLevel", 0, 4), button("", "", 0, 3.6f), button("", "", 0, 4.6f),
				button("GAME MODE", "", 0, 0.2f), button("<", "changeGameModePrev", -1.8f, 1.1f, 0),
				button("NORMAL", "", 0, 1.1f), button(">", "changeGameModeNext", 1.8f, 1.1f, 0),
				button("ENTER PROMO CODE", "enterPromoCode", 0, 2.1f), button("UNLOCKED", "popupTouch", 0, 3, 0)),
			menu("Credits", MenuControlScript.MenuState.credit, t,
				button("CREDITS", "", 0, -4.4f, 20), button("GAME DESIGN", "", 0, -3.8f, 20),
				button("JANE DOE", "creditsNameClick", 0, -3.3f, 20), button("PROGRAMMING", "", 0, -2.7f, 20),
				button("JOHN ROE", "", 0, -2.2f, 20), button("ART", "", 0, -1.6f, 20), button("ALEX POE", "", 0, -1.1f, 20),
				button("MUSIC AND SOUND", "", 0, -0.5f, 20), button("SAM LOE", "", 0, 0, 20),
				button("THANKS TO", "", 0, 0.6f, 20), button("EVERY PLAYER", "", 0, 1.1f, 20), button("FOLLOW US", "", 0, 1.7f, 20),
				button("FACEBOOK", "clickFacebook", -1.8f, 2.4f, 20), button("GOOGLE+", "clickGoogle", 0, 2.4f, 20),
				button("TWITTER", "clickTwitter", 1.8f, 2.4f, 20), button("BACK", "restartLevel", 0, 4),
				button("", "", 0, 3.3f, 20), button("", "", 0, 4.6f, 20)),
			menu("Death", MenuControlScript.MenuState.death, t,
				button("GAME OVER", "", 0, -4.2f), button("", "", 0, 0), button("", "", 0, 0), button("", "", 0, 0),
				button("", "", 0, 0), button("", "", 0, 0), button("", "", 0, 0), button("", "", 0, 0),
				button("", "", 0, 0), button("", "", 0, 0), button("BACK", "restartLevel", 0, 4.1f),
				button("PLAY AGAIN", "playAgain", 0, 3.3f), button("", "", 0, 4.7f, 20),
				button("", "", 0, -2.6f, 20), button("", "", 0, -3.2f, 20)),
			menu("Highscore", MenuControlScript.MenuState.highscore, t,
				button("HIGHSCORE", "", 0, -4.2f), button("MAX HEIGHT", "", 0, -3.4f), button("", "", 0, -2.7f),
				button("", "", 0, 0), button("BACK", "restartLevel", 0, 4), button("", "", 0, 0), button("", "", 0, 4.6f, 20)),
		};
	}

	static void game()
	{
		// This object must be named SoundManager, because batteryPickUp finds it by that name in
		// Start.
		GameObject soundManager = make("SoundManager");
		sound(soundManager, "sfx");
		SoundManagerScript sfx = soundManager.AddComponent<SoundManagerScript>();
		clips(sfx, 1);
		sfx.touchFeedbackVolume = 1;
		GameObject musicManager = make("SoundManagerMusic");
		sound(musicManager, "music");
		SoundManagerMusicScript music = musicManager.AddComponent<SoundManagerMusicScript>();
		clips(music, 8);
		music.maxVol = 1;
		GameObject roll = make("SoundManagerRoll");
		sound(roll, "onWall roll");
		roll.AddComponent<SoundManagerRoll>();
		sound(make("AmbientSound"), "ambient");

		// Camera.main looks up the MainCamera tag; the menu and AchievementXML share this object
		// with the camera.
		GameObject camera = make("Main Camera", 0, 0, null, "MainCamera");
		camera.AddComponent<Camera>();
		MenuControlScript menu = camera.AddComponent<MenuControlScript>();
		AchievementXML achievements = camera.AddComponent<AchievementXML>();
		menu.SME = sfx;
		menu.Menus = menus();
		menu.gameversion = "v1.0.0";
		menu.targetButtonAlpha = 0.5f;
		menu.buttonAlphaResettimer = 0.2f;
		menu.backgroundTex = texture("menu background", 720, 1280);
		menu.lockedAchievement = texture("locked achievement");
		menu.sliderThumb = menu.sliderBar = menu.verticalSliderThumb = menu.verticalSliderBar = texture("slider");
		menu.acmSliderBarSize = menu.acmSliderThumbSize = menu.optionsSliderBarSize = menu.optionsSliderThumbSize = 20;
		menu.acmSliderBarWidth = menu.acmSliderThumbWidth = menu.optionsSliderBarWidth = menu.optionsSliderThumbWidth = 200;
		menu.sliderRatio = menu.thumbRatio = 1;
		menu.acmColorTitle = new Color(0.99f, 0.99f, 0.52f, 1);
		menu.acmColorText = new Color(1, 1, 1, 1);
		menu.achivementMenuRect = new Rect(0, 0, 50, 40);
		menu.achivementImageRect = new Rect(0, 1.1f, 1.5f, 1.8f);
		menu.achivementTextRect = new Rect(1.2f, 1.1f, 5, 0.4f);
		menu.acmTextures = new List<Texture2D>();
		for (int i = 0; i < 5; i++) menu.acmTextures.Add(texture("achievement " + i));
		menu.menuScale = menu.scaleRatio = 1;
		menu.menuSlideSpeed = menu.menuFadeSpeed = 5;
		menu.fontRatio = 3;
		menu.bMenuOut = true;

		// DataMiningScript's Awake looks up the Player-tagged object, which is only made further
		// down; this works because the engine runs Awake after the whole builder has returned.
		make("Checking").AddComponent<DataMiningScript>();
		make("launch_pad", 0, -15).AddComponent<Animator>();

		GameObject levelNodes = make("_Level_Nodes");
		WallSpawnScript walls = levelNodes.AddComponent<WallSpawnScript>();
		// the lowest, an electro module below the player, stands on the nodeDestroyer: it goes, and the next is
		// spawned, when the walls first move
		Transform first = module("electro module", true);
		// A module is 60 tall, so at y -65 it spans -95 to -35, and its lower edge meets the top
		// of the destroyer's 10-high box at -100 + 5 = -95.
		first.position = new Vector3(0, -65, 0);
		first.parent = levelNodes.transform;
		walls.lastSpawn = module("module", false);
		// This module spans -50 to 10 and holds the player's start at -13.4.
		walls.lastSpawn.position = new Vector3(0, -20, 0);
		walls.lastSpawn.parent = levelNodes.transform;
		// Each spawnable kind is built in the scene and then made a prefab, which takes its whole
		// tree out of the scene.
		walls.nodes = new List<Transform> { Engine.Prefab(module("module", false)), Engine.Prefab(module("electro module", true)),
			Engine.Prefab(module("hazard module", false, 0, true)) };
		walls.baseModule = Engine.Prefab(module("base module", false, 0));
		walls.bonusModule = Engine.Prefab(module("bonus module", false, 2));
		walls.distanceSpawn = 60;
		walls.countdown = 1.5f;

		GameObject playerObject = make("Player", 0, -13.4f, null, "Player");
		playerObject.AddComponent<SpriteRenderer>().enabled = false;
		playerObject.AddComponent<Rigidbody2D>();
		playerObject.AddComponent<CircleCollider2D>().radius = 0.5f;
		PlayerScript player = playerObject.AddComponent<PlayerScript>();
		player.blue_ring_fix = sprite("blue ring fix", playerObject);
		player.blue_ring_indicator = sprite("blue ring indicator", playerObject);
		player.blue_fill = sprite("blue fill", playerObject);
		player.blue_trail = sprite("blue trail", playerObject);
		player.red_ring_fix = sprite("red ring fix", playerObject);
		player.red_ring_indicator = sprite("red ring indicator", playerObject);
		player.red_fill = sprite("red fill", playerObject);
		player.red_trail = sprite("red trail", playerObject);
		// This trigger keeps the Untagged tag from make, so batteryPickUp, which reacts only to
		// the Player tag, ignores it and counts the player's own collider instead.
		CircleCollider2D light = make("light", 0, 0, playerObject).AddComponent<CircleCollider2D>();
		light.radius = 0.3f;
		light.isTrigger = true;
		// The blink and beam sprites have no parent, so they do not move with the player, and they
		// start inactive.
		player.cyanBlink = sprite("cyan blink", null, false);
		player.magentaBlink = sprite("magenta blink", null, false);
		player.cyanBoostBeam = sprite("cyan boost beam", null, false);
		player.magentaBoostBeam = sprite("magenta boost beam", null, false);
		player.swipeIndicator = animated("swipe indicator", false);
		player.wallHitAnimation = animated("wall hit");
		player.boostBg = prefab("boost background");
		player.boostFg = prefab("boost foreground");
		player.deathExplosionEffect = prefab("explosion");
		player.deathElectroEffect = prefab("electro death");
		player.RedStateSprite = new Sprite { name = "red player" };
		// The player and the spawner hold each other: WS and WSS both point at the spawner, and
		// walls.PS below points back.
		player.WS = player.WSS = walls;
		player.moveSpeed = 10;
		player.maxMagneticPower = 5;
		player.rotSpeed = 1;
		// DataMiningScript counts each boost as boost_at batteries, so 3 held batteries and 2
		// boosts add 3 + 2 * 10 = 23 to the total.
		player.boost_at = 10;
		player.widthBetweenWalls = 9;
		walls.PS = player;

		GameObject destroyer = make("nodeDestroyer", 0, -100);
		box(destroyer, 20, 10, true);
		// In Unity a trigger contact needs a Rigidbody2D on one of the two colliders; the modules
		// have none, so the destroyer carries a kinematic one, which gravity does not move.
		destroyer.AddComponent<Rigidbody2D>().isKinematic = true;
		destroyer.AddComponent<nodeDestroyer>().WS = walls;

		ParallaxBg1 bg1 = make("Backgrond 1").AddComponent<ParallaxBg1>();
		bg1.background1Prefabs = new List<Transform> { prefab("background 1") };
		// Each parallax layer starts from a scene instance named like its first prefab and gets
		// the spawner as its level.
		bg1.lastSpawn = make("background 1", 0, 0, bg1.gameObject).transform;
		bg1.level = walls;
		ParallaxBg2 bg2 = make("Backgrond 2").AddComponent<ParallaxBg2>();
		bg2.background2Prefabs = new List<Transform> { prefab("background 2a"), prefab("background 2b") };
		bg2.lastSpawn = make("background 2a", 0, 0, bg2.gameObject).transform;
		bg2.level = walls;
		ParallaxAnimationStatics statics = make("BgAnimations2").AddComponent<ParallaxAnimationStatics>();
		statics.animationPrefabsBig = new List<Transform> { prefab("big animation") };
		statics.animationPrefabsMiddle = new List<Transform> { prefab("middle animation") };
		statics.animationPrefabsSmall = new List<Transform> { prefab("small animation") };
		statics.level = walls;
		ParallaxAnimations animations = make("BgAnimations").AddComponent<ParallaxAnimations>();
		animations.animationPrefabs = new List<Transform> { prefab("animation") };
		animations.level = walls;
		animations.menu = menu;
		animations.bActive = true;
		ParallaxScript foreground = make("Foreground").AddComponent<ParallaxScript>();
		foreground.foregroundPrefabs = new List<Transform> { prefab("foreground") };
		foreground.level = walls;
		foreground.bActive = true;
		glowController glow = make("glow").AddComponent<glowController>();
		glow.blueEffect = animated("blue glow");
		glow.redEffect = animated("red glow");
		glow.player = playerObject.transform;
		glow.WS = walls;
		// This object's name matches the tag on each electro hum, but the object itself keeps the
		// Untagged tag.
		make("electroSound").AddComponent<electroSoundScript>();
		walls.PBG1 = bg1;
		walls.PBG2 = bg2;
		walls.PAS = statics;
		walls.PA = animations;
		walls.GC = glow;
	}
}
