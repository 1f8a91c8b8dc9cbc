using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs a flight: makes the chosen jet, starts, pauses and stops the game through its events, and
/// watches health and score for game over and level up.
/// </summary>
public class GameManager : MonoBehaviour {

	private static GameManager mInstance = null;

	public static GameManager instance
	{
		get {
			if(mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(GameManager)) as GameManager;
				if(mInstance == null)
				{
					mInstance = new GameObject("GameManager").AddComponent<GameManager>();
				}
			}
			return mInstance;
		}
	}

	// jet prefabs in JetFighter order: M346, Drone, Stealth
	public Transform[] planes;

	public event Action<bool> OnGamePaused;
	public event Action OnGameStopped;
	public event Action OnGameStarted;

	[HideInInspector]
	public int health = 100;
	public int reducablehealth = 2;
	[HideInInspector]
	public int score = 0;

	public static bool videoAvailable = false;

	private const int fullHealth = 100;
	private const int lowHealth = 30;
	// each level needs this many more points, up to level 3
	private const int levelScore = 100;
	private const int lastLevel = 3;

	private Vector3 startPosition = new Vector3(0, 10, 0);

	private Transform[] jets;
	private List<Transform> jetParts = new List<Transform>();
	private Transform jet;
	private JetControl jetControl;

	private EnemyManager managerEnemy;

	private bool running = false;
	private bool paused = false;
	private bool burning = false;

	void Awake ()
	{
		managerEnemy = EnemyManager.instance;
	}

	void Start ()
	{
		AudioManager.instance.Register();
	}

	void Update ()
	{
		if(!running || paused || !jet)
			return;

		if(health <= 0)
		{
			managerEnemy.BlastPlane(jetControl.fighter);
			jet.gameObject.SetActive(false);
			PauseGame(true);
			GUIManager.instance.currentUI = GUIManager.MainGUI.GameOver;
			return;
		}

		if(!burning && health <= lowHealth)
		{
			burning = true;
			managerEnemy.BurnPlane(jetControl.fighter);
			AudioManager.instance.PlayEffect(SoundEffect.CrashAlert);
		}

		if(managerEnemy.level < lastLevel && score >= (managerEnemy.level + 1) * levelScore)
		{
			managerEnemy.level++;
			GUIManager.instance.currentUI = GUIManager.MainGUI.CongratsMenu;
		}
	}

	/// <summary>
	/// Shows the jet saved in PlayerPrefs "plane", making it the first time, and hides the last one.
	/// </summary>
	public void CreatePlayer()
	{
		int plane = Mathf.Clamp(PlayerPrefs.GetInt("plane"), 0, planes.Length - 1);
		if(jets == null)
			jets = new Transform[planes.Length];

		if(jet && jet != jets[plane])
		{
			ReturnEffects();
			jet.gameObject.SetActive(false);
		}

		if(!jets[plane])
		{
			jets[plane] = Instantiate(planes[plane]) as Transform;
			foreach(Transform part in jets[plane])
			{
				jetParts.Add(part);
			}
		}

		jet = jets[plane];
		jetControl = jet.GetComponent<JetControl>();
		managerEnemy.player = jet;
		GUIManager.instance.player = jetControl;
		PutJetBack();
	}

	public void StartGame()
	{
		if(running)
			return;
		running = true;
		paused = false;
		burning = false;
		health = fullHealth;
		score = 0;
		managerEnemy.level = 0;
		if(jet)
			PutJetBack();
		if(OnGameStarted != null)
			OnGameStarted();
	}

	public void PauseGame(bool pause)
	{
		paused = pause;
		if(OnGamePaused != null)
			OnGamePaused(pause);
	}

	public void StopGame()
	{
		running = false;
		if(jet)
			jet.gameObject.SetActive(false);
		if(OnGameStopped != null)
			OnGameStopped();
	}

	public void ReSpawnPlayer()
	{
		health = fullHealth;
		burning = false;
		PutJetBack();
		AudioManager.instance.PlayBackgroundMusic(Sound.JetFLying);
		PauseGame(false);
	}

	void PutJetBack()
	{
		ReturnEffects();
		jet.position = startPosition;
		jet.gameObject.SetActive(true);
		jetControl.candetectCollision = true;
	}

	// EnemyManager parents its fire effects to the jet; they go back to its cache
	void ReturnEffects()
	{
		List<Transform> effects = new List<Transform>();
		foreach(Transform child in jet)
		{
			if(!jetParts.Contains(child))
				effects.Add(child);
		}
		foreach(Transform effect in effects)
		{
			managerEnemy.RestoreEffect(effect);
		}
	}
}
