/*
 * Plays music and sound effects through three AudioSources on one GameObject: one for background
 * music, one for short effects, and one shared by the looping crash alert and explosions. The
 * music and effect switches are stored in PlayerPrefs under "sound" and "soundFX" (1 on, 0 off,
 * default 1). The property setters save the value and at once start, stop or mute the matching
 * sources. The singleton is found or created on first access, and Register must be called once
 * GameManager exists so that a stopped game silences leftover effects.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	#region private variables
	private AudioSource backGroundSource;
	private AudioSource effectSource;
	private AudioSource explosionSource;
	#endregion

	#region public variables
	public AudioClip buttonEffect, fireEffect, missileEffect, jetCrashAlert, explosionEffect, swipeEffect, jetFlying, mainMenuSound, settingsSound;
	#endregion

	#region singleton
	private static AudioManager mInstance = null;
	public static AudioManager instance
	{
		get{
			if(mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
				if(mInstance == null)
				{
					mInstance = new GameObject("AudioManager").AddComponent<AudioManager>();					
				} 
			} 
			return mInstance;
		}
	}
	#endregion
	
	#region Property
	private bool _canPlaySound = true;
	[HideInInspector]
	public bool canPlaySound
	{
		// Reads PlayerPrefs on every get, which also refreshes the cached field;
		// PlayBackgroundMusic and the effect methods read only the field.
		get
		{
			_canPlaySound = PlayerPrefs.GetInt("sound",1) == 1 ? true : false;
			return _canPlaySound;
		}

		set
		{
			_canPlaySound = value;
			PlayerPrefs.SetInt("sound",_canPlaySound == true ? 1 : 0);
			if(_canPlaySound)
			{
				backGroundSource.mute = false;
				if(!backGroundSource.isPlaying)
				{
					backGroundSource.Play();
				}
			}
			else
			{
				if(backGroundSource.isPlaying)
				{
					backGroundSource.Stop ();
				}
				backGroundSource.mute = true;
			}
		}
	}

	private bool _canPlayFX = true;
	[HideInInspector]
	public bool canPlayFX
	{
		get
		{
			_canPlayFX = PlayerPrefs.GetInt("soundFX",1) == 1 ? true : false;
			return _canPlayFX;
		}
		set
		{
			_canPlayFX = value;
			PlayerPrefs.SetInt("soundFX",_canPlayFX == true ? 1 : 0);
			// Turning effects off also stops anything already playing on both effect sources,
			// including a looping crash alert.
			if(_canPlayFX)
			{
				effectSource.mute = false;
			}
			else
			{
				effectSource.mute = true;
				if(effectSource.isPlaying)
				{
					effectSource.Stop();
				}
				if(explosionSource.isPlaying)
				{
					explosionSource.Stop();
				}
			}
		}
	}
	#endregion

	#region private methods
	void Start()
	{
		// Expects at least three AudioSources on this GameObject, used in component order as
		// music, effects and explosion.
		AudioSource[] mSource = gameObject.GetComponents<AudioSource>();
		backGroundSource = mSource[0];
		effectSource = mSource[1];
		effectSource.volume = 1.0f;
		explosionSource = mSource[2];
		// These assignments run the setters, which touch the sources, so they must come after the
		// sources are fetched.
		canPlayFX = PlayerPrefs.GetInt("soundFX",1) == 1 ? true : false;
		canPlaySound = PlayerPrefs.GetInt("sound",1) == 1 ? true : false;
		DontDestroyOnLoad(gameObject);
	}
	#endregion

	#region public methods
	public void Register()
	{
		GameManager.instance.OnGameStopped += OnGameStopped;
	}

	void OnGameStopped()
	{
		StopExtraEffects();
	}

	/// <summary>
	/// Mutes or unmutes all three sources without changing the saved settings; the ad callbacks use
	/// it around video playback.
	/// </summary>
	public void MuteMusic(bool mute)
	{
		backGroundSource.mute = mute;
		effectSource.mute = mute;
		explosionSource.mute = mute;
	}

	public void PlayBackgroundMusic(Sound sound)
	{
		// Any explosion or alert still playing is cut off before the music changes.
		if(explosionSource.isPlaying)
		{
			explosionSource.loop = false;
			explosionSource.Stop();
		}
		switch(sound)
		{
		case Sound.JetFLying:
			backGroundSource.clip = jetFlying;
			backGroundSource.volume = 0.6f;
			break;
		
		case Sound.MainMenu:
			backGroundSource.clip = mainMenuSound;
			backGroundSource.volume = 1.0f;
			break;

		case Sound.Settings:
			backGroundSource.clip = settingsSound;
			backGroundSource.volume = 1.0f;
			break;
		}
		backGroundSource.loop = true;
		// The clip is still swapped when music is off, so a later enable through canPlaySound
		// plays the newest clip.
		if(!_canPlaySound)
			return;
		if(backGroundSource.isPlaying)
		{
			backGroundSource.Stop();
		}
		backGroundSource.Play();
	}

	public void ExplodePlane()
	{
		if(!_canPlayFX)
			return;
		explosionSource.loop = false;
		if(explosionSource.isPlaying)
		{
			explosionSource.Stop();
		}
		explosionSource.PlayOneShot(explosionEffect);
	}

	void StopExtraEffects()
	{
		if(explosionSource.isPlaying)
		{
			explosionSource.Stop();
		}
		if(effectSource.isPlaying)
		{
			effectSource.Stop();
		}
		explosionSource.loop = false;
		effectSource.loop = false;
	}

	public void PlayEffect(SoundEffect effect)
	{
		if(!_canPlayFX)
			return;
		switch(effect)
		{
		case SoundEffect.Button:
			effectSource.PlayOneShot(buttonEffect);
			break;

		case SoundEffect.Fire:
			effectSource.volume = 1.0f;
			effectSource.PlayOneShot(fireEffect);
			break;

		case SoundEffect.Missile:
			effectSource.PlayOneShot(missileEffect);
			break;

		case SoundEffect.CrashAlert:
			// A looping source means the alert is already sounding, so it is not restarted; the
			// loop flag is cleared by StopExtraEffects, by the Explosion case and by ExplodePlane.
			if(explosionSource.loop)
			{
				// exit the method
				return;
			}
			if(explosionSource.isPlaying)
			{
				explosionSource.Stop();
			}
			explosionSource.loop = true;
			explosionSource.volume = 1.0f;
			explosionSource.clip = jetCrashAlert;
			explosionSource.Play();
			break;

		case SoundEffect.Swipe:
			effectSource.PlayOneShot(swipeEffect);
			break;

		case SoundEffect.Explosion:
			if(explosionSource.isPlaying)
			{
				explosionSource.Stop();
			}
			explosionSource.loop = false;
			explosionSource.volume = 1.0f;
			explosionSource.PlayOneShot(explosionEffect);
			break;
		}
	}
	#endregion
}
