using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A full-screen colour fade. StartAlphaFade makes its own object when there is none; a new fade
/// replaces the one running. There is no renderer: the colour is kept as state.
/// </summary>
public class Fade : MonoBehaviour {

	private static Fade mInstance = null;

	private Color currentColor = Color.clear;

	/// <summary>
	/// After delay, runs the alpha from color's to clear (fadeIn) or from clear to color's over
	/// duration, then calls onFinish.
	/// </summary>
	public static void StartAlphaFade(Color color, bool fadeIn, float duration, float delay, Action onFinish = null)
	{
		if(mInstance == null)
		{
			mInstance = new GameObject("Fade").AddComponent<Fade>();
		}
		mInstance.StopAllCoroutines();
		mInstance.StartCoroutine(mInstance.AlphaFade(color, fadeIn, duration, delay, onFinish));
	}

	IEnumerator AlphaFade(Color color, bool fadeIn, float duration, float delay, Action onFinish)
	{
		float from = fadeIn ? color.a : 0f;
		float to = fadeIn ? 0f : color.a;
		currentColor = new Color(color.r, color.g, color.b, from);

		if(delay > 0f)
			yield return new WaitForSeconds(delay);

		float start = Time.time;
		while(Time.time - start < duration)
		{
			currentColor.a = Mathf.Lerp(from, to, (Time.time - start) / duration);
			yield return null;
		}
		currentColor.a = to;

		if(onFinish != null)
			onFinish();
	}
}
