/// <summary>
/// Effects for AudioManager.PlayEffect.
/// </summary>
public enum SoundEffect {
	Button,
	Fire,
	Missile,
	CrashAlert,
	Swipe,
	Explosion
}
