/*
 * Starts loading GameScene in the background and shows the loading object one frame later.
 */
using UnityEngine;
using System.Collections;

public class PlayMovie : MonoBehaviour
{

	public GameObject loading;
	IEnumerator Start() 
	{
		Application.LoadLevelAsync("GameScene");
		yield return null;
		loading.SetActive(true);
	}
}
