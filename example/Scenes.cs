using UnityEngine;

/// <summary>
/// The two scenes of the game, built on the engine stand-in the way the Unity editor would have
/// laid them out: objects, components and the inspector values the scripts read.
/// </summary>
public static class Scenes
{
	public const int LayerPlayer = 8;
	public const int LayerEnemy = 9;
	public const int LayerGround = 10;
	// Layer of the GUI elements; the camera shows it on the menus (guiLayer) and hides it in flight.
	public const int LayerGUI = 5;

	public const int ScreenWidth = 800;
	public const int ScreenHeight = 480;

	/// <summary>Layers, screen size and the two scenes, "Intro" first.</summary>
	public static void Register()
	{
		Host.SetLayer(LayerPlayer, "Player");
		Host.SetLayer(LayerEnemy, "Enemy");
		Host.SetLayer(LayerGround, "Ground");
		Host.SetScreen(ScreenWidth, ScreenHeight);
		Host.RegisterScene("Intro", BuildIntro);
		Host.RegisterScene("GameScene", BuildGameScene);
	}

	#region Intro

	static void BuildIntro()
	{
		// Sources in inspector order: music, effects, explosion/crash alert.
		GameObject audio = new GameObject("AudioManager");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<AudioSource>();
		audio.AddComponent<AudioSource>();
		AudioManager manager = audio.AddComponent<AudioManager>();
		manager.buttonEffect = Clip("buttonEffect");
		manager.fireEffect = Clip("fireEffect");
		manager.missileEffect = Clip("missileEffect");
		manager.jetCrashAlert = Clip("jetCrashAlert");
		manager.explosionEffect = Clip("explosionEffect");
		manager.swipeEffect = Clip("swipeEffect");
		manager.jetFlying = Clip("jetFlying");
		manager.mainMenuSound = Clip("mainMenuSound");
		manager.settingsSound = Clip("settingsSound");

		GameObject movie = new GameObject("PlayMovie");
		PlayMovie playMovie = movie.AddComponent<PlayMovie>();
		GameObject loading = new GameObject("Loading");
		GUITexture loadingImage = loading.AddComponent<GUITexture>();
		loadingImage.texture = Tex("loading");
		loadingImage.pixelInset = new Rect(0, 0, ScreenWidth, ScreenHeight);
		loading.transform.parent = movie.transform;
		loading.SetActive(false);
		playMovie.loading = loading;
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	#endregion

	#region GameScene

	static void BuildGameScene()
	{
		// Camera first: it is Camera.main.
		GameObject cameraObject = new GameObject("Main Camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<Skybox>();
		cameraObject.transform.position = new Vector3(0, 20, -30);

		BuildGameManager();
		BuildEnemyManager();

		// Created before GUIManager.
		GameObject ads = new GameObject("AdColonyManager");
		AdColonyManager adColony = ads.AddComponent<AdColonyManager>();
		adColony.androidApId = "app_jetfighter_android";
		adColony.androidZoneId = "vz_jetfighter_android";

		BuildGUI(camera);

		// Grass waving in the wind.
		GameObject grass = new GameObject("Grass");
		grass.layer = LayerGround;
		Renderer renderer = grass.AddComponent<Renderer>();
		Material material = new Material();
		material.name = "Grass";
		material.SetVector("_WaveAndDistance", new Vector4(0, 0, 0, 2));
		renderer.material = material;
		grass.AddComponent<WindWaveAnimator>();
	}

	static void BuildGameManager()
	{
		GameObject go = new GameObject("GameManager");
		GameManager manager = go.AddComponent<GameManager>();
		// Indexed by JetFighter: M346 = 0, Drone = 1, Stealth = 2. The rotations make each jet's
		// shots fly level at y = 10 toward the enemies (+z).
		manager.planes = new Transform[] {
			Jet("M346", JetFighter.M346, Quaternion.Euler(154, 0, 0)),
			Jet("Drone", JetFighter.Drone, Quaternion.Euler(160, 0, 0)),
			Jet("Stealth", JetFighter.Stealth, Quaternion.Euler(30, 0, 0)),
		};
	}

	static Transform Jet(string name, JetFighter fighter, Quaternion rotation)
	{
		GameObject go = new GameObject(name);
		go.layer = LayerPlayer;
		go.transform.rotation = rotation;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		Collider collider = go.AddComponent<Collider>();
		collider.radius = 3;
		JetControl control = go.AddComponent<JetControl>();
		control.fighter = fighter;
		Host.MakePrefab(go);
		return go.transform;
	}

	static void BuildEnemyManager()
	{
		GameObject go = new GameObject("EnemyManager");
		EnemyManager manager = go.AddComponent<EnemyManager>();

		manager.prefabBullet = Projectile<Bullet>("Bullet", 1f);
		manager.prefabBulletPlayer = Projectile<BulletPlayer>("BulletPlayer", 1f);
		// An idle missile is inactive and disabled; Hit wakes it.
		manager.prefabMissile = Projectile<Missile2>("Missile2", 1.5f);
		manager.prefabMissile.GetComponent<Missile2>().enabled = false;
		manager.prefabMissile.gameObject.SetActive(false);
		manager.prefabEnemy = EnemyPrefab("F16A", JetFighter.F16A, Quaternion.Euler(0, -90, 0));
		manager.prefabEnemy02 = EnemyPrefab("SpaceScout", JetFighter.M346, Quaternion.identity);

		// Pools, far from the play area.
		manager.cacheEnemy = Cache("CacheEnemy");
		manager.cacheBulletPlayer = Cache("CacheBulletPlayer");
		manager.cacheBulletEnemy = Cache("CacheBulletEnemy");
		manager.cacheMissile = Cache("CacheMissile");
		manager.particleCache = Cache("ParticleCache");
		// Fire effects that BurnPlane hangs on burning planes.
		for (int i = 0; i < 6; ++i)
		{
			GameObject fire = new GameObject("Fire" + i);
			fire.AddComponent<ParticleSystem>();
			fire.transform.parent = manager.particleCache;
			fire.transform.localPosition = Vector3.zero;
			fire.SetActive(false);
		}

		// Explosions, parked where RestoreBlastEffect puts them back.
		GameObject blasts = new GameObject("Blasts");
		blasts.transform.position = new Vector3(0, 0, 600);
		manager.listBlast = new ParticleSystem[4];
		for (int i = 0; i < manager.listBlast.Length; ++i)
		{
			GameObject blast = new GameObject("Blast" + i);
			manager.listBlast[i] = blast.AddComponent<ParticleSystem>();
			blast.transform.parent = blasts.transform;
			blast.transform.localPosition = Vector3.zero;
			blast.SetActive(false);
		}
	}

	/// <summary>
	/// Bullet, BulletPlayer or Missile2 prefab: the script, a kinematic Rigidbody, a Collider. Bullets
	/// stay active and enabled so that their Start runs while they sit in their cache (it records the
	/// cache as their home).
	/// </summary>
	static Transform Projectile<T>(string name, float radius) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(name);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		Collider collider = go.AddComponent<Collider>();
		collider.radius = radius;
		go.AddComponent<T>();
		Host.MakePrefab(go);
		return go.transform;
	}

	/// <summary>
	/// Idle enemy: Enemy disabled, kinematic Rigidbody, object inactive; its collider on the child
	/// "Body" on layer Enemy.
	/// </summary>
	static Transform EnemyPrefab(string name, JetFighter fighter, Quaternion rotation)
	{
		GameObject go = new GameObject(name);
		go.transform.rotation = rotation;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.fighter = fighter;
		enemy.enabled = false;

		GameObject hull = new GameObject("Body");
		hull.layer = LayerEnemy;
		hull.transform.parent = go.transform;
		hull.transform.localPosition = Vector3.zero;
		Collider collider = hull.AddComponent<Collider>();
		collider.radius = 5;

		go.SetActive(false);
		Host.MakePrefab(go);
		return go.transform;
	}

	static Transform Cache(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(0, -1000, -1000);
		return go.transform;
	}

	/// <summary>
	/// Screen cells for the GUI: 8 columns of 100 px by 5 rows of 80 px (y 0..400), a button of
	/// 90x70 in each, handed out in order. The strip y 400..480 holds no button (swipes go there).
	/// </summary>
	sealed class Cells
	{
		int next;
		public Rect Next()
		{
			int column = next % 8;
			int row = next / 8;
			next++;
			return new Rect(column * 100 + 5, row * 80 + 5, 90, 70);
		}
	}

	static void BuildGUI(Camera camera)
	{
		Cells cells = new Cells();

		GameObject go = new GameObject("GUIManager");
		GUIManager gui = go.AddComponent<GUIManager>();
		gui.mainCamera = camera;
		gui.guiLayer = 1 << LayerGUI;
		gui.gameLayer = (1 << 0) | (1 << LayerPlayer) | (1 << LayerEnemy) | (1 << LayerGround);
		gui.fadeColor = Color.black;
		// A phone build reads touches, not the mouse.
		gui.mouseEnabled = Application.platform != RuntimePlatform.Android;

		// Images.
		gui.bomber = Tex("bomber");
		gui.bomberLocked = Tex("bomberLocked");
		gui.fighterUnlocked = Tex("fighterUnlocked");
		gui.fighterLocked = Tex("fighterLocked");
		gui.onImage = Tex("onImage");
		gui.offImage = Tex("offImage");
		gui.congratsImages = new Texture[] { Tex("congrats1"), Tex("congrats2"), Tex("congrats3") };
		gui.timerImages = new Texture[] { Tex("timer3"), Tex("timer2"), Tex("timer1") };

		// Main menu (the only menu active at start).
		gui.mainMenu = Menu("MainMenu", go, true);
		gui.play = Button("play", gui.mainMenu, cells);
		gui.settings = Button("settings", gui.mainMenu, cells);
		gui.moreApps = Button("moreApps", gui.mainMenu, cells);
		gui.leaderboard = Button("leaderboard", gui.mainMenu, cells);
		GUITexture character = Button("character", gui.mainMenu, cells);
		CharacterAnimator animator = character.gameObject.AddComponent<CharacterAnimator>();
		animator.textures = new Texture[] { Tex("character0"), Tex("character1"), Tex("character2"), Tex("character3") };
		animator.framesPerSecond = 12;
		gui.charAnim = animator;

		// Settings.
		gui.settingsMenu = Menu("SettingsMenu", go, false);
		gui.sound = Button("sound", gui.settingsMenu, cells);
		gui.soundFX = Button("soundFX", gui.settingsMenu, cells);
		gui.setBack = Button("setBack", gui.settingsMenu, cells);
		gui.sound.texture = gui.onImage;
		gui.soundFX.texture = gui.onImage;

		// Plane selection; the plane images and their unlock buttons scroll in scrollBox.
		gui.selectMenu = Menu("SelectMenu", go, false);
		gui.SBack = Button("SBack", gui.selectMenu, cells);
		gui.SPlay = Button("SPlay", gui.selectMenu, cells);
		gui.restoreButton = Button("restoreButton", gui.selectMenu, cells);
		GameObject scroll = new GameObject("ScrollBox");
		scroll.layer = LayerGUI;
		scroll.transform.parent = gui.selectMenu.transform;
		scroll.transform.position = Vector3.zero;
		gui.scrollBox = scroll.transform;
		gui.fighterPlane = Button("fighterPlane", scroll, cells);
		gui.unlock1 = Button("unlock1", scroll, cells);
		gui.bomberPlane = Button("bomberPlane", scroll, cells);
		gui.unlock2 = Button("unlock2", scroll, cells);
		gui.fighterPlane.texture = gui.fighterLocked;
		gui.bomberPlane.texture = gui.bomberLocked;
		gui.descriptionText = Text("descriptionText", gui.selectMenu, "");

		// Flight.
		gui.gameMenu = Menu("GameMenu", go, false);
		gui.pause = Button("pause", gui.gameMenu, cells);
		gui.fire = Button("fire", gui.gameMenu, cells);
		gui.missile = Button("missile", gui.gameMenu, cells);
		gui.changePlaneInGame = Button("changePlaneInGame", gui.gameMenu, cells);
		gui.missileCountText = Text("missileCountText", gui.gameMenu, "");

		// Pause.
		gui.pauseMenu = Menu("PauseMenu", go, false);
		gui.Resume = Button("Resume", gui.pauseMenu, cells);
		gui.Quit = Button("Quit", gui.pauseMenu, cells);
		gui.changePlane = Button("changePlane", gui.pauseMenu, cells);

		// Game over.
		gui.overMenu = Menu("OverMenu", go, false);
		gui.main_menu = Button("main_menu", gui.overMenu, cells);
		gui.play_again = Button("play_again", gui.overMenu, cells);
		gui.getMoreLives = Button("getMoreLives", gui.overMenu, cells);

		// Level up.
		gui.congratsMenu = Menu("CongratsMenu", go, false);
		gui.levelCounter = Button("levelCounter", gui.congratsMenu, cells);
		gui.continueButton = Button("continueButton", gui.congratsMenu, cells);
		gui.levelCounter.texture = gui.congratsImages[0];

		// Purchase.
		gui.purchaseMenu = Menu("PurchaseMenu", go, false);
		gui.yes = Button("yes", gui.purchaseMenu, cells);
		gui.no = Button("no", gui.purchaseMenu, cells);
		gui.priceText = Text("priceText", gui.purchaseMenu, "");
		gui.planeText = Text("planeText", gui.purchaseMenu, "");
		gui.buyText = Text("buyText", gui.purchaseMenu, "BUY");

		// Restore life countdown.
		gui.restorationMenu = Menu("RestorationMenu", go, false);
		gui.counter = Button("counter", gui.restorationMenu, cells);
		gui.counter.texture = gui.timerImages[0];

		// Locked plane alert.
		gui.planeAlert = Menu("PlaneAlert", go, false);
		gui.useButton = Button("useButton", gui.planeAlert, cells);
		gui.unlock2Button = Button("unlock2Button", gui.planeAlert, cells);
		gui.textPlane = Text("textPlane", gui.planeAlert, "");
		gui.textPrice = Text("textPrice", gui.planeAlert, "");
		gui.textAlert = Text("textAlert", gui.planeAlert, "This plane is locked");

		// Full-screen fade shown when the flight starts; FadeTexture starts disabled.
		GameObject fade = new GameObject("FadeMenu");
		fade.layer = LayerGUI;
		GUITexture fadeImage = fade.AddComponent<GUITexture>();
		fadeImage.texture = Tex("fade");
		fadeImage.pixelInset = new Rect(0, 0, ScreenWidth, ScreenHeight);
		FadeTexture fadeTexture = fade.AddComponent<FadeTexture>();
		fadeTexture.enabled = false;
		gui.fadeMenu = fadeTexture;
	}

	static GameObject Menu(string name, GameObject parent, bool active)
	{
		GameObject go = new GameObject(name);
		go.layer = LayerGUI;
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static GUITexture Button(string name, GameObject menu, Cells cells)
	{
		GameObject go = new GameObject(name);
		go.layer = LayerGUI;
		go.transform.parent = menu.transform;
		GUITexture button = go.AddComponent<GUITexture>();
		button.texture = Tex(name);
		button.pixelInset = cells.Next();
		return button;
	}

	static GUIText Text(string name, GameObject menu, string text)
	{
		GameObject go = new GameObject(name);
		go.layer = LayerGUI;
		go.transform.parent = menu.transform;
		GUIText label = go.AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	#endregion

	static Texture2D Tex(string name)
	{
		Texture2D texture = new Texture2D();
		texture.name = name;
		return texture;
	}
}
