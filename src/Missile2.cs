using UnityEngine;

/// <summary>
/// Pooled homing missile. Hit launches it from origin at a target; on reaching an enemy it downs it,
/// on reaching the player it costs health. Then, or when the target goes idle or the game stops, it
/// goes back to its place in the cache.
/// </summary>
public class Missile2 : MonoBehaviour {

	public bool isEnemyMissile = false;

	private Transform thisTransform;
	private GameObject thisObject;
	private GameManager managerGame;
	private bool gamePaused = true;

	private Transform target = null;
	private Enemy targetEnemy = null;

	private bool hasStartPose = false;
	private Vector3 startPos = Vector3.zero;
	private Quaternion startRotation = Quaternion.identity;

	private const float speed = 90f;
	private const float reach = 5f;

	void Awake ()
	{
		thisTransform = transform;
		thisObject = gameObject;
		managerGame = GameManager.instance;
		// moved by its transform, not by physics
		rigidbody.isKinematic = true;
		managerGame.OnGamePaused += OnGamePause;
		managerGame.OnGameStopped += OnGameStopped;
	}

	void OnGamePause(bool pause)
	{
		gamePaused = pause;
	}

	void OnGameStopped()
	{
		if(target == null)
			return;
		BackToCache();
	}

	public void Hit(Transform target, Transform origin)
	{
		// the first activation runs Awake
		gameObject.SetActive(true);
		if(!hasStartPose)
		{
			hasStartPose = true;
			startPos = thisTransform.localPosition;
			startRotation = thisTransform.localRotation;
		}
		this.target = target;
		targetEnemy = target.GetComponent<Enemy>();
		enabled = true;
		gamePaused = false;
		thisTransform.position = origin.position;
		thisTransform.LookAt(target);
		AudioManager.instance.PlayEffect(SoundEffect.Missile);
		if(!isEnemyMissile)
		{
			GUIManager.instance.missileCount--;
		}
	}

	void Update ()
	{
		if(gamePaused || target == null)
			return;

		// an idle enemy is disabled; a hidden jet is inactive
		if(!target.gameObject.activeInHierarchy || (targetEnemy != null && !targetEnemy.enabled))
		{
			BackToCache();
			return;
		}

		Vector3 aim = target.position;
		thisTransform.LookAt(aim);
		thisTransform.position = Vector3.MoveTowards(thisTransform.position, aim, speed * Time.deltaTime);
		if((aim - thisTransform.position).magnitude > reach)
			return;

		if(targetEnemy != null)
		{
			if(targetEnemy.hitCount < Enemy.downCount)
				targetEnemy.hitCount = Enemy.downCount;
		}
		else
		{
			managerGame.health = managerGame.health - managerGame.reducablehealth;
		}
		BackToCache();
	}

	void BackToCache()
	{
		target = null;
		targetEnemy = null;
		enabled = false;
		thisObject.SetActive(false);
		thisTransform.localPosition = startPos;
		thisTransform.localRotation = startRotation;
	}
}
