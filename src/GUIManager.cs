/*
 * Runs the game's menu flow from one MainGUI state: assigning currentUI decides which menu
 * hierarchy is active, which camera layers render, which music plays and which interstitial or
 * fade runs. Update reads keyboard, mouse and touch input each frame and routes releases to
 * CheckUIMouse or CheckUI, which act by the current state. Update also snaps the plane-selection
 * scroll box between three pages. Flags such as changingPlane, replaying, resuming, continuing and
 * restoredLiife must be set before currentUI is assigned, because the setter reads and clears them
 * to pick a transition. Purchases are started through SmartIAP. Unlocks land in the hasDrone and
 * hasStealth setters, which save them in PlayerPrefs and move the UI on.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using UnityEngine.SocialPlatforms;

public class GUIManager : MonoBehaviour {

	MyAdMob admobAd;
	/// <summary>
	/// Menus render with guiLayer and gameplay renders with gameLayer, and the setter switches this
	/// mask. Start falls back to Camera.main when no camera is assigned.
	/// </summary>
	public Camera mainCamera;
	public LayerMask guiLayer;
	public LayerMask gameLayer;

	/// <summary>
	/// The GameMenu transition enables this fade. When the player returns from an in-game plane
	/// change, its changingPlane flag is set first.
	/// </summary>
	public FadeTexture fadeMenu;

	//GUI elements
	public GameObject mainMenu, selectMenu, settingsMenu, gameMenu, planeAlert;
	public GameObject pauseMenu, overMenu, congratsMenu, purchaseMenu, restorationMenu;
	public GUITexture play, settings;
	public GUITexture SBack, SPlay; 

	/// <summary>
	/// Holds the Time.time of the last accepted fire tap, and a tap is accepted only more than 0.15
	/// s later. With fireTime 10.0, a tap at 10.1 is ignored and a tap at 10.2 fires.
	/// </summary>
	[HideInInspector]
	public float fireTime;
	/// <summary>
	/// Missile taps are compared with this time using a 0.7 s gap. CheckMissilePower resets it to
	/// 0.
	/// </summary>
	[HideInInspector]
	public float lastMissileFireTime;
	public GUITexture missile;
	public GUITexture fire;

	public GUITexture pause, Quit, Resume;
	public GUITexture main_menu, play_again;

	//managers
	AudioManager managerAudio;

	//SelectMenu
	public Texture2D stealth, bomber, bomberLocked, fighterUnlocked, fighterLocked, selectionBox, pauseImage;
	public GUITexture sound, soundFX;

	public GUITexture setBack, moreApps;

	public GUITexture changePlane, changePlaneInGame;

	public GUITexture counter, continueButton, levelCounter;
	public GUITexture getMoreLives, removeAdsMainMenu, removeAdsPause, removeAdsGameOver;

	public GUITexture yes, no;
	public GUITexture leaderboard, useButton, unlock2Button;
	public GUIText textPlane, textPrice, textAlert;

	/// <summary>
	/// Sound toggle buttons show onImage or offImage to match AudioManager's canPlaySound and
	/// canPlayFX.
	/// </summary>
	public Texture onImage, offImage;

	/// <summary>
	/// Indexed by managerEnemy.level - 1, so level 1 shows element 0. The array needs an entry for
	/// every level that can be reached.
	/// </summary>
	public Texture[] congratsImages;
	/// <summary>
	/// The RestoreMenu countdown reads indices 0 to 2, so at least three images are needed.
	/// </summary>
	public Texture[] timerImages;
	public GUIText priceText, planeText, buyText;

	public CharacterAnimator charAnim;

	/// <summary>
	/// Holds the product the purchase menu offers and buys. It is set before PurchaseMenu opens,
	/// either by the unlock buttons or by the more-lives button.
	/// </summary>
	JetFighter chosenjet;
	/// <summary>
	/// When true, Update uses arrow keys and mouse clicks. When false, it uses the touch path with
	/// drag and swipe.
	/// </summary>
	public bool mouseEnabled = true;
	/// <summary>
	/// While false, the EditText chain stops adding characters at its next step.
	/// </summary>
	bool canEdit;

	GameManager managerGame;

	/// <summary>
	/// Start writes this field directly, so the setter's MainMenu side effects do not run at
	/// startup.
	/// </summary>
	private MainGUI _currentGUI;

	public enum MainGUI{
		MainMenu,
		Settings,
		SelectPlane,
		GameMenu,
		Pause,
		GameOver,
		CongratsMenu,
		PurchaseMenu,
		RestoreMenu,
		PlaneAlert
	}

	/// <summary>
	/// LoadPrevUI switches back to this state after the purchase prompt is dismissed with codes 2
	/// or 3.
	/// </summary>
	public MainGUI prevUI;

	/// <summary>
	/// Assigning the current value returns at once, so each state's entry effects run only on an
	/// actual change. Callers set one context flag first, and the GameMenu and SelectPlane branches
	/// read and clear it to choose how the screen changes.
	/// </summary>
	public MainGUI currentUI{
		set{
			if(value == _currentGUI){return;}

			_currentGUI = value;
			
			switch(_currentGUI){
				
			// Entering gameplay takes one of six paths. Five follow the flag that was set (plane
			// change, replay, resume, continue after congrats, restored life), and a plain entry
			// from plane selection is the fallback. Only one branch runs, and it clears its own
			// flag.
			case MainGUI.GameMenu:
				charAnim.enabled = false;
				// Missile state is set from jetSelected before the branch and again after it, so
				// the button reflects the plane the player flies after CreatePlayer or
				// ReSpawnPlayer.
				CheckMissilePower((JetFighter)jetSelected);


				// Coming back from the plane selector during a paused game: the player object is
				// recreated with the newly chosen plane and the camera returns to the gameplay
				// layers.
				if(changingPlane){
					changingPlane = false;
					Debug.Log("Changed Plane");
					ActivateChildren(selectMenu, false);

					
					
					managerGame.CreatePlayer();
					
					mainCamera.cullingMask = gameLayer;
					
					Fade.StartAlphaFade(fadeColor, true, 2, 0.2f);
					
					fadeMenu.changingPlane = true;
					fadeMenu.enabled = true;
				}
				else if(replaying){
					replaying = false;
					ActivateChildren(overMenu, false);
					managerGame.StartGame();
					
					managerAudio.PlayBackgroundMusic(Sound.JetFLying);
					
					Fade.StartAlphaFade(fadeColor, true, 2, 0.2f);
				}
				else if(resuming){
					resuming = false;
					managerGame.PauseGame(false);
					ActivateChildren(pauseMenu, false);
				}
				else if(continuing){
					continuing = false;
					managerGame.PauseGame(false);
					managerAudio.PlayBackgroundMusic(Sound.JetFLying);
					ActivateChildren(congratsMenu, false);
				}
				else if(restoredLiife){
					restoredLiife = false;
					ActivateChildren(restorationMenu, false);
					managerGame.ReSpawnPlayer();
				}
				else{
					ActivateChildren(selectMenu, false);

					ActivateChildren(gameMenu, true);

					ActivateChildren(mainMenu, false);
					
					mainCamera.cullingMask = gameLayer;
					
					fadeMenu.enabled = true;
					Fade.StartAlphaFade(fadeColor, true, 1, 0.2f);
				}

				// Only gameplay shows the skybox, and every menu state it leads to turns it off
				// again.
				mainCamera.GetComponent<Skybox>().enabled = true;
				CheckMissilePower((JetFighter)jetSelected);
				
				break;
				
			// Each visit shows an interstitial and caches the next one. goingFromGame separates a
			// return from pause or game over, which needs the camera moved back to the GUI layers,
			// from a return from settings or plane selection.
			case MainGUI.MainMenu:
                ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
                ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);

                charAnim.enabled = true;
				if(goingFromGame == true){
					goingFromGame = false;
					ActivateChildren(pauseMenu, false);
					ActivateChildren(overMenu, false);
					mainCamera.cullingMask = guiLayer;
				}else{
					ActivateChildren(settingsMenu, false);
					ActivateChildren(selectMenu, false);
				}
				
				managerAudio.PlayBackgroundMusic(Sound.MainMenu);
				
				ActivateChildren(mainMenu, true);

				mainCamera.GetComponent<Skybox>().enabled = false;
				
				// OnFadeFinish only logs diagnostics once the fade completes.
				Fade.StartAlphaFade(fadeColor, true, 2, 0.2f, OnFadeFinish);
				
				break;
				
			// Plane selection has four entry cases. A return from the alert or a declined purchase
			// only clears its flag, leaving the screen and fade alone. A mid-game plane change
			// hides the pause menu and the back button. A plain entry shows the back button.
			case MainGUI.SelectPlane:
				ActivateChildren(mainMenu, false);

                canShowMovie = true;
				charAnim.enabled = false;
                ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
                ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);

                if (alertShown)
                {
                    alertShown = false;
                }
                else if (cancelledPurchase)
                {
                    cancelledPurchase = false;
                }
                else if (changingPlane)
                {
                    ActivateChildren(pauseMenu, false);
                    SBack.enabled = false;
                    mainCamera.cullingMask = guiLayer;
                    Fade.StartAlphaFade(fadeColor, true, 2, 0.2f, OnFadeFinish);
                }
                else
                {
                    SBack.enabled = true;
                    ActivateChildren(mainMenu, false);

                    Fade.StartAlphaFade(fadeColor, true, 2, 0.2f, OnFadeFinish);
                }
				ActivateChildren(selectMenu,true);
				
				// Moves the scroll box to the saved page and refreshes the lock textures and
				// unlock buttons.
				CheckPlanes();
				
                             
				mainCamera.GetComponent<Skybox>().enabled = false;

				
				managerAudio.PlayBackgroundMusic(Sound.Settings);
				
				break;
				
			case MainGUI.Settings:
                ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
                ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);

                canShowMovie = true;
				charAnim.enabled = false;
				
				ActivateChildren(mainMenu, false);
				
				ActivateChildren(settingsMenu, true);
				
				managerAudio.PlayBackgroundMusic(Sound.Settings);
				
				Fade.StartAlphaFade(fadeColor, true, 2, 0.2f, OnFadeFinish);
				
				break;
				
			// The game pauses before the overlay appears. PlayerPrefs.GetInt returns 0 for a
			// missing key, so a fresh install with no "ads" entry shows the interstitial.
			case MainGUI.Pause:
                canShowMovie = true;
                managerGame.PauseGame(true);

                if (PlayerPrefs.GetInt("ads") == 0)
                {
                    ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
                    ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
                }
                ActivateChildren(pauseMenu, true);
				
				
				break;
				
			case MainGUI.GameOver:

                if (PlayerPrefs.GetInt("ads") == 0)
                {
                    ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
                    ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
                }
                if (pauseMenu.activeSelf)
                {
                    ActivateChildren(pauseMenu, false);
                }

                // A declined more-lives offer lands here with the game-over menu still open. Only
                // the purchase overlay is closed, so the score is not reported twice.
                if (cancelledPurchase == true)
                {
                    Debug.Log("GO");
                    cancelledPurchase = false;
                    ActivateChildren(purchaseMenu, false);
                }
                else
                {


                    ReportScore(managerGame.score, "Cobra_board");

                    ActivateChildren(overMenu, true);

                    managerAudio.PlayBackgroundMusic(Sound.MainMenu);
                    // Counts game overs in PlayerPrefs under "overTime", cycling 0→1→2. On a game
                    // over when the stored value is 2, it is written back as 0 and canShowMovie is
                    // set.
                    int t = PlayerPrefs.GetInt("overTime");
                    if (t >= 2)
                    {
                        t = 0;
                        PlayerPrefs.SetInt("overTime", t);
                        canShowMovie = true;
                    }
                    else
                    {
                        t++;
                        PlayerPrefs.SetInt("overTime", t);
                    }
                    Fade.StartAlphaFade(fadeColor, true, 2, 0.2f, OnFadeFinish);
                    Debug.Log("overCount");
                }

                // If the game ended while the level-complete screen was up, that screen is closed
                // as well.
                if(congratsMenu.activeSelf)
                {
                    ActivateChildren(congratsMenu, false);
                }
								
				mainCamera.GetComponent<Skybox>().enabled = false;

                canShowMovie = true;
                break;
				
			// Gameplay is paused behind the level-complete screen. Continue later unpauses it
			// through the continuing flag.
			case MainGUI.CongratsMenu:
                canShowMovie = true;
                managerGame.PauseGame(true);

				// Example: at level 3, congratsImages[2] is shown.
				levelCounter.texture = congratsImages[managerEnemy.level - 1];
				
				ActivateChildren(congratsMenu, true);
				
				managerAudio.PlayBackgroundMusic(Sound.MainMenu);
				
				Fade.StartAlphaFade(fadeColor, true, 2, 0.2f, OnFadeFinish);


				break;

			// The SmartIAP completion handler in Start opens this state for the more-lives
			// product. Any open pause, game-over or purchase overlay is closed first.
			case MainGUI.RestoreMenu:
				if(pauseMenu.activeSelf){
					ActivateChildren(pauseMenu,false);
				}
				if(overMenu.activeSelf){
					ActivateChildren(overMenu,false);
				}
				if(purchaseMenu.activeSelf){
					ActivateChildren(purchaseMenu,false);
				}


				ActivateChildren(restorationMenu,true);
				
				
				// The index is reset before the coroutine starts, so the countdown always begins
				// at the first image.
				timerIndex = 0;
				counter.texture = timerImages[0];
				StartCoroutine(RestoreLife());

				break;

			// Fills the prompt text for the product in chosenjet. A value with no case here leaves
			// the previous text in place.
			case MainGUI.PurchaseMenu:
				ActivateChildren(purchaseMenu, true);
				switch(chosenjet)
				{
				case JetFighter.Stealth:
					priceText.text = "FOR $1.99 ?";
					planeText.text = "Chopper with UNLIMITED Fire ";
					break;
				
				case JetFighter.Drone:
					priceText.text = "FOR $0.99 ?";
					planeText.text = "Chopper with limited Fire Balls";
					break;

				case JetFighter.MoreLives:
					priceText.text = "And continue playing for $0.99?";
					planeText.text = "More Lives";
					break;

                case JetFighter.noads:
                    priceText.text = "Remove all ads for $0.99?";
                    planeText.text = "Remove Ads";
                    break;
				}
				break;

			// alertShown tells the later SelectPlane transition to come back without refading.
			case MainGUI.PlaneAlert:
				alertShown = true;
				ActivateChildren(planeAlert, true);
				// The saved page number is cast straight to JetFighter to pick the text.
				switch((JetFighter)jetSelected)
				{
				case JetFighter.Stealth:
					textPrice.text = "Unlock FOR $1.99 ?";
					textPlane.text = "Cobra with UNLIMITED fire power";
					break;
				
				case JetFighter.Drone:
					textPrice.text = "Unlock FOR $0.99 ?";
					textPlane.text = "Chopper with limited Fire power";
					break;
				}
				break;

			}
            // After each actual state change, GameManager.videoAvailable is given the current
            // value of canShowMovie.
            GameManager.videoAvailable = canShowMovie;

		}
		
		get{
			return _currentGUI;
		}
	}



	private void OnFadeFinish(){
        Debug.Log("OVERTIME: " + PlayerPrefs.GetInt("overTime"));
        Debug.Log("CAN SHOW MOVIE: " + canShowMovie);
		
	}


	/// <summary>
	/// CheckMissilePower writes this field directly, which avoids the setter's dimming and text
	/// logic.
	/// </summary>
	private int _missileCount;

	/// <summary>
	/// 20 or more enables launching without touching the text. Exactly 0 dims the button to alpha
	/// 0.2, disables launching and hides the count. Any other value, including a negative one, is
	/// written into the text, so 5 shows "5".
	/// </summary>
	public int missileCount{
		get{
			return _missileCount;

		}
		set{
			
			
			_missileCount = value;

			
			Color tempColor = missile.color;
			if(_missileCount > 19)
			{
				canLauchMissile = true;
			}
			else if(_missileCount == 0)
			{
				missile.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.2f);
				canLauchMissile = false;
				missileCountText.enabled = false;
			}
			else
			{
				missileCountText.text = "" + missileCount;
			}
		}
	}

	/// <summary>
	/// The missile button's hit test is checked only while this is true.
	/// </summary>
	bool canLauchMissile;

	/// <summary>
	/// These backing flags are set only by the property setters. The unlock-button checks and the
	/// restore-button rule read the fields directly.
	/// </summary>
	bool _hasStealth, _hasDrone;

	public GUIText missileCountText;


	public Transform scrollBox;
	public GUITexture unlock1, unlock2;

	public GUITexture fighterPlane, bomberPlane, restoreButton;
	public GUIText descriptionText;

	/// <summary>
	/// The getter returns true whatever _hasDrone holds, so every check made through this property
	/// treats the plane as owned.
	/// </summary>
	public bool hasDrone{
		get{
			return true;
		}
		// Setting true saves "Fighter" as 1, shows the unlocked art and hides the unlock button.
		// If a purchase or alert overlay is open, the setter also moves the UI on.
		set{
            _hasDrone = value;
            if (_hasDrone){
				PlayerPrefs.SetInt("Fighter",1);
				fighterPlane.texture = fighterUnlocked;
				unlock1.enabled = false;

				if(_currentGUI == MainGUI.PurchaseMenu)
				{
                    // During a mid-game plane change, "plane" is saved as 4 and gameplay resumes.
                    // Otherwise page becomes 1, and Update then saves it as the selected plane.
                    if (changingPlane)
                    {
                        PlayerPrefs.SetInt("plane", 4);
                        currentUI = MainGUI.GameMenu;
                    }
                    else
                    {
                        cancelledPurchase = true;
                        page = 1;
                        currentUI = MainGUI.SelectPlane;
                    }

					// These run after either branch. When the UI already moved to SelectPlane, the
					// repeated assignment is ignored by the setter's equality check.
					cancelledPurchase = true;
					currentUI = MainGUI.SelectPlane;
				}
				else if(_currentGUI == MainGUI.PlaneAlert)
				{
					alertShown = true;
					cancelledPurchase = false;
					currentUI = MainGUI.SelectPlane;
				}
            }
			
		// The restore button is hidden once both planes are owned.
		if(_hasStealth && _hasDrone)
			{
				restoreButton.enabled = false;
			}
		}
	}

	/// <summary>
	/// The getter returns true whatever _hasStealth holds, just as hasDrone does.
	/// </summary>
	public bool hasStealth{
		get{
			return true;
		}
		// Mirrors hasDrone, but saves "Bomber" and uses the bomber art. A mid-game change saves
		// "plane" as 5, and the other branch selects page 2.
		set{
            _hasStealth = value;
            if (_hasStealth){
				PlayerPrefs.SetInt("Bomber", 1);
				bomberPlane.texture = bomber;
				unlock2.enabled = false;
				
				if(_currentGUI == MainGUI.PurchaseMenu)
				{
                    if (changingPlane)
                    {
                        PlayerPrefs.SetInt("plane", 5);
                        currentUI = MainGUI.GameMenu;
                    }
                    else
                    {
                        cancelledPurchase = true;
                        page = 2;
                        currentUI = MainGUI.SelectPlane;
                    }
					cancelledPurchase = true;
					currentUI = MainGUI.SelectPlane;
				}
				else if(_currentGUI == MainGUI.PlaneAlert)
				{
					alertShown = true;
					cancelledPurchase = false;
					currentUI = MainGUI.SelectPlane;
				}
            }
				
		if(_hasStealth && _hasDrone)
			{
				restoreButton.enabled = false;
			}
		}
	}

	/// <summary>
	/// The saved plane and cached managers are read here, before any Start runs. The missile count
	/// font scales with screen width, so a 1080-pixel-wide screen gives 43 through integer
	/// division.
	/// </summary>
	void Awake()
	{
		jetSelected = PlayerPrefs.GetInt("plane");
		page = jetSelected;

        managerAudio = AudioManager.instance;
        managerEnemy = EnemyManager.instance;
        managerGame = GameManager.instance;
        missileCountText.fontSize = Screen.width / 25;
	}
	
	/// <summary>
	/// Each step adds 0.0065 to the text's alpha, waits 0.01 s and starts a fresh copy of itself,
	/// so progress lives in the text colour. The chain ends once alpha reaches 1, which from 0
	/// takes about 154 steps.
	/// </summary>
	IEnumerator FadeIn()
	{
		Color mColor = descriptionText.color;
		
		
		mColor.a += 0.0065f;

		if((int)mColor.a == 1)
		{
			Debug.Log("Finish...");
			yield break;
		}

		descriptionText.color = mColor;
		
		
		yield return new WaitForSeconds(0.01f);
		
		StartCoroutine(FadeIn());
		
	}
	
	/// <summary>
	/// Shared by every step of the EditText chain. Update resets it to 0 before starting a new
	/// description.
	/// </summary>
	int textIndex;
	/// <summary>
	/// Typewriter effect: each step appends one character, waits 0.02 s and starts the next step as
	/// a new coroutine. "ABC" takes three steps, about 0.06 s. The chain ends at the text's length
	/// or when canEdit is false.
	/// </summary>
	IEnumerator EditText(char[] text) {

		//edit my text...
		if(canEdit)
		{
			if(textIndex < text.Length)
			{
				descriptionText.text += text[textIndex++];
				yield return new WaitForSeconds(0.02f);
				
				StartCoroutine(EditText(text));
			}else{
				yield break;
			}
		}
		
		
	}
	
	int timerIndex;
	/// <summary>
	/// Shows timerImages[0], [1] and [2] for 0.7 s each, one per restarted call. On the fourth call
	/// it resets the index, sets restoredLiife and enters GameMenu, which respawns the player about
	/// 2.1 s after the overlay opened.
	/// </summary>
	IEnumerator RestoreLife()
	{
		if(timerIndex >= 3)
		{
			timerIndex = 0;
			restoredLiife = true;
			currentUI = MainGUI.GameMenu;
			StopCoroutine("RestoreLife");

			yield return null;
		}
		else if(timerIndex < 3)
		{
			counter.texture = timerImages[timerIndex++];
			
			yield return new WaitForSeconds(0.7f);
			StartCoroutine(RestoreLife());
		}
	}

	/// <summary>
	/// Logs the result of social platform authentication.
	/// </summary>
	void OnAuthCB(bool result)
	{
		Debug.Log("GPGUI: Got Login Response: " + result);
	}


	/// <summary>
	/// Screen height is cached once in Start and used for font sizes.
	/// </summary>
	int height;

	
	/// <summary>
	/// Runs after every Awake. It sets up sign-in, the purchase hook, font sizes and the main
	/// menu's starting look without going through the currentUI setter.
	/// </summary>
	void Start () {

		page = jetSelected;

		// Sign-in is attempted only when a network is reachable and the local user is not already
		// authenticated.
		if ((Application.internetReachability != NetworkReachability.NotReachable) && !Social.localUser.authenticated) {
			Social.localUser.Authenticate (OnAuthCB);
		}
		// The this-check uses Unity's object truth test, so a destroyed GUIManager ignores
		// completion events. Only the more-lives product opens the restore countdown.
		SmartIAP.OnPurchaseCompleted += productId => { if(this && productId == "com.veldaria.spaceshooter.morelives") currentUI = MainGUI.RestoreMenu; };

		if(!mainCamera){ mainCamera = Camera.main; }

		height = Screen.height;

		jetSelected = PlayerPrefs.GetInt("plane");


		CheckPlanes();


		// Fonts scale with screen height. On a 1080-pixel-tall screen, description is 51, price
		// and buy are 54, and plane text is 67.
		descriptionText.fontSize = height/21;
		priceText.fontSize = height/20;
		buyText.fontSize = height/20;

	
		planeText.fontSize = height/16;
		textPlane.fontSize = planeText.fontSize;
		textPrice.fontSize = priceText.fontSize;
		textAlert.fontSize = priceText.fontSize;
		_currentGUI = MainGUI.MainMenu;

		
		mainCamera.cullingMask = guiLayer;

		mainCamera.GetComponent<Skybox>().enabled = false;

		managerAudio.PlayBackgroundMusic(Sound.MainMenu);

		Fade.StartAlphaFade(fadeColor, true, 2, 0.2f);
		// Ads are on when "ads" is 0. If no video is flagged, both audio channels are turned on
		// and an interstitial is shown and cached.
		if (PlayerPrefs.GetInt("ads") == 0)
		{
            if (GameManager.videoAvailable)
            {
                Debug.Log("VIDEO");
            }
            else
            {
                Debug.Log("NO VIDEO LALALA");
                AudioManager.instance.canPlayFX = true;
                AudioManager.instance.canPlaySound = true;
                ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
                ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            }

		}

		

		CheckSound();
	}
	
	/// <summary>
	/// Page 1 positions the box at x -0.45, page 2 at -0.9, and any other value, including 0, at 0.
	/// It then sets each plane's art and unlock button and counts owned planes.
	/// </summary>
	void CheckPlanes()
	{
		
		switch(jetSelected)
		{
		case 1:
		{
				if(hasDrone){
					scrollBox.position = new Vector3(-0.45f, 0, 0);
					descriptionText.text = "COBRA with unlimited weapons - FREE  ";
			}
			break;
		}
		case 2:
		{
				if(hasStealth){
					scrollBox.position = new Vector3(-0.9f, 0, 0);
					descriptionText.text = "COBRA with unlimited FIRE and MISSILES - FREE";
			}
			break;
		}
		default:
			scrollBox.position = new Vector3(0, 0, 0);
			descriptionText.text = "COBRA with unlimited fire balls - FREE ";
			break;
		}
		
		int unlockedPlanes = 0;
		
		if(hasDrone)
		{
			unlockedPlanes++;
			fighterPlane.texture = fighterUnlocked;
			unlock1.enabled = false;
			
		}
		else
		{
			fighterPlane.texture = fighterLocked;
			unlock1.enabled = true;
		}

		if(hasStealth)
		{
			unlockedPlanes++;
			bomberPlane.texture = bomber;
			unlock2.enabled = false;
		}
		else
		{
			bomberPlane.texture = bomberLocked;
			unlock2.enabled = true;
			
		}
		
		// With both planes owned, the restore button is hidden.
		if(unlockedPlanes == 2)
		{
			restoreButton.enabled = false;
		}
	}
	
	/// <summary>
	/// Matches the music toggle's image to AudioManager.canPlaySound.
	/// </summary>
	void CheckSound()
	{
		
		if(managerAudio.canPlaySound)
		{
			sound.texture = onImage;
		}
		else
		{
			sound.texture = offImage;
		}
	}


	/// <summary>
	/// Resets the missile timer and flag, then arms the plane. Drone gets 20 missiles with the
	/// count shown, Stealth gets 10000 with the count hidden, and M346 or any other value gets
	/// none. Backing fields are written directly.
	/// </summary>
	public void CheckMissilePower(JetFighter fighter)
	{
		lastMissileFireTime = 0;
		canLauchMissile = false;
		switch(fighter)
		{
		case JetFighter.M346:
			canLauchMissile = false;
			break;

		case JetFighter.Drone:
			if(hasDrone)
			{
				canLauchMissile = true;
				missile.enabled = true;

				_missileCount = 20;

				Color tempColor = missile.color;
				tempColor.a = 1;
				missile.color = tempColor;

				missileCountText.enabled = true;
			}

			break;

		case JetFighter.Stealth:
			if(hasStealth){
				missile.enabled = true;
				
				canLauchMissile = true;
				
				_missileCount = 10000;
				Color tempColor = missile.color;
				tempColor.a = 1;
				missile.color = tempColor;
				missileCountText.enabled = false;
			}
			
			break;
		}

		// The count text is refreshed only for a plane that can launch missiles.
		if(canLauchMissile == true){
			missileCountText.text = "" + _missileCount;
		}
	}

	/// <summary>
	/// Matches the sound-effects toggle's image to AudioManager.canPlayFX.
	/// </summary>
	void CheckEffect()
	{
		
		if(managerAudio.canPlayFX)
		{
			soundFX.texture = onImage;
		}
		else{
			soundFX.texture = offImage;
		}
	}

	/// <summary>
	/// Handles input once per frame: the Android back key, arrow keys or touches, mouse releases,
	/// and then snapping the plane scroll box.
	/// </summary>
	void Update()
	{

        bool hasTouchInput = true;



        // On Android, the back key quits the app unless the ad SDK reports that it handled the
        // press.
        if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
                if (CBExternal.onBackPressed())
                {
                    return;
                }
                Application.Quit();
			}

		}



		// These record only this frame's swipe and are read by the scrolling region below.
		bool swiped = false;
		float swipeDirection = 0.0f;
        Vector3 scrollBoxPosition = scrollBox.position;

		// A right arrow counts as a leftward swipe (-100), which advances to the next page, and a
		// left arrow goes back.
		if(mouseEnabled){

			if(Input.GetKeyUp(KeyCode.RightArrow)){
				Debug.Log("Right Plane"); 
				
				if(_currentGUI == MainGUI.SelectPlane){
					swipeDirection = -100;
					swiped = true;
				}
			}

			else if(Input.GetKeyUp(KeyCode.LeftArrow)){
				Debug.Log("Left Plane");
				
				if(_currentGUI == MainGUI.SelectPlane){
					swipeDirection = +100;
					swiped = true;
				}
			}

			if(currentUI == MainGUI.SelectPlane){
				canScroll = true;
			}
			else{
				canScroll = false;
			}
		}else{


			// Touches are handled by phase. Began records the start point and stops snapping while
			// the finger is down. Moved drags the box. Ended decides on a swipe and runs CheckUI.
			foreach (Touch touch in Input.touches) {
				switch(touch.phase)
					{
					case TouchPhase.Began:
						
						if(touchID == -1){ touchID = touch.fingerId; }

						startPos = touch.position;

						canScroll = false;
						break;
						
					case TouchPhase.Moved:
                        if (_currentGUI == MainGUI.SelectPlane)
                        {
                            // A drag moves the box by delta × 0.1 × deltaTime, clamped to [-0.9,
                            // 0]. A 50-pixel move at deltaTime 0.016 shifts it 0.08.
                            scrollBoxPosition.x += touch.deltaPosition.x * 0.1f * Time.deltaTime;
                            scrollBoxPosition.x = Mathf.Clamp(scrollBoxPosition.x, -0.9f, 0.0f);
                            scrollBox.position = scrollBoxPosition;
                        }
						canScroll = false;
							
						break;
						
					case TouchPhase.Ended:
						
						Vector3 endPos = touch.position;

						if(_currentGUI == MainGUI.SelectPlane){
							float dist = Vector2.Distance(startPos, endPos);
							
							// A swipe must travel more than comfortZone pixels, mostly
							// horizontally. From (100,200) to (40,210), the distance is about
							// 60.8, dx is -60 and dy is 10, so it counts as a swipe toward the
							// next page.
							if(dist > comfortZone){
								swipeDirection = endPos.x - startPos.x;
								
								float yVal = endPos.y - startPos.y;
								
								if(Mathf.Abs(swipeDirection) > Mathf.Abs(yVal))
								{
									swiped = true;
								}
							}
						}

						
						if(currentUI == MainGUI.SelectPlane){
							canScroll = true;
						}
						else{
							canScroll = false;
						}


						// hasTouchInput is set true at the top of Update and never changed, so
						// CheckUI runs for every ended touch.
						if(hasTouchInput){
							CheckUI(touch);
						}
						
						break;

					case TouchPhase.Stationary:

						break;
				}
					
			}	
		}


		if(mouseEnabled == true){
			if(Input.GetMouseButtonUp(0))
			{
                CheckUIMouse();
			}
		}


		#region scrollingTheBoxes

		

		// page starts from the saved plane. A swipe moves it one step, clamped to 0 to 2. Without
		// a swipe in touch mode, page is chosen from the box position: above -0.25 is 0, down to
		// -0.69 is 1, and below that is 2. For example, x -0.5 gives page 1.
		if(canScroll)
		{
			page = jetSelected;

            if (swiped)
            {
                if (swipeDirection < 0)
                {
                    page++;
                }
                else
                {
                    page--;
                }
                page = Mathf.Clamp(page, 0, 2);

            }
            else if (!mouseEnabled)
            {
				if(scrollBoxPosition.x > -0.25f)
				{
					page = 0;
				}
				else if(scrollBoxPosition.x < 0.25f && scrollBoxPosition.x > -0.69f)
				{
					page = 1;
				}
				else if(scrollBoxPosition.x <= -0.69f)
				{
					page = 2;
				}
            }

            string desText = string.Empty;

            // MoveTowards advances the box at 1 unit per second toward the page's x, a little each
            // frame while canScroll stays true.
            switch (page)
            {
                case 0:
                    scrollBox.position = Vector3.MoveTowards(scrollBoxPosition, new Vector3(0.0f, scrollBoxPosition.y, scrollBoxPosition.z), Time.deltaTime);
                    desText = "COBRA with unlimited fire power";
                    break;
                case 1:
                    scrollBox.position = Vector3.MoveTowards(scrollBoxPosition, new Vector3(-0.45f, scrollBoxPosition.y, scrollBoxPosition.z), Time.deltaTime);
                    desText = "COBRA with unlimited fire power and some missiles";
                    break;
                default:
                    scrollBox.position = Vector3.MoveTowards(scrollBoxPosition, new Vector3(-0.9f, scrollBoxPosition.y, scrollBoxPosition.z), Time.deltaTime);
                    desText = "COBRA with unlimited weapons";
                    break;
            }
            // On a page change, the choice is saved and the description is retyped.
            // StopAllCoroutines stops every coroutine this component started, not only the
            // typewriter.
            if (jetSelected != page)
            {
                jetSelected = page;
                PlayerPrefs.SetInt("plane", jetSelected);
                managerAudio.PlayEffect(SoundEffect.Swipe);
                canEdit = false;
                StopAllCoroutines();
                textIndex = 0;
                canEdit = true;
                descriptionText.text = string.Empty;
                StartCoroutine(EditText(desText.ToCharArray()));
            }
		}

		// Also saves page changes made outside scrolling, such as the purchase setters setting
		// page 1 or 2.
		if(jetSelected != page)
		{
			jetSelected = page;
			PlayerPrefs.SetInt("plane", jetSelected);
		}

		#endregion

	}




	/// <summary>
	/// The mouse version of the tap handler. In each state the buttons are tested in if-else order,
	/// so only the first one hit acts on a click.
	/// </summary>
	void CheckUIMouse()
	{
		Vector2 mouse = Input.mousePosition;
		
		switch(_currentGUI)
		{
		case MainGUI.MainMenu:
			
			if( play.HitTest(mouse) ){
				ActivateChildren(mainMenu,false);

				currentUI = MainGUI.SelectPlane;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if( settings.HitTest(mouse) ){
				currentUI = MainGUI.Settings;	
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(moreApps.HitTest(mouse)){
                if (PlayerPrefs.GetInt("ads") == 0)
                {
                    CBExternal.showMoreApps(CBLocation.Default);
                }

				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(leaderboard.enabled && leaderboard.HitTest(mouse)){
				Social.ShowLeaderboardUI();
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			break;
			
		case MainGUI.SelectPlane:
			if( SPlay.HitTest(mouse) ){
				
				// Both branches enter GameMenu, so play starts with whichever page is selected.
				if(jetSelected == 0 || (jetSelected == 1 && hasDrone) || (jetSelected == 2 && hasStealth)){
					
					currentUI = MainGUI.GameMenu;
				}
				else{
					
					currentUI = MainGUI.GameMenu;
				}
				
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(!changingPlane && SBack.HitTest(mouse) ){
                
				currentUI = MainGUI.MainMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(!_hasDrone && unlock1.HitTest(mouse) ){
                
				isOverMenu = 0;
				chosenjet = JetFighter.Drone;
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(!_hasStealth && unlock2.HitTest(mouse) ){
                
				isOverMenu = 0;
				chosenjet = JetFighter.Stealth;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(restoreButton.HitTest(mouse)){
				if(hasStealth && hasDrone)
				{
					return;
				}
			}
			
			break;
			
		case MainGUI.Settings:
			if( sound.HitTest(mouse) ){
				managerAudio.canPlaySound = !managerAudio.canPlaySound;
				CheckSound();
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if( soundFX.HitTest(mouse) ){
				managerAudio.canPlayFX = !managerAudio.canPlayFX;
				CheckEffect();
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if( setBack.HitTest(mouse) ){
				
				currentUI = MainGUI.MainMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			break;
			
		case MainGUI.GameMenu:
			
			if( pause.HitTest(mouse) ){
				currentUI = MainGUI.Pause;
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(canLauchMissile == true && missile.HitTest(mouse)){
				float now = Time.time;
				float elapsedTime = now - lastMissileFireTime;
				if(elapsedTime > 0.7f){
					
					managerEnemy.LaunchMissile();
				}
			}
			else if(fire.HitTest(mouse)){
                float now = Time.time;
                if (now - fireTime > 0.15f)
                {
                    fireTime = now;

					managerEnemy.SpawnBullet((JetFighter)jetSelected);
					managerAudio.PlayEffect(SoundEffect.Fire);
				}
			}
			else if(changePlaneInGame.HitTest(mouse)){
				changingPlane = true;
				managerGame.PauseGame(true);
				currentUI = MainGUI.SelectPlane;
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			break;
			
		case MainGUI.Pause:
			// Collision detection is turned off before the switch to the menu and the StopGame
			// call.
			if( Quit.HitTest(mouse) ){
				goingFromGame = true;
				player.candetectCollision = false;
				currentUI = MainGUI.MainMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
				managerGame.StopGame();
			}
			else if( Resume.HitTest(mouse) ){
				
				resuming = true;
				currentUI = MainGUI.GameMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(changePlane.HitTest(mouse)){
				changingPlane = true;
				
				currentUI = MainGUI.SelectPlane;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			
			break;
			
		case MainGUI.GameOver:
			if( main_menu.HitTest(mouse) ){
				goingFromGame = true;
				
				managerAudio.PlayEffect(SoundEffect.Button);
				currentUI = MainGUI.MainMenu;
				
				
				managerGame.StopGame();
			}
			else if ( play_again.HitTest(mouse) ){
				replaying = true;
				managerGame.StopGame();
				
				managerAudio.PlayEffect(SoundEffect.Button);
				currentUI = MainGUI.GameMenu;
				
				managerGame.StartGame();
			}
			else if(getMoreLives.HitTest(mouse)){
				chosenjet = JetFighter.MoreLives;
				isOverMenu = 1;
				currentUI = MainGUI.PurchaseMenu;
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			break;
			
		case MainGUI.CongratsMenu:
			if(continueButton.HitTest(mouse)){
				
				continuing = true;
				currentUI = MainGUI.GameMenu;
				managerAudio.PlayEffect(SoundEffect.Button);
				
			}
			
			break;
			
		case MainGUI.PurchaseMenu:
			// Starts the store purchase for chosenjet and leaves the state unchanged. For the
			// more-lives product, completion is handled by the handler added in Start.
			if(yes.HitTest(mouse)){
				
				cancelledPurchase = false;
				switch(chosenjet)
					{
					case JetFighter.Stealth:
                        Debug.Log("Stealth" + SmartIAP.Instance().GetItemPrice("com.warriors.jetfighter.assasin"));
						SmartIAP.Instance().Purchase("com.warriors.jetfighter.assasin");
						break;
					
					case JetFighter.Drone:
                        Debug.Log("Drone" + SmartIAP.Instance().GetItemPrice("com.warriors.jetfighter.doom")); 
						SmartIAP.Instance().Purchase("com.warriors.jetfighter.doom");
						break;

					case JetFighter.MoreLives:
					Debug.Log("Lives");
					SmartIAP.Instance().Purchase("com.veldaria.spaceshooter.morelives");
					break;

                    case JetFighter.noads:
                    Debug.Log("Remove Adds");
                    SmartIAP.Instance().Purchase("com.veldaria.spaceshooter.morelives");
                    break;
					}

				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(no.HitTest(mouse)){
				cancelledPurchase = true;
				if(isOverMenu == 1){
					isOverMenu = 0;
					currentUI = MainGUI.GameOver;
				}else if(isOverMenu == 2){
					isOverMenu = 0;
					currentUI = MainGUI.Pause;
					LoadPrevUI();
				}else if(isOverMenu == 3){
					goingFromGame = true;
					currentUI = MainGUI.MainMenu;
					LoadPrevUI();
				}else{
					currentUI = MainGUI.SelectPlane;
				}
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			break;
		// Use goes back to plane selection without a refade because alertShown is set. Unlock buys
		// the product for the current page.
		case MainGUI.PlaneAlert:
			if(useButton.HitTest(mouse)){
				currentUI = MainGUI.SelectPlane;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(unlock2Button.HitTest(mouse)){
				switch((JetFighter)jetSelected)
				{
					case JetFighter.Stealth:
					SmartIAP.Instance().Purchase("com.warriors.jetfighter.assasin");
					break;
					
					case JetFighter.Drone:
					SmartIAP.Instance().Purchase("com.warriors.jetfighter.doom");
					break;
				}
				managerAudio.PlayEffect(SoundEffect.Button);
			}

			break;
		default:
			break;
		}
		
	}


	/// <summary>
	/// The touch version of CheckUIMouse, driven by the position of an ended touch. It matches the
	/// mouse version except that Play does not hide the main menu here, because the SelectPlane
	/// transition does that.
	/// </summary>
	void CheckUI(Touch touch)
	{
		Vector2 mouse = touch.position;
		
		switch(_currentGUI)
		{
		case MainGUI.MainMenu:
			
			if( play.HitTest(mouse) ){
				currentUI = MainGUI.SelectPlane;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if( settings.HitTest(mouse) ){
				currentUI = MainGUI.Settings;	
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(moreApps.HitTest(mouse)){
                if (PlayerPrefs.GetInt("ads") == 0)
                {
                    CBExternal.showMoreApps(CBLocation.Default);
                }

				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(leaderboard.enabled && leaderboard.HitTest(mouse)){
				Social.ShowLeaderboardUI();
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			break;
			
		case MainGUI.SelectPlane:
			if( SPlay.HitTest(mouse) ){
				
				if(jetSelected == 0 || (jetSelected == 1 && hasDrone) || (jetSelected == 2 && hasStealth)){
					
					currentUI = MainGUI.GameMenu;
				}
				else{
					
					currentUI = MainGUI.GameMenu;
				}
				
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(!changingPlane && SBack.HitTest(mouse) ){
                
				currentUI = MainGUI.MainMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(!_hasDrone && unlock1.HitTest(mouse) ){
                
				isOverMenu = 0;
				chosenjet = JetFighter.Drone;
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(!_hasStealth && unlock2.HitTest(mouse) ){
                
				isOverMenu = 0;
				chosenjet = JetFighter.Stealth;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(restoreButton.HitTest(mouse)){
				if(hasStealth && hasDrone)
				{
					return;
				}
			}
			
			break;
			
		case MainGUI.Settings:
			if( sound.HitTest(mouse) ){
				managerAudio.canPlaySound = !managerAudio.canPlaySound;
				CheckSound();
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if( soundFX.HitTest(mouse) ){
				managerAudio.canPlayFX = !managerAudio.canPlayFX;
				CheckEffect();
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if( setBack.HitTest(mouse) ){
				
				currentUI = MainGUI.MainMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			break;
			
		case MainGUI.GameMenu:
			
			if( pause.HitTest(mouse) ){
				currentUI = MainGUI.Pause;
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(canLauchMissile == true && missile.HitTest(mouse)){
				float now = Time.time;
				float elapsedTime = now - lastMissileFireTime;
				
				if(elapsedTime > 0.7f){
					
					managerEnemy.LaunchMissile();
				}
			}
			else if(fire.HitTest(mouse)){
                float now = Time.time;
                if (now - fireTime > 0.15f)
                {
                    fireTime = now;

					managerEnemy.SpawnBullet((JetFighter)jetSelected);
					managerAudio.PlayEffect(SoundEffect.Fire);
				}
			}
			else if(changePlaneInGame.HitTest(mouse)){
				changingPlane = true;
				managerGame.PauseGame(true);
				currentUI = MainGUI.SelectPlane;
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			break;
			
		case MainGUI.Pause:
			if( Quit.HitTest(mouse) ){
				goingFromGame = true;
				player.candetectCollision = false;
				currentUI = MainGUI.MainMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
				managerGame.StopGame();
			}
			else if( Resume.HitTest(mouse) ){
				
				resuming = true;
				currentUI = MainGUI.GameMenu;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			else if(changePlane.HitTest(mouse)){
				changingPlane = true;
				
				currentUI = MainGUI.SelectPlane;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			
			break;
			
		case MainGUI.GameOver:
			if( main_menu.HitTest(mouse) ){
				goingFromGame = true;
				
				managerAudio.PlayEffect(SoundEffect.Button);
				currentUI = MainGUI.MainMenu;
				
				
				managerGame.StopGame();
			}
			else if ( play_again.HitTest(mouse) ){
				replaying = true;
				managerGame.StopGame();
				
				managerAudio.PlayEffect(SoundEffect.Button);
				currentUI = MainGUI.GameMenu;
				
				managerGame.StartGame();
			}
			else if(getMoreLives.HitTest(mouse)){
				chosenjet = JetFighter.MoreLives;
				isOverMenu = 1;
				currentUI = MainGUI.PurchaseMenu;
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			break;
			
		case MainGUI.CongratsMenu:
			if(continueButton.HitTest(mouse)){
				
				continuing = true;
				currentUI = MainGUI.GameMenu;
				managerAudio.PlayEffect(SoundEffect.Button);
				
			}
			
			break;
			
		case MainGUI.PurchaseMenu:
			if(yes.HitTest(mouse)){
				
				cancelledPurchase = false;
				switch(chosenjet)
				{
					case JetFighter.Stealth:
					Debug.Log("Stealth" + SmartIAP.Instance().GetItemPrice("com.warriors.jetfighter.assasin"));
					SmartIAP.Instance().Purchase("com.warriors.jetfighter.assasin");
					break;
					
					case JetFighter.Drone:
					Debug.Log("Drone" + SmartIAP.Instance().GetItemPrice("com.warriors.jetfighter.doom")); 
                        SmartIAP.Instance().Purchase("com.warriors.jetfighter.doom");
					break;
					
					case JetFighter.MoreLives:
					Debug.Log("Lives");
					SmartIAP.Instance().Purchase("com.veldaria.spaceshooter.morelives");
					break;

                    case JetFighter.noads:
                    Debug.Log("Remove Ads");
                    SmartIAP.Instance().Purchase("com.veldaria.spaceshooter.morelives");
                    break;
				}
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			else if(no.HitTest(mouse)){
				cancelledPurchase = true;
				if(isOverMenu == 1){
					isOverMenu = 0;
					currentUI = MainGUI.GameOver;
				}else if(isOverMenu == 2){
					isOverMenu = 0;
					currentUI = MainGUI.Pause;
					LoadPrevUI();
				}else if(isOverMenu == 3){
					goingFromGame = true;
					currentUI = MainGUI.MainMenu;
					LoadPrevUI();
				}else{
					currentUI = MainGUI.SelectPlane;
				}
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			break;
		case MainGUI.PlaneAlert:
			if(useButton.HitTest(mouse)){
				currentUI = MainGUI.SelectPlane;
				
				managerAudio.PlayEffect(SoundEffect.Button);
			}else if(unlock2Button.HitTest(mouse)){
				switch((JetFighter)jetSelected)
				{
					case JetFighter.Stealth:
					SmartIAP.Instance().Purchase("com.warriors.jetfighter.assasin");
					break;
					
					case JetFighter.Drone:
					SmartIAP.Instance().Purchase("com.warriors.jetfighter.doom");
					break;
				}
				managerAudio.PlayEffect(SoundEffect.Button);
			}
			
			break;
		default:
			break;
		}
		
	}





	void ScoreReportCallback(bool result){
		Debug.Log("Score reported: )" + result);
	}

	/// <summary>
	/// Logs the report and submits the score through Unity's Social API. ScoreReportCallback logs
	/// the result.
	/// </summary>
	void ReportScore(long score, string leaderboardID)
	{
		Debug.Log("Reporting score "+ score + " on leaderboard " + leaderboardID);
		Social.ReportScore(score,leaderboardID,ScoreReportCallback);

	}





	/// <summary>
	/// Recursively sets the root and every descendant to the same active state. This also overrides
	/// children that had been switched separately.
	/// </summary>
	void ActivateChildren(GameObject root, bool active){
		root.SetActive(active);

		foreach(Transform child in root.transform){
			ActivateChildren(child.gameObject, active);
		}
	}


	/// <summary>
	/// Switches to prevUI and then closes the purchase overlay, which the state change does not
	/// close by itself.
	/// </summary>
	public void LoadPrevUI(){
		currentUI = prevUI;
		ActivateChildren(purchaseMenu, false);
	}










	#region Swipe

	/// <summary>
	/// Enables the snapping block in Update. It is recomputed on key or touch release, and
	/// touch-down clears it.
	/// </summary>
	bool canScroll;

	/// <summary>
	/// The minimum distance in pixels, between touch start and end, for a release to count as a
	/// swipe.
	/// </summary>
	private float comfortZone = 30f;
	/// <summary>
	/// Set to the finger id of the first touch that begins while it holds -1.
	/// </summary>
	private int touchID = -1;

	/// <summary>
	/// The page being shown (0 to 2). Awake replaces the -1 with the saved plane.
	/// </summary>
	private int page = -1;

	Vector2 startPos, endPos;

	/// <summary>
	/// One-shot flags set before a currentUI assignment. The matching branch of the setter clears
	/// each one.
	/// </summary>
	private bool resuming;
	private bool goingFromGame;
	private bool replaying;
	private bool changingPlane;
	private bool continuing;
	private bool restoredLiife;
	private bool alertShown;

	/// <summary>
	/// Return target codes for the purchase prompt's No button: 1 is game over, 2 is pause, 3 is
	/// main menu, and 0 is plane selection.
	/// </summary>
	private int isOverMenu;

	/// <summary>
	/// True when returning from a declined or completed purchase, so GameOver and SelectPlane skip
	/// their full entry.
	/// </summary>
	[HideInInspector]
	public bool cancelledPurchase;

	/// <summary>
	/// Published to GameManager.videoAvailable after each state change.
	/// </summary>
	private bool canShowMovie = true;

	/// <summary>
	/// The selected page, saved under "plane". The purchase setters may write 4 or 5 to that key,
	/// which CheckPlanes treats as the default position.
	/// </summary>
	int jetSelected;
	#endregion


	public Color fadeColor;

	EnemyManager managerEnemy;

	Rect viewRect;
	Rect scrollRect;

    #region things
    public JetControl player;

    /// <summary>
    /// Lazy singleton: the getter returns a GUIManager already in the scene, or creates a new
    /// GameObject carrying one. An object created this way has no inspector references assigned.
    /// </summary>
    private static GUIManager mInstance = null;
    public static GUIManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<GUIManager>();

                if (mInstance == null)
                {
                    GameObject manager = new GameObject("GUIManager");

                    mInstance = manager.AddComponent<GUIManager>();
                }
            }
            return mInstance;
        }
    }
	#endregion
}
