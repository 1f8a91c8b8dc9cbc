// Stand-in for the Unity engine's built-in components and assets. No renderer, physics engine or sound
// device: physics is Host's simple step, audio prints one line for what it would play, GUI elements keep
// their state and a screen rect for hit tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float maxAngularVelocity = 7f;
		public float mass = 1f;
		// A force applied over one physics step of 0.02 s.
		public void AddForce(Vector3 force)
		{
			if (!isKinematic) velocity = velocity + force / mass * 0.02f;
		}
	}

	// A sphere of the given radius around its transform's world position.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public static Camera main { get { return (Camera)Host.Find(typeof(Camera)); } }
	}

	public class Skybox : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Say(clip, loop ? "plays (loop)" : "plays");
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot) { Say(oneShot, "plays once"); }

		void Say(AudioClip what, string how)
		{
			Console.WriteLine("[audio] " + name + " " + how + " " + (what ? what.name : "nothing") + (mute ? " (muted)" : ""));
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Vector4 GetVector(string property) { Vector4 v; vectors.TryGetValue(property, out v); return v; }
		public void SetVector(string property, Vector4 value) { vectors[property] = value; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		// The element's rect on the screen, in pixels from the bottom left corner.
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
		public Color color = Color.white;
	}
}
