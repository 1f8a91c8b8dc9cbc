/// <summary>
/// Background music for AudioManager.PlayBackgroundMusic.
/// </summary>
public enum Sound {
	JetFLying,
	MainMenu,
	Settings
}
