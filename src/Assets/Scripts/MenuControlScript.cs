/*
 * Draws and drives every menu screen of the game with Unity's immediate-mode GUI, and keeps one
 * instance alive across scene reloads. The Menus list is indexed by position: 0 is the in-game
 * overlay, 1 main, 2 options, 3 credits, 4 death and 5 highscore/achievements, as the open methods
 * below show. Update slides the menu panel with menuX, fades each Menu's tran toward visible or
 * hidden from CurrentMenuState and bActive, and reads keys and touches. OnGUI draws whatever has
 * bRender set, and a click calls the button's FunctionName through Invoke, so the handler methods
 * are reached by name from inspector data. Volumes, game mode, unlock flags and achievements are
 * read from and written to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MenuControlScript : MonoBehaviour
{

    /// <summary>
    /// Copied into the version label button of menus 1 to 5 in both Awake and Start.
    /// </summary>
    public string gameversion;

    //FOR BUTTON LEAK PREVENTION
    public float targetButtonAlpha;
    public float buttonAlphaResettimer;

	/// <summary>
	/// Start looks these five scene references up by GameObject name only when the inspector left
	/// them unassigned.
	/// </summary>
	public ParallaxBg1 PBg1;
	public ParallaxBg2 PBg2;
	public ParallaxAnimationStatics PBg3;
	public WallSpawnScript WSS;
	public PlayerScript PS;
	/// <summary>
	/// The sound references are looked up again in Start and after every GameScene load, because
	/// reloading the scene creates new sound objects.
	/// </summary>
	public SoundManagerScript SME;
	public SoundManagerMusicScript SMM;
	public SoundManagerRoll SMR;
	public AudioSource SMA;

    //--------------ADDED FOR ACHIEVEMENTS----------------
    public Texture2D lockedAchievement;
    public Texture2D sliderThumb;
    public Texture2D sliderBar;    
    public Texture2D verticalSliderThumb;
    public Texture2D verticalSliderBar;

    //Vertical scrollbar settings
    public int acmSliderBarSize;
    public int acmSliderBarWidth;
    public int acmSliderThumbSize;
    public int acmSliderThumbWidth;

    //fontcolors for achievements
    public Color acmColorTitle;
    public Color acmColorText;

    //options scrollbar
    public int optionsSliderBarSize;
    public int optionsSliderBarWidth;
    public int optionsSliderThumbSize;
    public int optionsSliderThumbWidth;

    //Sliderratios
    public float sliderRatio;
    public float thumbRatio;

    //------------END------------------------------------

    public float menuX;
    public float menuY;
    /// <summary>
    /// The background's drawn size is its texture size * menuScale * Screen.height / 10000; a 1000
    /// px wide texture with menuScale 5 on a 720 px screen gives 360 px.
    /// </summary>
    public float menuScale;
    public float menuSlideSpeed;
    public Texture2D backgroundTex;

    public string version;

    /// <summary>
    /// Lerp rate for the menuX slide; menuSlideSpeed is the rate used for the tran fade.
    /// </summary>
    public float menuFadeSpeed;

    /// <summary>
    /// OnGUI sets the base font size to fontRatio * Screen.height / 100 on every call, e.g. 5 on a
    /// 720 px screen gives 36.
    /// </summary>
    public float fontRatio;
    public float scaleRatio;

	/// <summary>
	/// Found by name the first time firstStartFunction runs.
	/// </summary>
	private Animator launchpad;
	/// <summary>
	/// Set by continueGame and playAgain and cleared when a tap or space starts the run. While it
	/// is set in the closed state, the overlay shows the start prompt and Update accepts start
	/// input.
	/// </summary>
	private bool bTapToStart = false;
	public float tapSize;

	/// <summary>
	/// True for five seconds after startingLaunch, and Update ignores start input during that time.
	/// </summary>
	private bool bLaunchingPlayer;
    
	/// <summary>
	/// True slides the menu panel in toward menuX 0; false slides it out to the left.
	/// </summary>
	public bool bMenuOut;
	/// <summary>
	/// Becomes true only once menuX has reached 0. Until then Update fades in no menu other than
	/// index 0.
	/// </summary>
	private bool bMenuActive;
    /// <summary>
    /// Lets the closed state clear the start prompt only once, not on every OnGUI call.
    /// </summary>
    private bool displayTapToStart = true;

    /// <summary>
    /// Set by playAgain and cleared by restartLevel just before the scene reloads.
    /// </summary>
    public bool bOpenMenuOnRestart = false;
    /// <summary>
    /// One style shared by all drawing. Alignment, colour and font are overwritten per menu and per
    /// button, and the font size is put back after each button.
    /// </summary>
    GUIStyle myStyle = new GUIStyle();

    /// <summary>
    /// While true, startGame also runs firstStartFunction.
    /// </summary>
    private bool bFirstStart = true;

    //--------------ADDED FOR ACHIEVEMENTS----------------

    [System.Serializable]
    public class achievementBar
    {
        public Texture2D texture;
        public string text1;
        public string text2;
        public bool acmReached;
    }

    /// <summary>
    /// Background rect size and centred x, computed once in Start from the screen size at that
    /// moment.
    /// </summary>
    private float w;
    private float h;
    private float x;
    private float y;

    /// <summary>
    /// Size of one achievement row image, derived from achivRealSize and achivementImageRect inside
    /// OnGUI.
    /// </summary>
    private float acmH;
    private float acmW;

    /// <summary>
    /// Set when the promo keyboard opens and cleared before the typed text is checked, so each
    /// entry is checked once.
    /// </summary>
    private bool promoKeyboardOpened = false;
    /// <summary>
    /// One scroll position shared by the highscore and death achievement views.
    /// </summary>
    public Vector2 scrollPosition = Vector2.zero;
    #region newly introduced rects n vars
    //main achievment rect
    public Rect achivementMenuRect;
    /// <summary>
    /// width and height are tenths of achivRealSize and give acmW and acmH. x multiplies acmW to
    /// place the image, and y multiplies acmH to give the step between rows.
    /// </summary>
    public Rect achivementImageRect;
    /// <summary>
    /// Position and size of the two text lines in each row, as multiples of acmW and acmH.
    /// </summary>
    public Rect achivementTextRect;
    /// <summary>
    /// Pixel rect of the achievement scroll view, rebuilt every frame in Update while a menu that
    /// uses it is shown.
    /// </summary>
    Rect achivRealSize;
    private TouchScreenKeyboard keyboard;

    #endregion
    #region existing lists 
    /// <summary>
    /// Indexed in parallel with acmManager.myData.Achievements: entry m is the image for
    /// achievement m.
    /// </summary>
    public List<Texture2D> acmTextures;

    //manager object
    public AchievementXML acmManager;

    //datamining object
    public DataMiningScript dataminer;

    #endregion
    #region GameModes
    //GAME MODES AND THEIR BOOLS
    private int gamemmode;
    private bool gamemodesUnlocked;
    #endregion

    //--------------END OF----------------------
    #region "enum & classes"
    [System.Serializable]
    public enum MenuState
    {
        /// <summary>
        /// Each Menu carries one of these as thisState. Update fades in only menus whose thisState
        /// equals CurrentMenuState.
        /// </summary>
        closed,
        main,
        option,
        credit,
        death,
		highscore
    }
    /// <summary>
    /// Offsets x and y are in tenths of screen height from the screen centre. Size scales the
    /// texture. FunctionName is the method on this component that a click invokes. An empty
    /// FunctionName or a Size of 0 leaves the button for display only.
    /// </summary>
    [System.Serializable]
	public class ButtonType{
		public float x;
		public float y;
		public float Size;
		public string ButtonName;
		public string FunctionName;
		public Texture2D texture;
		public float textSize;
		public Color fontColor;
		/// <summary>
		/// Multiplies the height only, so a button can be stretched vertically without changing its
		/// width.
		/// </summary>
		public float buttonSizeRatio = 1;
		public TextAnchor textAnchor = TextAnchor.MiddleCenter;
	}
	/// <summary>
	/// tran is the alpha used when the menu is drawn. bActive means the menu is wanted, and bRender
	/// means OnGUI draws it. Update moves bRender and tran from bActive.
	/// </summary>
	[System.Serializable]
	public class Menu{
		public string Name;
		public MenuState thisState;
		public float tran;
		public Font font;
		public Color fontColor;
		public bool bActive;
		public bool bRender;
		public TextAnchor textAnchor;
		public List<ButtonType> Buttons;
	}
    #endregion

	/// <summary>
	/// Selects which menu Update fades in. Update also branches on it for input, and OnGUI for the
	/// start prompt.
	/// </summary>
	public MenuState CurrentMenuState;

	/// <summary>
	/// Positions in this list are fixed: the methods below address menus and buttons by index, so
	/// reordering them in the inspector breaks those lookups.
	/// </summary>
	public List<Menu> Menus;
    [System.NonSerialized]
    public int timesPlayedBeforeNews = 5;

    //Singleton stuff
    private static MenuControlScript instance = null;
    /// <summary>
    /// Set by the first instance to run Awake. Later copies destroy themselves.
    /// </summary>
    public static MenuControlScript Instance
    {
        get
        {
            return instance;
        }
    }

	/// <summary>
	/// The object survives scene loads, so this runs after every LoadLevel. In GameScene it finds
	/// the new sound and data objects and clears the score and boost labels on overlay buttons 1 to
	/// 4. A targetFrameRate of -1 leaves the rate to the platform default.
	/// </summary>
	void OnLevelWasLoaded( int i)
	{
		if(Application.loadedLevelName.Equals("GameScene"))
		{
			SME = GameObject.Find("SoundManager").GetComponent<SoundManagerScript>();
            SMM = GameObject.Find("SoundManagerMusic").GetComponent<SoundManagerMusicScript>();
			SMR = GameObject.Find("SoundManagerRoll").GetComponent<SoundManagerRoll>();
            //BUTTONS STORING SCORE NEEDS A RESET
            Menus[0].Buttons[1].ButtonName = "0M";
            Menus[0].Buttons[2].ButtonName = "0M";
            Menus[0].Buttons[3].ButtonName = "BOOST X 0";
            Menus[0].Buttons[4].ButtonName = "BOOST X 0";
            dataminer = GameObject.Find("Checking").GetComponent<DataMiningScript>();
            Application.targetFrameRate = -1;
		}
		else
		{
			// Destroy takes effect at the end of the frame, so the lines below still run for this
			// call.
			Destroy(gameObject);
		}
		SMA = GameObject.Find("AmbientSound").GetComponent<AudioSource>();

		// GetInt returns 0 for a missing key, so only a stored 1 resumes the game. The flag is
		// reset first so the resume happens once.
		if(PlayerPrefs.GetInt("afterPromo") == 1)
		{
			PlayerPrefs.SetInt("afterPromo", 0);
			continueGame();
		}

   

	}

    /// <summary>
    /// The first instance opens the main menu, registers itself and survives scene loads. A later
    /// copy, such as one created by reloading the scene, destroys its own GameObject and calls
    /// continueGame before returning.
    /// </summary>
    void Awake()
    {
        //Singleton created
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            continueGame();
            return;
        }
        else
        {
            CurrentMenuState = MenuState.main;
            openMainMenu();
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            // Button indexes of the version label in each menu; they must match the inspector
            // data.
            Menus[1].Buttons[5].ButtonName = gameversion;
            Menus[2].Buttons[8].ButtonName = gameversion;
            Menus[3].Buttons[17].ButtonName = gameversion;
            Menus[5].Buttons[6].ButtonName = gameversion;
            Menus[4].Buttons[12].ButtonName = gameversion;
        }
    }

	// Use this for initialization
	void Start () {
		// Runs after Awake. It looks up the sound objects every time and the scene objects only
		// when unset, then sizes the background and sets the version and game-mode labels from
		// stored prefs.
		SME = GameObject.Find("SoundManager").GetComponent<SoundManagerScript>();
		SMM = GameObject.Find("SoundManagerMusic").GetComponent<SoundManagerMusicScript>();
		SMR = GameObject.Find("SoundManagerRoll").GetComponent<SoundManagerRoll>();
		SMA = GameObject.Find("AmbientSound").GetComponent<AudioSource>();
		
		
		if( !PBg1)
		{
			PBg1 = GameObject.Find("Backgrond 1").GetComponent<ParallaxBg1>();
		}
		if( !PBg2)
		{
			PBg2 = GameObject.Find("Backgrond 2").GetComponent<ParallaxBg2>();
		}
		if( !PBg3)
		{
			PBg3 = GameObject.Find("BgAnimations2").GetComponent<ParallaxAnimationStatics>();
		}
		if( !WSS)
		{
			WSS = GameObject.Find("_Level_Nodes").GetComponent<WallSpawnScript>();
		}
		if( !PS)
		{
			PS = GameObject.Find("Player").GetComponent<PlayerScript>();
		}
		if( !acmManager)
		{
			acmManager = GetComponent<AchievementXML>();
		}
        dataminer = GameObject.Find("Checking").GetComponent<DataMiningScript>();

		// Same scaling as menuScale: texture pixels * menuScale * Screen.height / 10000. x centres
		// the result horizontally.
		w = backgroundTex.width * menuScale * Screen.height/10000;
		h = backgroundTex.height * menuScale * Screen.height/10000;
		x = (Screen.width - w)/2;
        

        Menus[1].Buttons[5].ButtonName = gameversion;
        Menus[2].Buttons[8].ButtonName = gameversion;
        Menus[3].Buttons[17].ButtonName = gameversion;
        Menus[5].Buttons[6].ButtonName = gameversion;
        Menus[4].Buttons[12].ButtonName = gameversion;
        
        /*lets unlock things here*/
        gamemodesUnlocked = PlayerPrefsX.GetBool("GamescomUnlocked");
        gamemmode = PlayerPrefs.GetInt("GameMode");
        // A stored value outside 0..2 leaves the inspector label unchanged.
        switch (gamemmode)
        {
            case 0:
                {
                    Menus[2].Buttons[11].ButtonName = "NORMAL";
                }
                break;
            case 1:
                {
                    Menus[2].Buttons[11].ButtonName = "HARD";
                }
                break;
            case 2:
                {
                    Menus[2].Buttons[11].ButtonName = "INSANE";
                }
                break;
        }
    }

    /// <summary>
    /// Unity can call this several times per frame, once per GUI event. It draws the background,
    /// then every menu with bRender set at alpha tran, and after that the extra content of the
    /// options, highscore and death menus.
    /// </summary>
    void OnGUI()
    {

        myStyle.alignment = TextAnchor.MiddleCenter;
        // Base size for this call. Each button scales it by textSize and restores it afterwards,
        // so scaling never builds up across buttons.
        myStyle.fontSize = (int)(fontRatio * Screen.height / 100);

        //-------------ADDED FOR ACHIEVEMENTS-------------------
		GUI.DrawTexture( new Rect(x+menuX,menuY , w , h ), backgroundTex);


        for (int i = 0; i < Menus.Count; i++)
        {
            if (Menus[i].bRender)
            {
                myStyle.normal.textColor = Menus[i].fontColor;
                if (Menus[i].font != null) myStyle.font = Menus[i].font;
                Color c = GUI.color;
                c.a = Menus[i].tran;
                GUI.color = c;
                myStyle.alignment = Menus[i].textAnchor;
                for (int j = 0; j < Menus[i].Buttons.Count; j++)
                {
                    float posx, posy, sizex, sizey;

                        int originalfontsize = myStyle.fontSize;

                    
                        if (!Menus[i].Buttons[j].texture) print(i + "   " + j);
                        // Pixel size is Size * texture pixels * Screen.height * scaleRatio /
                        // 10000; Size 10, width 200, height 720 px and scaleRatio 1 gives 144 px.
                        sizex = Menus[i].Buttons[j].Size * Menus[i].Buttons[j].texture.width * Screen.height * scaleRatio / 10000;
                        sizey = Menus[i].Buttons[j].Size * Menus[i].Buttons[j].texture.height * Screen.height * scaleRatio / 10000 * Menus[i].Buttons[j].buttonSizeRatio;
                        if (myStyle.alignment != Menus[i].Buttons[j].textAnchor)
                        {
                            myStyle.alignment = Menus[i].Buttons[j].textAnchor;
                        }
                        myStyle.normal.textColor = Menus[i].Buttons[j].fontColor;
                        // Centred, then shifted by x tenths of screen height. On a 1280x720 screen
                        // with sizex 144 and x 2: (1280 - 144) / 2 + 720 * 2 / 10 = 568 + 144 =
                        // 712.
                        posx = (Screen.width - sizex) / 2 + Screen.height * Menus[i].Buttons[j].x / 10;
                        posy = (Screen.height - sizey) / 2 + Screen.height * Menus[i].Buttons[j].y / 10;
                        // Menu 0 is the in-game overlay and stays in place while the other menus
                        // slide with menuX.
                        if (i != 0) posx += menuX;
                        myStyle.fontSize = (int)(myStyle.fontSize * Menus[i].Buttons[j].textSize);
                        GUI.DrawTexture(new Rect(posx, menuY + posy, sizex, sizey), Menus[i].Buttons[j].texture, ScaleMode.ScaleToFit);
                        // An invisible button over the texture. Invoke with zero delay schedules
                        // the handler by name on this component instead of calling it inside the
                        // GUI pass.
                        if (Menus[i].Buttons[j].FunctionName != string.Empty && Menus[i].Buttons[j].Size > 0)
                        {
                            if (GUI.Button(new Rect(posx, menuY + posy, sizex, sizey), string.Empty, myStyle))
                            {
                                Invoke(Menus[i].Buttons[j].FunctionName, 0);
                            }
                        }
                        
                        // This block runs once for every button of the options menu on every GUI
                        // call. Only buttons 1 and 2 get sliders, but the skin, lock state and
                        // keyboard polling are redone each time.
                        if (i == 2)
                        {
                            GUI.skin.horizontalScrollbar.fixedHeight = optionsSliderBarSize * (sliderRatio * Screen.height / 1000);
                            GUI.skin.horizontalScrollbar.fixedWidth = optionsSliderBarWidth * (sliderRatio * Screen.height / 1000);
                            GUI.skin.horizontalScrollbarThumb.fixedHeight = optionsSliderThumbSize * (thumbRatio * Screen.height / 1000);
                            GUI.skin.horizontalScrollbarThumb.fixedWidth = optionsSliderThumbWidth * (thumbRatio * Screen.height / 1000);
                            GUI.skin.horizontalScrollbarThumb.normal.background = sliderThumb;
                            GUI.skin.horizontalScrollbar.normal.background = sliderBar;
                            
                            if (Menus[2].bRender)
                            {
                                if (j == 1)
                                {
                                    // Scrollbar with thumb size 0.05 over the range 0 to 1. The
                                    // sound-effect volume is copied to the roll and ambient
                                    // sources, and the pref is written only when the value differs
                                    // from the stored one.
                                    SME.audio.volume = GUI.HorizontalScrollbar(new Rect(posx, menuY + posy + 15, sizex, optionsSliderBarSize * (sliderRatio * Screen.height / 1000)), SME.audio.volume, 0.05f, 0.0f, 1.0f);
                                    SMR.audio.volume = SME.audio.volume;
                                    SMA.audio.volume = SME.audio.volume;
                                    if (SME.audio.volume != PlayerPrefs.GetFloat("sfx_volume"))
                                        PlayerPrefs.SetFloat("sfx_volume", SME.audio.volume);
                                }
                                if (j == 2)
                                {
                                    SMM.audio.volume = GUI.HorizontalScrollbar(new Rect(posx, menuY + posy + 15, sizex, optionsSliderBarSize * (sliderRatio * Screen.height / 1000)), SMM.audio.volume, 0.05f, 0.0f, 1.0f);
                                    // maxVol follows the slider, as well as the music source's
                                    // current volume.
                                    SMM.maxVol = SMM.audio.volume;
                                    if (SMM.audio.volume != PlayerPrefs.GetFloat("music_volume"))
                                        PlayerPrefs.SetFloat("music_volume", SMM.audio.volume);
                                }
                            }

                            //this is just for gamescom demo, no need to take care of
                            if (gamemodesUnlocked)
                            {
                                Menus[2].Buttons[9].fontColor = new Color(0.99f, 0.99f, 0.52f, 1);
                                Menus[2].Buttons[10].Size = 14;
                                Menus[2].Buttons[11].fontColor = new Color(0.99f, 0.99f, 0.52f, 1);
                                Menus[2].Buttons[12].Size = 14;
                                Menus[2].Buttons[13].fontColor = new Color(0.99f, 0.99f, 0.52f, 0);
                                Menus[2].Buttons[13].Size = 0;
                            }
                            else
                                 if (!gamemodesUnlocked)
                            {
                                Menus[2].Buttons[9].fontColor = new Color(0.99f, 0.99f, 0.52f, 0);
                                Menus[2].Buttons[10].Size = 0;
                                Menus[2].Buttons[11].fontColor = new Color(0.99f, 0.99f, 0.52f, 0);
                                Menus[2].Buttons[12].Size = 0;
                                Menus[2].Buttons[13].fontColor = new Color(0.99f, 0.99f, 0.52f, 1);
                            }

                            // Polls the on-screen keyboard opened by enterPromoCode. The flag is
                            // cleared first so the text is checked only once after the keyboard is
                            // done.
                            if (keyboard != null && keyboard.done && promoKeyboardOpened)
                            {
                                promoKeyboardOpened = false;
                                checkKeyboardForPromo();
                            }
                        }
                        GUI.Label(new Rect(posx, posy, sizex, sizey), Menus[i].Buttons[j].ButtonName, myStyle);
                        myStyle.fontSize = originalfontsize;

                    // Buttons 5 and 6 of the overlay show the start prompt while waiting for a
                    // tap. When the wait ends, the text is blanked once, guarded by
                    // displayTapToStart.
                    if (bTapToStart && i ==0  && CurrentMenuState == MenuState.closed)
                    {
                        Menus[0].Buttons[5].ButtonName = "TAP TO START";
                        Menus[0].Buttons[6].ButtonName = "TAP TO START";
                        displayTapToStart = true;
                    }
                    else
                        if (!bTapToStart && CurrentMenuState == MenuState.closed && displayTapToStart == true)
                        {
                            Menus[0].Buttons[5].ButtonName = string.Empty;
                            Menus[0].Buttons[6].ButtonName = string.Empty;
                            displayTapToStart = false;
                        }
                    myStyle.fontSize = originalfontsize;
                }
                //------------ACHIEVEMENT MENU-----------------------
				if(i == 5)
				{
                    //Display achievment
                    if (PlayerPrefs.HasKey("MaximumHeight"))
                    {
                        int maxheight = PlayerPrefs.GetInt("MaximumHeight");
                        // Digit grouping follows the current culture; 12345 renders as "12,345 M"
                        // with a comma separator.
                        Menus[5].Buttons[2].ButtonName = string.Format("{0:0,0.}", maxheight) + " M";
                    }
                    else
                    {
                        Menus[5].Buttons[2].ButtonName = "0 M";
                    }

#region Scroll Bar Assignment
                    // The vertical scrollbar look is set again here because GUI.skin is shared
                    // with the options sliders set earlier.
                    GUI.skin.scrollView.alignment = TextAnchor.MiddleLeft;
                    GUI.skin.verticalScrollbar.fixedHeight = (acmSliderBarSize * (sliderRatio * Screen.height / 1000));
					GUI.skin.verticalScrollbar.fixedWidth = (acmSliderBarWidth * (sliderRatio * Screen.height / 1000));                   
                    GUI.skin.verticalScrollbarThumb.fixedHeight = acmSliderThumbSize * (sliderRatio * Screen.height / 1000);
					GUI.skin.verticalScrollbarThumb.fixedWidth = acmSliderThumbWidth * (sliderRatio * Screen.height / 1000);
                    GUI.skin.verticalScrollbar.normal.background = verticalSliderBar;
                    GUI.skin.verticalScrollbarThumb.normal.background = verticalSliderThumb;
#endregion

					// Content height scales with screen height: 1200 on a 950 px screen, 600 on
					// 475 px. A width of 0 means no horizontal scrolling.
					float scrollViewHeight = 1200.0f*(Screen.height/950.0f);
                    scrollPosition = GUI.BeginScrollView(achivRealSize, scrollPosition, new Rect(0, 0, 0, scrollViewHeight));

                    myStyle.alignment = TextAnchor.MiddleLeft;

                    //introduced var j n init it with number >> if ...   j++; >> GUI.Draw...  at scrollRect.y * j
                    int j = 0;
                    // acmW and acmH are the achievement image size: tenths of the view size taken
                    // from achivementImageRect.
                    acmW = achivRealSize.width * achivementImageRect.width / 10;
                    acmH = achivRealSize.height * achivementImageRect.height / 10;
                    // Unlocked achievements are listed first, in list order. j counts the rows
                    // drawn, so each row sits at j * acmH * achivementImageRect.y, with the title
                    // at 0.2 and the description at 0.7 of acmH below the row.
                    for (int m = 0; m < acmManager.myData.Achievements.Count; m++)
                    {
                        if (PlayerPrefsX.GetBool(acmManager.myData.Achievements[m].name))
                        {                            

                            GUI.DrawTexture(new Rect(acmW * achivementImageRect.x, j * acmH * achivementImageRect.y, acmW, acmH), acmTextures[m]);
                            myStyle.normal.textColor = acmColorTitle;
                            string text1 = acmManager.myData.Achievements[m].string1[0];
							string text2 = acmManager.myData.Achievements[m].string2[0];
							if(acmManager.myData.Achievements[m].name.Equals("lbl_ach_total_gamer_head_25"))
							{
								// Tiered achievements show their stored tier: "tier" in the title
								// and "(x)" in the description are replaced by the saved count,
								// which reads as 0 when the key is missing.
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_gamer_head_25_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_gamer_head_25_tier").ToString());
							}
							if(acmManager.myData.Achievements[m].name.Equals("lbl_ach_total_death_head_27"))
							{
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_death_head_27_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_death_head_27_tier").ToString());
							}
							if(acmManager.myData.Achievements[m].name.Equals("lbl_ach_total_distance_head_29"))
							{
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_distance_head_29_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_distance_head_29_tier").ToString());
							}
							if(acmManager.myData.Achievements[m].name.Equals("lbl_ach_total_batteries_head_31"))
							{
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_batteries_head_31_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_batteries_head_31_tier").ToString());
							}

							GUI.Label(new Rect(acmW * achivementTextRect.x, (acmH *  (0.2f) + j * acmH * achivementTextRect.y), acmW * achivementTextRect.width, acmH * achivementTextRect.height), text1, myStyle);
                            myStyle.normal.textColor = acmColorText;
							GUI.Label(new Rect(acmW * achivementTextRect.x, (acmH * (0.7f) + j * acmH * achivementTextRect.y), acmW * achivementTextRect.width, acmH * achivementTextRect.height), text2, myStyle);
                            j++;                                                    
                        }
                    }
                    //drawing grey v2
					int k = j;
						for (int m = 0; m < acmManager.myData.Achievements.Count-k; m++)
                    {
                    
                            GUI.DrawTexture(new Rect(acmW * achivementImageRect.x, j * acmH * achivementImageRect.y, acmW * 8.75f, acmH*1.05f), lockedAchievement);
                            j++;
                       
                    }
					

						GUI.EndScrollView();

                }

                    
                    //-------------END OF ACHIEVEMENT MENU------------

               //-------------DEATH MENU ACHIEVEMENTS-------------------
                if (i == 4)
                {
                //Slider references
                GUI.skin.scrollView.alignment = TextAnchor.MiddleLeft;
                    // Same skin setup as the highscore view, because this menu also draws inside a
                    // scroll view.
                    GUI.skin.verticalScrollbar.fixedHeight = (acmSliderBarSize * (sliderRatio * Screen.height / 1000));
                    GUI.skin.verticalScrollbar.fixedWidth = (acmSliderBarWidth * (sliderRatio * Screen.height / 1000));
                    GUI.skin.verticalScrollbarThumb.fixedHeight = acmSliderThumbSize * (sliderRatio * Screen.height / 1000);
                    GUI.skin.verticalScrollbarThumb.fixedWidth = acmSliderThumbWidth * (sliderRatio * Screen.height / 1000);
                    GUI.skin.verticalScrollbar.normal.background = verticalSliderBar;
                    GUI.skin.verticalScrollbarThumb.normal.background = verticalSliderThumb;

                    //Display achievment
                    if (dataminer.newAchievements.Count > 0)
                    {
                        // The heading is singular for one new achievement and plural for more.
                        // Only two rows fit, so with 5 new ones the footer reads "AND 3 OTHER
                        // ACHIEVEMENTS".
                        Menus[4].Buttons[14].ButtonName = "ACHIEVEMENT UNLOCKED:";
                        if(dataminer.newAchievements.Count > 1)
                        {
                        Menus[4].Buttons[14].ButtonName = "ACHIEVEMENTS UNLOCKED:";
                        }
                        if (dataminer.newAchievements.Count > 2)
                        {
                            Menus[4].Buttons[13].ButtonName = "AND " + (dataminer.newAchievements.Count-2).ToString() + " OTHER ACHIEVEMENTS";
                        }
                        else
                        { Menus[4].Buttons[13].ButtonName =  string.Empty; }
                    }
                else //no new achievments
                    {
                        Menus[4].Buttons[14].ButtonName = string.Empty;
                        Menus[4].Buttons[13].ButtonName = string.Empty;
                    }
                
                    // An empty content rect, so the view only clips the rows to achivRealSize.
                    scrollPosition = GUI.BeginScrollView(achivRealSize, scrollPosition, new Rect(0, 0, 0, 0));

                    myStyle.alignment = TextAnchor.MiddleLeft;

                    //introduced var j n init it with number >> if ...   j++; >> GUI.Draw...  at scrollRect.y * j
                    int j = 0;
                    // Lists newly earned achievements in the manager's order, with the same image,
                    // title, description and tier substitution as the highscore view.
                    for (int i2 = 0; i2 < acmManager.myData.Achievements.Count; i2++)
                               {
                        if (dataminer.newAchievements.Contains(acmManager.myData.Achievements[i2].name))
                        {
                            acmW = achivRealSize.width * achivementImageRect.width / 10;
                            acmH = achivRealSize.height * achivementImageRect.height / 10;
                            GUI.DrawTexture(new Rect(acmW * achivementImageRect.x, j * acmH * achivementImageRect.y, acmW, acmH), acmTextures[i2]);
                            myStyle.normal.textColor = acmColorTitle;
							string text1 = acmManager.myData.Achievements[i2].string1[0];
							string text2 = acmManager.myData.Achievements[i2].string2[0];
							
							if(acmManager.myData.Achievements[i2].name.Equals("lbl_ach_total_gamer_head_25"))
							{
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_gamer_head_25_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_gamer_head_25_tier").ToString());
							}
							if(acmManager.myData.Achievements[i2].name.Equals("lbl_ach_total_death_head_27"))
							{
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_death_head_27_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_death_head_27_tier").ToString());
							}
							if(acmManager.myData.Achievements[i2].name.Equals("lbl_ach_total_distance_head_29"))
							{
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_distance_head_29_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_distance_head_29_tier").ToString());
							}
							if(acmManager.myData.Achievements[i2].name.Equals("lbl_ach_total_batteries_head_31"))
							{
								text1 = text1.Replace("tier", PlayerPrefs.GetInt("lbl_ach_total_batteries_head_31_tier").ToString());
								text2 = text2.Replace("(x)", PlayerPrefs.GetInt("lbl_ach_total_batteries_head_31_tier").ToString());
							}

                            GUI.Label(new Rect(acmW * achivementTextRect.x, (acmH * (0.2f) + j * acmH * achivementTextRect.y), acmW * achivementTextRect.width, acmH * achivementTextRect.height), text1, myStyle);
                            myStyle.normal.textColor = acmColorText;
                            GUI.Label(new Rect(acmW * achivementTextRect.x, (acmH * (0.7f) + j * acmH * achivementTextRect.y), acmW * achivementTextRect.width, acmH * achivementTextRect.height), text2, myStyle);
                            j++;
                        }
                        if (j == 2)
                        {
                            // Setting the index past the end stops the loop after the second row
                            // is drawn.
                            i2 = acmManager.myData.Achievements.Count; //this is done to prevent re-checking achievments wont ever display more than too
                        }

                    }

                    GUI.EndScrollView();
                }
                //-------------END DEATH SCREEN------------
            }
        }

	}

	/// <summary>
	/// Blocks start input for five seconds; stopLaunch is scheduled to clear the flag.
	/// </summary>
	void startingLaunch()
	{
		bLaunchingPlayer = true;
		Invoke("stopLaunch", 5);
	}
	void stopLaunch()
	{
		bLaunchingPlayer = false;
	}
	// Update is called once per frame
	void Update () {
        #region "Making List pos changable"
        // achivRealSize is rebuilt every frame so it follows screen size. Screen.width / 100 is
        // integer division, so a 1280 px width gives 12, not 12.8. The death view is shifted down
        // by another 10 percent of screen height.
        if (CurrentMenuState == MenuState.highscore && Menus[5].bRender)
            {
            //fixing achiev menus
            //always updating min, max Y, X positions                        
            achivRealSize.width = achivementMenuRect.width * Screen.height / 100;
            achivRealSize.height = achivementMenuRect.height * Screen.height / 100;
            achivRealSize.x = (Screen.width - achivRealSize.width) / 2 + (Screen.width / 100 * achivementMenuRect.x);
            achivRealSize.y = (Screen.height - achivRealSize.height) / 2 + (Screen.height / 100 * achivementMenuRect.y);
            }

        if (CurrentMenuState == MenuState.death && Menus[4].bRender)
        {
            //always updating min, max Y, X positions                        
            achivRealSize.width = achivementMenuRect.width * Screen.height / 100;
            achivRealSize.height = achivementMenuRect.height * Screen.height / 100;
            achivRealSize.x = (Screen.width - achivRealSize.width) / 2 + (Screen.width / 100 * achivementMenuRect.x);
            achivRealSize.y = (Screen.height - achivRealSize.height) / 2 + Screen.height / 100 * (achivementMenuRect.y + 10);
        }
        #endregion


        #region "Menu / Game transition"
        // Sliding in lerps toward Screen.width / 4, a target past 0, so menuX actually crosses 0
        // and is then snapped to 0. Sliding out lerps toward twice the width to the left and stops
        // updating once past 1.5 widths.
        if (bMenuOut)
		{
			if(menuX < 0)
			{
				bMenuActive = false;
				menuX = Mathf.Lerp(menuX, Screen.width/4, Time.deltaTime * menuFadeSpeed);
			}
			else
			{
				bMenuActive = true;
				menuX = 0;
			}
		}
		else
		{
			bMenuActive = false;
			if(menuX > -Screen.width*1.5f)
			{
				menuX = Mathf.Lerp(menuX, -Screen.width*2, Time.deltaTime * menuFadeSpeed);
			}
		}
#endregion
        #region "Button Calling"
		// Start input is read only while the overlay is active in the closed state and no launch
		// is running. Space and any touch both call startGame once, because bTapToStart is
		// cleared.
		if(Menus[0].bActive && CurrentMenuState == MenuState.closed && !bLaunchingPlayer)
		{
			if(bTapToStart && Input.GetKey("space"))
			{
				startGame();
				bTapToStart = false;
			}
			if(Input.touchCount > 0 && bTapToStart)
			{
				bTapToStart = false;
				startGame();
			}
		}
#endregion
        #region "Theoratically Animating Something"
        // Menus that are inactive and not in the current state fade toward -2 and stop rendering
        // once tran drops to 0 or below. Active ones in the current state fade toward 3 until tran
        // reaches 1. Targets beyond the 0..1 range let the lerp cross those limits instead of only
        // approaching them.
        for (int i = 0; i < Menus.Count; i++)
        {
            if (CurrentMenuState != Menus[i].thisState)
            {
                if (!Menus[i].bActive && Menus[i].bRender)
                {
                    if (Menus[i].tran > 0)
                    {
                        Menus[i].tran = Mathf.Lerp(Menus[i].tran, -2, Time.deltaTime * menuSlideSpeed);
                    }
                    else
                    {
                        Menus[i].bRender = false;
                    }
                }
            }
            else
            {
                if (bMenuActive || i == 0)
                {
                    if (Menus[i].bActive && !Menus[i].bRender)
                    {
                        Menus[i].bRender = true;
                    }
                    if (Menus[i].bActive && Menus[i].bRender)
                    {
                        if (Menus[i].tran < 1) Menus[i].tran = Mathf.Lerp(Menus[i].tran, 3, Time.deltaTime * menuSlideSpeed);
                    }
                }
            }
        }

        // Back from the main menu quits the app. From the option, credit, death or highscore menus
        // it reloads through restartLevel. In the closed state, Back or Menu also calls
        // restartLevel.
        if (Input.GetKeyDown(KeyCode.Escape) && CurrentMenuState != MenuState.closed)
        {
            if (CurrentMenuState == MenuState.main)
            {
                Application.Quit();
            }
            else
            {
                restartLevel();
            }
        }
        if (Input.GetKeyDown(KeyCode.Menu) && CurrentMenuState == MenuState.main)
        {
            openOptionMenu();
        }
        if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) && CurrentMenuState == MenuState.closed)
        {
            restartLevel();
        }
    }
#endregion
    #region "Menu management"
	/// <summary>
	/// Pauses the backgrounds, wall spawner and player, and slides the panel in showing the main
	/// menu.
	/// </summary>
	void openMenu()
	{
        PBg1.bActive = false;
		PBg2.bActive = false;
		PBg3.bActive = false;
		bMenuOut = true;
		WSS.bActive = false;
		PS.bControlable = false;
		PS.bMoving = false;
		PS.FixPos();
		openMainMenu();
	}

	/// <summary>
	/// Dims the main menu's button 2 for the reset time, then switches to the highscore state.
	/// </summary>
	void openScoreMenu()
	{
        Menus[1].Buttons[2].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetButtonAlpha(buttonAlphaResettimer, 1, 2));

        SME.playMenuChoice ();
		Menus[0].bActive = false;
		Menus[1].bActive = false;
		Menus[2].bActive = false;
        Menus[3].bActive = false;
		Menus[5].bActive = true;
        CurrentMenuState = MenuState.highscore;
	}


	/// <summary>
	/// Starts the launch pad animation and calls the wall spawner's InvStart. The Animator is found
	/// by name on first use.
	/// </summary>
	void firstStartFunction()
	{
		if( !launchpad)
		{
			launchpad = GameObject.Find("launch_pad").GetComponent<Animator>();
		}
		launchpad.SetBool("start", true);
		WSS.InvStart();
	}

	/// <summary>
	/// Blanks overlay button 0 and turns on the backgrounds, wall spawner and player control and
	/// movement.
	/// </summary>
	public void startGame()
	{
		Menus[0].Buttons[0].ButtonName = " ";
		SME.playStartingsquence ();
		PBg1.bActive = true;
		PBg2.bActive = true;
		PBg3.bActive = true;
		WSS.bActive = true;
		PS.bControlable = true;
		PS.bMoving = true;
		if (bFirstStart)
			firstStartFunction (); 
	}
	/// <summary>
	/// Switches to the closed state with the panel sliding out and the overlay waiting for a tap.
	/// Main menu button 0 is dimmed for the reset time.
	/// </summary>
	public void continueGame()
	{
        Menus[1].Buttons[0].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetButtonAlpha(buttonAlphaResettimer, 1, 0));

        SME.playMenuChoice ();
		bTapToStart = true;
		bMenuOut = false;
		Menus[0].bActive = true;
		Menus[1].bActive = false;
		Menus[2].bActive = false;
        Menus[3].bActive = false;
        CurrentMenuState = MenuState.closed;
    }

	/// <summary>
	/// Only changes which menu is active and the state. It plays no sound and leaves bMenuOut
	/// alone.
	/// </summary>
	void openMainMenu()
	{
		Menus[0].bActive = false;
		Menus[1].bActive = true;
		Menus[2].bActive = false;
        Menus[3].bActive = false;
		Menus[5].bActive = false;
        CurrentMenuState = MenuState.main;
    }

	/// <summary>
	/// Dims the main menu's button 1 and shows the options menu.
	/// </summary>
	void openOptionMenu()
	{
        Menus[1].Buttons[1].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetButtonAlpha(buttonAlphaResettimer, 1, 1));

        SME.playMenuChoice ();
		Menus[0].bActive = false;
		Menus[1].bActive = false;
		Menus[2].bActive = true;
        Menus[3].bActive = false;
		CurrentMenuState = MenuState.option;

	}


	/// <summary>
	/// Dims the main menu's button 3 and shows the credits menu.
	/// </summary>
	void openCreditMenu()
	{
        Menus[1].Buttons[3].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetButtonAlpha(buttonAlphaResettimer, 1, 3));

        SME.playMenuChoice ();
		Menus[0].bActive = false;
		Menus[1].bActive = false;
		Menus[2].bActive = false;
		Menus[3].bActive = true;
        CurrentMenuState = MenuState.credit;
	}

	/// <summary>
	/// DeleteAll removes every PlayerPrefs key, including volumes, game mode and the unlock flag,
	/// not only achievements.
	/// </summary>
	void resetAchievement()
	{
        print("acheivement cleared");
        PlayerPrefs.DeleteAll();
    }

	/// <summary>
	/// The death menu opens one second later through Invoke.
	/// </summary>
	public void gameEnd()
	{
		Invoke("openDeathMenu", 1);
	}

	/// <summary>
	/// Plays the scoreboard sound and slides the panel in with only the death menu active.
	/// </summary>
	void openDeathMenu()
	{
		SME.playScoreboard ();
		bMenuOut = true;
		Menus[0].bActive = false;
		Menus[1].bActive = false;
        Menus[2].bActive = false;
		Menus[3].bActive = false;
		Menus[4].bActive = true;
        CurrentMenuState = MenuState.death;
    }

	/// <summary>
	/// Dims the back button of menus 2, 5, 3 and 4, returns to the main menu state and reloads the
	/// current scene. The object survives the load, so the coroutine can still restore the alphas.
	/// OnLevelWasLoaded then finds the new scene objects again.
	/// </summary>
	void restartLevel()
	{
        Menus[2].Buttons[6].fontColor.a = targetButtonAlpha;
        Menus[5].Buttons[4].fontColor.a = targetButtonAlpha;
        Menus[3].Buttons[15].fontColor.a = targetButtonAlpha;
        Menus[4].Buttons[10].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetBackButtons(buttonAlphaResettimer));
        
        SME.playMenuBack ();
		bMenuOut = true;
		Menus[0].bActive = false;
		Menus[1].bActive = true;
		Menus[2].bActive = false;
        Menus[3].bActive = false;
		Menus[4].bActive = false;
		Menus[5].bActive = false;
        CurrentMenuState = MenuState.main;
        bOpenMenuOnRestart = false;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// When timesDied is a multiple of timesPlayedBeforeNews (0 counts too), the promo scene is
	/// shown instead. Otherwise the "_new" flags of last run's achievements are cleared and the
	/// scene reloads into the closed state, waiting for a tap.
	/// </summary>
	void playAgain()
	{
        Menus[4].Buttons[11].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetButtonAlpha(buttonAlphaResettimer, 4, 11));

        //DO THE PROMO IF NEEDED
        int times = PlayerPrefs.GetInt("timesDied");
		if(times%timesPlayedBeforeNews == 0)
		{
			showPromo();
		}
		else
		{
            //this is called only when restarting gameround
			foreach(string s in dataminer.newAchievements)
            {
                PlayerPrefsX.SetBool(s + "_new", false); // set all the new achievements to false
            }
            dataminer.newAchievements = new List<string>(); // shorter

            SME.playScoreboardRetry ();
			bTapToStart = true;
			bMenuOut = false;
			Menus[0].Buttons[1].ButtonName = string.Empty;
			Menus[0].Buttons[2].ButtonName = string.Empty;
			Menus[0].bActive = true;
			Menus[1].bActive = false;
            Menus[2].bActive = false;
            Menus[3].bActive = false;
			Menus[4].bActive = false;
            CurrentMenuState = MenuState.closed;
			bOpenMenuOnRestart = true;
			Application.LoadLevel(Application.loadedLevel);
		}
	}

#endregion
    #region "Logo management"
	/// <summary>
	/// Plays the click sound and opens an external page in the system browser.
	/// </summary>
	void openBrowser()
	{
		SME.playMenuChoice ();
		Application.OpenURL("http://www.examplestudio.example");
	}

	/// <summary>
	/// Stores the showHowto flag and loads the "firstrun" scene. That load is not GameScene, so
	/// OnLevelWasLoaded destroys this object.
	/// </summary>
	void showHowTo()
	{
        Menus[1].Buttons[6].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetButtonAlpha(buttonAlphaResettimer, 1, 6));

        SME.playMenuChoice ();
		PlayerPrefs.SetInt("showHowto",1);
		Application.LoadLevel("firstrun");
	}

	/// <summary>
	/// Dims the main menu's button 7 and opens an external page.
	/// </summary>
	void showNews()
	{
        Menus[1].Buttons[7].fontColor.a = targetButtonAlpha;
        StartCoroutine(resetButtonAlpha(buttonAlphaResettimer, 1, 7));

        SME.playMenuChoice ();
		Application.OpenURL("http://www.examplestudio.example");
	}

	#region classesToLinks
	/// <summary>
	/// These three handlers each play the click sound and open a social page in the browser.
	/// </summary>
	void clickFacebook()
	{
		SME.playMenuChoice ();
		Application.OpenURL("https://m.facebook.com/examplestudio");
	}
	
	void clickGoogle()
	{
		SME.playMenuChoice ();
		Application.OpenURL("https://plus.google.com/u/0/+ExampleStudio");
	}
	
	
	void clickTwitter()
	{
		SME.playMenuChoice ();
		Application.OpenURL("https://mobile.twitter.com/ExampleStudio");
	}
#endregion

	/// <summary>
	/// Starts the activity spinner and loads the "promo" scene. As with other non-game scenes, this
	/// object is then destroyed.
	/// </summary>
	void showPromo()
	{
        StartCoroutine(Load());
        Application.LoadLevel("promo");
	}

    #region Enumerators
    /// <summary>
    /// Waits the given seconds, then sets the font alpha of button j in menu i back to fully
    /// opaque.
    /// </summary>
    IEnumerator resetButtonAlpha(float wait, int i, int j)
    {
        yield return new WaitForSeconds(wait);
        Menus[i].Buttons[j].fontColor.a = 1;
    }

    /// <summary>
    /// Restores the four back buttons dimmed by restartLevel.
    /// </summary>
    IEnumerator resetBackButtons(float wait)
    {
        yield return new WaitForSeconds(wait);
        Menus[2].Buttons[6].fontColor.a = 1;
        Menus[5].Buttons[4].fontColor.a = 1;
        Menus[3].Buttons[15].fontColor.a = 1;
        Menus[4].Buttons[10].fontColor.a = 1;
    }

    /// <summary>
    /// Shows the small handheld activity spinner while the next scene loads. The spinner only has
    /// an effect on handheld platforms.
    /// </summary>
    IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0.0f);
    }
    #endregion

    #endregion
    #region easterEgg
	/// <summary>
	/// Loads the "easteregg" scene only when that achievement flag is stored as true; otherwise the
	/// click does nothing.
	/// </summary>
	void creditsNameClick()
    {
        if(PlayerPrefsX.GetBool("lbl_ach_once_mun_head_7"))
        {
            StartCoroutine(Load());
            Application.LoadLevel("easteregg");
        }

    }
    #endregion
    #region Game Mode changing
    /// <summary>
    /// Cycles forward with wrap-around (2 becomes 0 and shows "NORMAL"), updates the label, stores
    /// the mode and lets the wall spawner apply it.
    /// </summary>
    private void changeGameModeNext()
    {
        gamemmode++;
        if (gamemmode == 3)
        {
            gamemmode = 0;
        }
        switch (gamemmode)
        {
            case 0:
                {
                    Menus[2].Buttons[11].ButtonName = "NORMAL";
                }
                break;
            case 1:
                {
                    Menus[2].Buttons[11].ButtonName = "HARD";
                }
                break;
            case 2:
                {
                    Menus[2].Buttons[11].ButtonName = "INSANE";
                }
                break;
        }
        //Store data in the playerperfs
        PlayerPrefs.SetInt("GameMode", gamemmode);
        WSS.setupGameMode();
    }
    /// <summary>
    /// Cycles backward with wrap-around (0 becomes 2 and shows "INSANE"), then stores and applies
    /// the mode like changeGameModeNext.
    /// </summary>
    private void changeGameModePrev()
    {
        gamemmode--;
        if (gamemmode == -1)
        {
            gamemmode = 2;
        }
        switch (gamemmode)
        {
            case 0:
                {
                    Menus[2].Buttons[11].ButtonName = "NORMAL";
                }
                break;
            case 1:
                {
                    Menus[2].Buttons[11].ButtonName = "HARD";
                }
                break;
            case 2:
                {
                    Menus[2].Buttons[11].ButtonName = "INSANE";
                }
                break;
        }
        //Store data in the playerperfs
        PlayerPrefs.SetInt("GameMode", gamemmode);
        WSS.setupGameMode();
    }

    #endregion
    #region GAMESCOM PROMO
    /// <summary>
    /// Opens the on-screen keyboard. OnGUI polls it until it reports done.
    /// </summary>
    void enterPromoCode()
    {
        Debug.Log("enter promo");
        promoKeyboardOpened = true;
        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, false, false,
                             "Enter Promocode");
    }

    /// <summary>
    /// Compares the lower-cased text with a fixed code. A match unlocks the game modes, stores the
    /// flag and shows popup button 14 by giving it a Size.
    /// </summary>
    void checkKeyboardForPromo()
    {
        
        if(keyboard.text.ToLower().Equals("gamescom2014"))
        {
            gamemodesUnlocked = true;
            PlayerPrefsX.SetBool("GamescomUnlocked", true);
            Menus[2].Buttons[14].Size = 4;
        }
       
    }

    /// <summary>
    /// Hides the unlock popup by setting its Size back to 0.
    /// </summary>
    void popupTouch()
    {
        Menus[2].Buttons[14].Size = 0;
    }
    #endregion
}
