/*
 * Cycles a GUITexture through textures at framesPerSecond while canAnimate is true.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour {

	public Texture[] textures;
	public float framesPerSecond;
	private GUITexture thisGUITexture;
	private bool _canAnimate = true;
	[HideInInspector]
	public bool canAnimate
	{
		get{
			return _canAnimate;
		}

		set{
			_canAnimate = value;
		}
	} 

	// Use this for initialization
	void Start () {
		thisGUITexture = guiTexture;
	}
	
	// Update is called once per frame
	void Update () {
		if(!canAnimate)
			return;
		int index = (int)(Time.timeSinceLevelLoad * framesPerSecond);
		// Wraps the frame count: at 2.5 s and 8 fps, 20 % 6 textures gives frame 2; needs at least
		// one texture.
		index = index % textures.Length;
		
		thisGUITexture.texture = textures[index];
	}
}
