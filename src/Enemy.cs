using UnityEngine;

/// <summary>
/// Pooled enemy plane. A disabled, inactive Enemy is an idle pool entry; Spawn sends it from ahead
/// of the player toward it, and Stop returns it to the pool. Its collider sits on a child on layer
/// "Enemy".
/// </summary>
public class Enemy : MonoBehaviour {

	// hits that down a plane; a missile raises hitCount to this at once
	public const int downCount = 3;

	public JetFighter fighter;
	[HideInInspector]
	public int hitCount = 0;
	[HideInInspector]
	public Transform blastEffect;

	private Transform thisTransform;
	private GameObject thisObject;
	private GameManager managerGame;
	private EnemyManager managerEnemy;
	private bool gamePaused = true;

	private bool burning = false;
	private bool missileLaunched = false;
	private float fireTime = 0f;

	private const float speed = 40f;
	private const float fireInterval = 2f;
	private const float missileRange = 150f;
	private const int points = 10;

	void Awake ()
	{
		thisTransform = transform;
		thisObject = gameObject;
		managerGame = GameManager.instance;
		managerEnemy = EnemyManager.instance;
		managerGame.OnGamePaused += OnGamePause;
		managerGame.OnGameStopped += OnGameStopped;
	}

	void OnGamePause(bool pause)
	{
		gamePaused = pause;
	}

	void OnGameStopped()
	{
		if(!enabled)
			return;
		Stop();
	}

	public void Spawn()
	{
		// the first activation runs Awake
		gameObject.SetActive(true);
		managerEnemy.RestoreEffect(blastEffect);
		blastEffect = null;
		hitCount = 0;
		burning = false;
		missileLaunched = false;
		fireTime = 0f;
		gamePaused = false;
		enabled = true;
		thisTransform.position = new Vector3(Random.Range(-20f, 20f), 10f, 400f);
	}

	public void Stop()
	{
		EnemyManager.instance.RestoreEffect(blastEffect);
		blastEffect = null;
		hitCount = 0;
		burning = false;
		enabled = false;
		thisObject.SetActive(false);
	}

	void Update ()
	{
		if(gamePaused)
			return;

		if(hitCount >= downCount)
		{
			managerGame.score += points;
			managerEnemy.BlastPlane(this);
			return;
		}
		if(hitCount > 0 && !burning)
		{
			burning = true;
			managerEnemy.BurnPlane(this);
		}

		thisTransform.position = thisTransform.position + Vector3.forward * -speed * Time.deltaTime;

		Vector3 pos = thisTransform.position;
		Vector3 playerPos = managerEnemy.player.position;
		if(pos.z < playerPos.z - 20f)
		{
			Stop();
			return;
		}

		fireTime += Time.deltaTime;
		if(fireTime >= fireInterval && pos.z > playerPos.z)
		{
			fireTime = 0f;
			managerEnemy.FireBulletAtPos(thisTransform, fighter);
		}

		if(!missileLaunched && pos.z > playerPos.z && (pos - playerPos).magnitude < missileRange)
		{
			missileLaunched = true;
			managerEnemy.LaunchMissile(thisTransform);
		}
	}
}
