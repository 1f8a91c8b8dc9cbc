/*
 * Works as the same pooled projectile as Bullet, but aims non-enemy shots differently. It is tuned
 * for the Stealth, Drone and M346 aircraft and takes its pitch from the aircraft's height rather
 * than its depth, and enemy shots not from a SpaceScout use a -3 degree pitch. Start caches
 * references and the original parent, and Fire positions, detaches and launches the bullet.
 * Update, trigger hits and GameManager's stop event each return it to its starting parent and
 * local position, inactive and kinematic.
 */
using UnityEngine;

public class BulletPlayer : MonoBehaviour {


	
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
	/// Parent captured on the first Start; OnGameStopped reattaches the bullet here.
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
		if(!enabled)
			return;
		// Made kinematic and inactive first, so the bullet stops moving before it is moved back
		// under its original parent.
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
		// Pausing zeroes velocity; resuming sets a fixed 170 along z whatever the launch direction
		// was.
		gamePaused = pause;
		if(pause)
		{
			thisRigidbody.velocity = Vector3.zero;
		}
		else
		{
			thisRigidbody.velocity = new Vector3(0 , 0, isEnemyBullet == true ? -170 : 170);
		}
	}
	
	public void Fire(Transform parentFlight, JetFighter fighter)
	{
		if(!thisRigidbody)
		{
			// Runs initialization on demand when Fire reaches a bullet before the engine has
			// started it.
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
					thisTransform.localRotation = Quaternion.Euler(-3, 0, 0);
				}
			}
		}
		else
		{


				
			Debug.Log ("KKKKKKKKKKKKKK inside switch ");

			switch(fighter)
			{
			

			case JetFighter.Stealth:
				// Height above 10 is doubled here and halved again in the pitch, so each unit of
				// height adds one degree: at y 15 the value is 10 and the pitch is -30 + 5 = -25.
				float stealthDistance = ( parentFlight.position.y - 10) *2;
							
				Debug.Log ("PPPPPPPPPPPPPPPP 12  " + stealthDistance);
				thisTransform.localPosition = new Vector3( 0 , -2.0f , 0.0f);
				thisTransform.localRotation = Quaternion.Euler (-30.0f + stealthDistance/2, 0, 0);
				Debug.Log ("aaaaaaaaa");
				break;


			case JetFighter.Drone:
				// At y 14 the distance is 4 and the pitch is 200 - 4/2 = 198 degrees.
				float droneDistance = ( parentFlight.position.y - 10);
					
				Debug.Log ("**PPPPPPPPPPPPPPPP 13 " + droneDistance);

				thisTransform.localPosition = new Vector3( 0 , 0 , 0.0f);
					thisTransform.localRotation = Quaternion.Euler (200 - droneDistance/2, 0, 0);
					Debug.Log ("bbbbbbbbbb");
					break;
			case JetFighter.M346:
				// Offset from height 16 and applied at full weight: at y 20 the pitch is 200 - 4 =
				// 196 degrees.
				float m346Distance = ( parentFlight.position.y - 16);
				Debug.Log ("*PPPPPPPPPPPPPPPP 14 " + m346Distance);
				thisTransform.localPosition = new Vector3( 0 , 0 , 0.0f);
				thisTransform.localRotation = Quaternion.Euler (200 - m346Distance, 0, 0);
					Debug.Log ("lalaalkkakakakakakakakakas");

				break;
				
			}
		}
		// Launched after detaching, so the force uses the bullet's world forward at the moment of
		// firing.
		thisTransform.parent = null;
		thisRigidbody.AddForce(thisTransform.forward * 6500.0f);
		canUpdate = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!canUpdate)
			return;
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
			// Enemy bullets subtract GameManager.reducablehealth from the player's health on
			// contact.
			managerGame.health = managerGame.health - managerGame.reducablehealth;
			OnGameStopped();
		}
		else if(!isEnemyBullet && layer  == layerEnemy)
		{
			// Each player bullet adds one hit to the Enemy on the collider's parent and is then
			// recycled at once.
			other.transform.parent.GetComponent<Enemy>().hitCount++;
			OnGameStopped();
		}
		else if(layer == layerGround)
		{
			OnGameStopped();
		}
		
	}
}
