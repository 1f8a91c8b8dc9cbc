/*
 * Drives a pooled projectile that sits under a parent object until Fire places it relative to a
 * firing aircraft, detaches it and pushes it forward with physics. It returns to its pooled state
 * (kinematic, inactive, back under its original parent at its original local position, disabled)
 * when it passes a depth limit, when it hits the player, an enemy or the ground, or when
 * GameManager raises OnGameStopped. Pause events from GameManager zero its velocity and later
 * resume it at a fixed speed along z.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	private Transform thisTransform;
	private Rigidbody thisRigidbody;
	private GameObject thisObject;
	public bool isEnemyBullet = false;
	[HideInInspector]
	public bool isRight = false;
	private GameManager managerGame;
	private bool gamePaused = true;

	private Vector3 startPos = Vector3.zero;

	private bool canUpdate = false;

	/// <summary>
	/// Original parent recorded in Start, restored whenever the bullet is recycled.
	/// </summary>
	private Transform cache = null;

	private int layerPlayer;
	private int layerEnemy;
	private int layerGround;

	// Use this for initialization
	void Start () {
		// Fire may have run Start already; the engine's own call must not record the cache again.
		if(thisRigidbody)
			return;
		thisTransform = transform;
		thisRigidbody = rigidbody;
		thisObject = gameObject;
		managerGame = GameManager.instance;
		thisRigidbody.maxAngularVelocity = 0.0f;
		// from which object do i attach to
		cache = thisTransform.parent;
		startPos = thisTransform.localPosition;
		layerEnemy = LayerMask.NameToLayer("Enemy");
		layerGround = LayerMask.NameToLayer("Ground");
		layerPlayer = LayerMask.NameToLayer("Player");
		managerGame.OnGamePaused += OnGamePause;
		managerGame.OnGameStopped += OnGameStopped;
	}

	void OnGameStopped()
	{
		// A disabled bullet is already pooled, so repeated stop events and hits do nothing.
		if(!enabled)
			return;
		thisRigidbody.isKinematic = true;
		thisObject.SetActive(false);
		thisTransform.parent = cache;
		isRight = false;
		thisTransform.localPosition = startPos;
		enabled = false;
	}

	void OnGamePause(bool pause)
	{
		if(!enabled)
			return;
		gamePaused = pause;
		if(pause)
		{
			thisRigidbody.velocity = Vector3.zero;
		}
		else
		{
			// Resumes at 170 units along z, negative for enemy bullets, instead of restoring the
			// speed it had before the pause.
			thisRigidbody.velocity = new Vector3(0 , 0, isEnemyBullet == true ? -170 : 170);
		}
	}

	public void Fire(Transform parentFlight, JetFighter fighter)
	{
		// A bullet that was never active has not run Start, so its references and event
		// subscriptions are set up here first.
		if(!thisRigidbody)
		{
			Start();
		}
		enabled = true;
		gamePaused = false;
		thisObject.SetActive(true);
		thisRigidbody.isKinematic = false;
		thisRigidbody.velocity = Vector3.zero;
		thisTransform.parent = parentFlight;
		Debug.Log ("kuku");
		if(isEnemyBullet)
		{
			if(fighter == JetFighter.F16A)
			{
				thisTransform.localRotation = Quaternion.Euler(0, -90, 0 );
				if(isRight)
				{
					thisTransform.localPosition = new Vector3(1.0f, 1.59f, 1.0f);
				}
				else
				{
					thisTransform.localPosition = new Vector3(1.0f, 1.59f, -1.0f);
				}
				Debug.Log ("**************** nicccccccce");
			}
			else
			{
				if(isRight)
				{
					thisTransform.localPosition = new Vector3(1.0f, -0.6f, 0.0f);
				}
				else
				{
					thisTransform.localPosition = new Vector3(-1.0f, -0.6f, 0.0f);
				}
				Debug.Log("*******%%%%%%%%%%% TRANSFORM - " + thisTransform.localRotation );
				Debug.Log ("*******%%%%%%%%%%% LOCAL POSITION- " + parentFlight.localPosition);
				if(parentFlight.name.Contains("SpaceScout"))
				{
					Debug.Log ("*******%%%%%%%%%%% NAME - " + parentFlight.name);
					thisTransform.localRotation = Quaternion.Euler(184, 0,0);
				}
				else
				{
					Debug.Log ("*******%%%%%%%%%%% NAME - " + parentFlight.name);
					thisTransform.localRotation = Quaternion.Euler(189, -90, 0);
				}
			}
		}
		else
		{
			switch(fighter)
			{
			case JetFighter.Bomber:
				// The pitch rises as the aircraft sits nearer than z 18: at z 10 the distance is 8
				// and the pitch is 303 + 8 = 311 degrees. The fighter and stealth cases use 24 in
				// the same way.
				float bomberDistance = ( 18 - parentFlight.position.z);
				thisTransform.localPosition = new Vector3( -10, -100.0f , 0.0f);
				thisTransform.localRotation = Quaternion.Euler (303 + bomberDistance, 0, 0);
				Debug.Log ("aaaaaaaaa");
				break;
			case JetFighter.Fighter:
				float fighterDistance = ( 24 - parentFlight.position.z);
				thisTransform.localPosition = new Vector3( 0 , -5.0f , 0.0f);
				thisTransform.localRotation = Quaternion.Euler (303 + fighterDistance, 0, 0);
				Debug.Log ("bbbbbbbbbb");
				break;
			case JetFighter.Stealth:
				float stealthDistance = ( 24 - parentFlight.position.z);
				thisTransform.localPosition = new Vector3( 0 , -5.0f , 0.0f);
				thisTransform.localRotation = Quaternion.Euler (303 + stealthDistance, 0, 0);
				Debug.Log ("lalaalkkakakakakakakakakas");
				break;
			}
		}
		// Detaching before AddForce leaves position and rotation in world space, so the flight
		// direction no longer follows the aircraft.
		thisTransform.parent = null;
		thisRigidbody.AddForce(thisTransform.forward * 6500.0f);
		canUpdate = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!canUpdate)
			return;
		// With no parent, local z equals world z, truncated toward zero; enemy bullets are
		// recycled beyond -820 and player bullets beyond 450.
		int z = (int)thisTransform.localPosition.z;
		if(isEnemyBullet && z < -820)
		{
			canUpdate = false;
			OnGameStopped();
		}
		else if(!isEnemyBullet && z > 450)
		{
			canUpdate = false;
			OnGameStopped();
		}
	}

	void OnTriggerEnter( Collider other)
	{
		if(gamePaused)
			return;
		int layer = other.gameObject.layer;
		if(isEnemyBullet && layer == layerPlayer)
		{
			managerGame.health = managerGame.health - managerGame.reducablehealth;
			OnGameStopped();
		}
		else if(!isEnemyBullet && layer  == layerEnemy)
		{
			// Assumes the enemy collider sits on a child whose parent carries an Enemy component.
			other.transform.parent.GetComponent<Enemy>().hitCount++;
			OnGameStopped();
		}
		else if(layer == layerGround)
		{
			OnGameStopped();
		}

	}

}
