using UnityEngine;

/// <summary>
/// On each jet. Steers the jet within bounds while a game runs unpaused; running into an enemy
/// while candetectCollision is set brings health to 0.
/// </summary>
public class JetControl : MonoBehaviour {

	public JetFighter fighter;
	public bool candetectCollision = false;

	private Transform thisTransform;
	private GameManager managerGame;
	private bool gamePaused = true;
	private int layerEnemy;

	private const float speed = 15f;
	private const float maxX = 20f;
	private const float minY = 5f;
	private const float maxY = 15f;

	void Awake ()
	{
		thisTransform = transform;
		managerGame = GameManager.instance;
		layerEnemy = LayerMask.NameToLayer("Enemy");
		// subscribed here: CreatePlayer and StartGame can come in the same frame
		managerGame.OnGamePaused += OnGamePause;
		managerGame.OnGameStopped += OnGameStopped;
		managerGame.OnGameStarted += OnGameStarted;
	}

	void OnGamePause(bool pause)
	{
		gamePaused = pause;
	}

	void OnGameStopped()
	{
		gamePaused = true;
	}

	void OnGameStarted()
	{
		gamePaused = false;
	}

	void Update ()
	{
		if(gamePaused)
			return;
		Vector3 pos = thisTransform.position;
		pos.x += Input.GetAxis("Horizontal") * speed * Time.deltaTime;
		pos.y += Input.GetAxis("Vertical") * speed * Time.deltaTime;
		pos.x = Mathf.Clamp(pos.x, -maxX, maxX);
		pos.y = Mathf.Clamp(pos.y, minY, maxY);
		thisTransform.position = pos;
	}

	void OnTriggerEnter(Collider other)
	{
		if(gamePaused || !candetectCollision)
			return;
		if(other.gameObject.layer != layerEnemy || other.transform.parent == null)
			return;
		// the enemy's collider sits on a child of the object that holds Enemy
		Enemy enemy = other.transform.parent.GetComponent<Enemy>();
		if(enemy == null || !enemy.enabled)
			return;
		managerGame.health = 0;
		// the enemy goes down too, so a restored jet does not meet it again
		EnemyManager.instance.BlastPlane(enemy);
	}
}
