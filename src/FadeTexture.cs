using UnityEngine;

/// <summary>
/// The menu cover in front of a flight. When enabled it fades its GUITexture out, then disables
/// itself, plays the flying music and either makes the jet and starts the game or, after a plane
/// change, resumes the paused game.
/// </summary>
public class FadeTexture : MonoBehaviour {

	[HideInInspector]
	public bool changingPlane = false;

	private GUITexture thisGUITexture;
	private float startAlpha;
	private float elapsed = 0f;

	private const float duration = 1f;

	void Awake ()
	{
		thisGUITexture = guiTexture;
		startAlpha = thisGUITexture.color.a;
	}

	void OnEnable ()
	{
		elapsed = 0f;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		Color color = thisGUITexture.color;
		color.a = Mathf.Lerp(startAlpha, 0f, elapsed / duration);
		thisGUITexture.color = color;
		if(elapsed < duration)
			return;

		elapsed = 0f;
		enabled = false;
		AudioManager.instance.PlayBackgroundMusic(Sound.JetFLying);
		if(changingPlane)
		{
			changingPlane = false;
			GameManager.instance.PauseGame(false);
		}
		else
		{
			GameManager.instance.CreatePlayer();
			GameManager.instance.StartGame();
		}
	}
}
