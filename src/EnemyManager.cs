/*
 * Pools and recycles enemy planes, bullets, missiles and particle effects for a shooter scene, and
 * drives the enemy spawn loop. Start builds every pool once through CreateCache, then subscribes
 * to GameManager pause, stop and start events. Each pool is a fixed array walked by its own index
 * that wraps to zero, so the oldest item is reused instead of a new object being instantiated.
 * Game start runs the SpawnEnemy coroutine and pause and stop halt it by name. Stop also rewinds
 * most of the indexes and hides the particle effects.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyManager : MonoBehaviour {

	private static EnemyManager mInstance = null;

	public static EnemyManager instance
	{
		get {
			// Lazy lookup: an EnemyManager already in the scene is used first, and a new
			// GameObject hosting one is created only if none exists.
			if(mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(EnemyManager)) as EnemyManager;
				if(mInstance == null)
				{					
					mInstance = new GameObject("EnemyManager").AddComponent<EnemyManager>();
				}
			}
			return mInstance;
		}
	}

	public Transform prefabBullet;
	public Transform prefabBulletPlayer;
	public Transform prefabMissile;
	public Transform prefabEnemy;
	public Transform prefabEnemy02;

	public Transform cacheEnemy;
	public Transform cacheBulletPlayer;
	public Transform cacheBulletEnemy;
	public Transform cacheMissile;
	public Transform particleCache;
	[HideInInspector]
	public Transform player;


	private Enemy[] listEnemy;
	private Enemy[] listEnemy02;
	private BulletPlayer[] listBulletPlayer;
	private Bullet[] listBulletEnemy;
	private Missile2 [] listMissilePlayer;
	private Missile2 [] listMissileEnemy;

	public ParticleSystem [] listBlast;
	private GameObject [] listParts;
	private GameObject [] enemies;
	private int indexEnemy = 0;
	private int indexBulletEnemy = 0;
	private int indexBulletPlayer = 0;
	private int indexMissilePlayer = 0;
	private int indexParticle = 0;
	private int indexBlast = 0;
	private int indexEnemy02 = 0;
	private int indexMissileEnemy = 0;
	int layerPlayer;
	[HideInInspector]
	public int level = 0;
	[HideInInspector]
	public bool gamePaused = true;
	void Start ()
	{
		int i = 0;

		// This must run before CreateCache so that player bullets and missiles are created on the
		// Player layer.
		layerPlayer = LayerMask.NameToLayer("Player");

		CreateCache();
		// listParts is filled from the particleCache children present at Start. BurnPlane
		// reparents them to planes and RestoreEffect puts them back.
		listParts = new GameObject[particleCache.childCount];
		foreach(Transform part in particleCache)
		{
			listParts[i++] = part.gameObject;
		}

		Debug.Log("Cache Created...");

		AdColonyManager.instance.started = true;

		GameManager.instance.OnGamePaused += OnGamePause;
		GameManager.instance.OnGameStopped += OnGameStopped;
		GameManager.instance.OnGameStarted += OnGameStarted;
		AuthenticateUser();
	}

	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			// layerPlayer stays 0 until Start runs, and NameToLayer returns -1 for a missing
			// layer, so re-authentication on resume only happens after Start has set a real layer.
			if(layerPlayer > 0)
			{
				AuthenticateUser();
			}
		}
	}

	private void AuthenticateUser()
	{
		if(!Social.localUser.authenticated)
			Social.localUser.Authenticate(success => Debug.Log("Signed in: " + success));

	}

	private void CreateCache()
	{
		Transform tm;

		// Pool sizes are fixed here: 30 player bullets, 60 enemy bullets, 8 and 6 enemies, 4
		// player missiles and 6 enemy missiles. SpawnBullet takes two bullets per call, so 15
		// volleys cycle the whole player pool.
		listBulletPlayer = new BulletPlayer[30];
		for(int i = 0; i < 30; ++i)
		{
			tm = Instantiate(prefabBulletPlayer) as Transform;
			tm.parent = cacheBulletPlayer;
			tm.localPosition = Vector3.zero;
			tm.gameObject.layer = layerPlayer;
			listBulletPlayer[i] = tm.GetComponent<BulletPlayer>();
		}

		listBulletEnemy = new Bullet[60];
		for(int i = 0; i < 60; ++i)
		{
			tm = Instantiate(prefabBullet) as Transform;
			// Enemy bullets are turned 180 degrees about Y and flagged isEnemyBullet, which the
			// player pool does not get.
			tm.rotation = Quaternion.Euler(0, 180, 0);
			tm.parent = cacheBulletEnemy;
			tm.localPosition = Vector3.zero;
			Bullet bullet = tm.GetComponent<Bullet>();
			bullet.isEnemyBullet = true;
			listBulletEnemy[i] = bullet;
		}

		listEnemy = new Enemy[8];
		for(int i = 0; i < 8; ++i)
		{
			tm = Instantiate(prefabEnemy) as Transform;
			tm.parent = cacheEnemy;
			listEnemy[i] = tm.GetComponent<Enemy>();
		}

		listEnemy02 = new Enemy[6];
		for(int i = 0; i < 6; ++i)
		{
			tm = Instantiate(prefabEnemy02) as Transform;
			tm.parent = cacheEnemy;
			listEnemy02[i] = tm.GetComponent<Enemy>();
		}

		listMissilePlayer = new Missile2[4];
		for(int i = 0; i < 4; ++i)
		{
			tm = Instantiate(prefabMissile) as Transform;
			tm.parent = this.cacheMissile;
			tm.localPosition = Vector3.zero;
			Missile2 missile = tm.GetComponent<Missile2>();
			missile.gameObject.layer = layerPlayer;
			listMissilePlayer[i] = missile;
		}
		Debug.Log("Enemy missile...");
		listMissileEnemy = new Missile2[6];
		for(int i = 0; i < 6; ++i)
		{
			tm = Instantiate(prefabMissile) as Transform;
			tm.parent = cacheMissile;
			tm.localPosition = Vector3.zero;
			// Enemy missiles start rotated -90 degrees about Y and flagged isEnemyMissile, while
			// player missiles get the Player layer instead.
			tm.localRotation = Quaternion.Euler(0.0f, -90f, 0.0f);
			Missile2 missile = tm.GetComponent<Missile2>();
			missile.isEnemyMissile = true;
			listMissileEnemy[i] = missile;
		}
		
		Debug.Log("Enemy missile...2");
	}

	public void SpawnBullet(JetFighter fighterType)
	{
		int total = listBulletPlayer.Length;
		// The wrap check comes before each take. With 30 slots, index 29 is used and becomes 30,
		// then resets to 0 at the next take. The left bullet (isRight false) fires first, then the
		// right one.
		if(indexBulletPlayer == total) indexBulletPlayer = 0;
		BulletPlayer bullet = listBulletPlayer[indexBulletPlayer++];
		bullet.isRight = false;
		Debug.Log("PLAYER POSITION Y :" + player.position.y);
		bullet.Fire(player, fighterType);
		if(indexBulletPlayer == total) indexBulletPlayer = 0;
		bullet = listBulletPlayer[indexBulletPlayer++];
		bullet.isRight = true;
		bullet.Fire(player, fighterType);
	}

	public void FireBulletAtPos(Transform eTrans, JetFighter fighter)
	{
		int total = listBulletEnemy.Length;
		// Same two-bullet wrap-before-take pattern as SpawnBullet, over the 60-slot enemy pool,
		// firing from the given enemy transform.
		if(indexBulletEnemy == total) indexBulletEnemy = 0;
		Bullet bullet = listBulletEnemy[indexBulletEnemy++];
		bullet.isRight = false;

		bullet.Fire(eTrans, fighter);		
		if(indexBulletEnemy == total) indexBulletEnemy = 0;
		bullet = listBulletEnemy[indexBulletEnemy++];
		bullet.isRight = true;
		bullet.Fire(eTrans, fighter);
	}

	public void BurnPlane(Enemy burningPlane)
	{
		// Particle objects are reused round robin. The chosen one is parented to the plane and
		// stored in blastEffect so RestoreEffect can return it later. Fighters other than the two
		// listed keep whatever local position the object already had.
		if(indexParticle == listParts.Length) indexParticle = 0;
		GameObject part = listParts[indexParticle++];
		if(!part.activeSelf)
			part.SetActive(true);
		Transform effect = part.transform;
		effect.parent = burningPlane.transform;
		burningPlane.blastEffect = effect;
		
		switch(burningPlane.fighter)
		{				
			case JetFighter.F16A:
				effect.localPosition = new Vector3(2,2,0);
				break;
			case JetFighter.M346:
				effect.localPosition = new Vector3(0,0.25f,-1.2f);
				break;
		}
	}

	public void BurnPlane(JetFighter fighter)
	{
		// This overload draws from the same listParts wheel as the enemy overload, so player and
		// enemy fire effects share slots.
		if(indexParticle == listParts.Length) indexParticle = 0;
		GameObject part = listParts[indexParticle++];
		if(!part.activeSelf)
			part.SetActive(true);
		Transform effect = part.transform;
		effect.parent = player;
		switch(fighter)
		{				
			case JetFighter.Bomber:
				effect.localPosition = new Vector3(0,0.7f,1.74f);
				break;
			case JetFighter.Fighter:
				effect.localPosition = new Vector3(0,0.7f,25f);
				break;
			case JetFighter.Stealth:
				effect.localPosition = new Vector3(0,0.25f,-1.2f);
				break;
		}
	}

	public void LaunchMissile()
	{
		Transform target = null;
		// Finds the nearest enabled enemy using squared distances truncated to int. The 150000 cap
		// means an enemy about 387.3 units away or farther is never chosen. On ties the first
		// found wins, and listEnemy is checked before listEnemy02.
		int distance = 150000;
		Vector3 pos = player.position;
		Vector3 enemyPos = Vector3.zero;
		foreach(Enemy enemy in listEnemy)
		{
			if(!enemy.enabled)
				continue;
			Transform tr = enemy.transform;
			enemyPos = tr.position;
			Vector3 delta = enemyPos - pos;
			int  sqrLen = (int)delta.sqrMagnitude;
			if( sqrLen < distance )
			{
				distance = sqrLen;
				target = tr;
			}
		}

		foreach(Enemy enemy in listEnemy02)
		{
			if(!enemy.enabled)
				continue;
			Transform tr = enemy.transform;
			enemyPos = tr.position;
			Vector3 delta = enemyPos - pos;
			int  sqrLen = (int)delta.sqrMagnitude;
			if( sqrLen < distance )
			{
				distance = sqrLen;
				target = tr;
			}
		}

		if(target)
		{
			if(indexMissilePlayer == listMissilePlayer.Length)
				indexMissilePlayer = 0;
			Missile2 missile = listMissilePlayer[indexMissilePlayer++];
			missile.enabled = true;
			missile.Hit(target, player);	
			// lastMissileFireTime is set to the current time on a launch and to zero when no
			// target is in range.
			GUIManager.instance.lastMissileFireTime = Time.time;
		}
		else
		{
			GUIManager.instance.lastMissileFireTime = 0f;
			return;
		}
	}

	public void LaunchMissile(Transform parentEnemy)
	{
		// An enemy missile takes the player as its target and the firing enemy's transform as its
		// origin.
		if(indexMissileEnemy == listMissileEnemy.Length)
			indexMissileEnemy = 0;
		Missile2 missile = listMissileEnemy[indexMissileEnemy++];
		missile.enabled = true;
		missile.Hit(player, parentEnemy);
	}

	public void BlastPlane(Enemy blastingPlane)
	{
		if(indexBlast == listBlast.Length) indexBlast = 0;
		ParticleSystem ps = listBlast[indexBlast++];
		// A reused system that is still playing is stopped first so that Play restarts it from the
		// beginning.
		if(ps.isPlaying) ps.Stop();
		AudioManager.instance.PlayEffect(SoundEffect.Explosion);
		Transform tm = ps.transform;
		Vector3 position = blastingPlane.transform.position;
		switch(blastingPlane.fighter)
		{
		case JetFighter.F16A:
			position.y += 1f;
			position.z -= 6f;
			break;
		case JetFighter.M346:
			position.y += 1f;
			position.z -= 8f;
			break;
		}
				
		tm.position = position;
		ps.gameObject.SetActive(true);
		ps.Play();
		// The coroutine stops the enemy at once, then after one second parks the blast at z 600
		// and hides it. The player overload schedules no such cleanup.
		StartCoroutine(RestoreBlastEffect(ps, blastingPlane));
	}

	public void BlastPlane(JetFighter fighter)
	{
		// The wrap uses the same listBlast index as the enemy overload, so player and enemy
		// explosions share systems.
		if(indexBlast == listBlast.Length) indexBlast = 0;
		AudioManager.instance.ExplodePlane();
		ParticleSystem ps = listBlast[indexBlast++];
		if(ps.isPlaying) ps.Stop();
		Transform tm = ps.transform;
		Vector3 position = player.position;
		switch(fighter)
		{				
			case JetFighter.Bomber:
			position.z -= 5f;
				break;
			case JetFighter.Fighter:
				position.z -= 14.5f;
				break;
			case JetFighter.Stealth:
				position.z -= 3.9f;
				break;
		}
		tm.position = position;
		ps.gameObject.SetActive(true);
		ps.Play();
	}

	IEnumerator RestoreBlastEffect(ParticleSystem blast, Enemy enemy)
	{
		enemy.Stop();
		yield return new WaitForSeconds(1f);
		blast.transform.position = new Vector3(0f, 0f, 600f);
		blast.gameObject.SetActive(false);
	}

	public void RestoreEffect(Transform effect)
	{
		// Unity's overloaded null test catches both a null reference and a destroyed object.
		if(!effect)
			return;
		effect.parent = particleCache;
		effect.localPosition = Vector3.zero;
		effect.gameObject.SetActive(false);
	}

	private void OnGameStarted()
	{
		gamePaused = false;
		// The coroutine is started by name so that StopCoroutine("SpawnEnemy") in pause and stop
		// can end it.
		StartCoroutine("SpawnEnemy");
	}

	private void OnGameStopped()
	{
		indexBulletPlayer = 0;
		indexBulletEnemy = 0;
		indexEnemy = 0;
		indexMissilePlayer = 0;
		indexParticle = 0;
		gamePaused = true;
		indexBlast = 0;
		StopCoroutine("SpawnEnemy");
		// Effects are only hidden here. Their parents stay wherever BurnPlane left them.
		foreach(GameObject particle in listParts)
			particle.SetActive(false);
		foreach(ParticleSystem blst in listBlast)
		{
			blst.gameObject.SetActive(false);
		}
	}

	private void OnGamePause(bool pause)
	{		
		// A repeated pause state is ignored, so a duplicate unpause cannot start a second spawn
		// chain.
		if(pause == gamePaused)
			return;
		gamePaused = pause;
		if(gamePaused)
			StopCoroutine("SpawnEnemy");
		else
			StartCoroutine("SpawnEnemy");
	}
	/// <summary>
	/// Each run spawns one enemy, waits, then starts a fresh run by name, so StopCoroutine on pause
	/// and stop ends the chain. gamePaused is also checked on entry.
	/// </summary>
	IEnumerator SpawnEnemy()
	{
		if(!gamePaused) {
			Enemy currentEnemy = null;
			// The integer Random.Range excludes its max, so next is 0 to 3, and about one spawn in
			// four comes from listEnemy02.
			int next = UnityEngine.Random.Range(0, 4);
			if(next == 0)
			{
				if(indexEnemy02 == listEnemy02.Length) indexEnemy02 = 0;
				currentEnemy = listEnemy02[indexEnemy02++];
			}
			else
			{
				if(indexEnemy == listEnemy.Length)
					indexEnemy = 0;
				currentEnemy = listEnemy[indexEnemy++];
			}
			currentEnemy.enabled = true;
			currentEnemy.Spawn();
			float nextInterval = 4f;
			switch(level)
			{
				case 0: // LEVEL 0
				// The integer Range excludes its max: level 0 waits 1 or 2 seconds, levels 1 to 3
				// always wait 1 second, and any other level keeps the default 4 seconds.
				nextInterval = UnityEngine.Random.Range(1,3);
				break;
				case 1: // LEVEL 1
				nextInterval = UnityEngine.Random.Range(1,2);
				break;
				case 2: // LEVEL 2
				nextInterval = UnityEngine.Random.Range(1,2);
				break;
				case 3: // LEVEL 3
				nextInterval = UnityEngine.Random.Range(1,2);
				break;
			}
			yield return new WaitForSeconds(nextInterval);	
			StartCoroutine("SpawnEnemy");
		}
		else
		{
			yield break;
		}
	}
}
