/*
 * Xunit tests of the menus, settings, audio, ads and sign-in. Most start with Boot, which loads
 * the Intro scene and runs it for 0.2 s, then send commands through Do and check GUIManager's
 * screen, the audio sources and the console lines that Count finds. The first test repeats Boot's
 * steps one frame at a time with Host.Step to see each stage of loading. Settings are saved in
 * PlayerPrefs, which some tests also read and write directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using MainGUI = GUIManager.MainGUI;

public class MenuTests : GameTest
{
	[Fact]
	public void Start_LoadsGameSceneShowingLoadingThenOpensMainMenuWithMusicAndInterstitial()
	{
		// Boot is unrolled so each frame can be watched; the AudioManager found before the first
		// step must still be the instance once the main menu opens.
		NewProcess();
		Scenes.Register();
		Host.LoadScene("Intro");
		AudioManager audio = Object.FindObjectOfType<AudioManager>();
		Host.Step();
		// After one frame the loading object exists but is hidden, the second frame shows it, and
		// the third opens the main menu.
		GameObject loading = Object.FindObjectOfType<PlayMovie>().loading;
		Assert.False(loading.activeSelf);
		Host.Step();
		Assert.True(loading.activeSelf);
		Host.Step();
		Assert.Equal(MainGUI.MainMenu, Gui.currentUI);
		Assert.Same(audio, AudioManager.instance);
		Assert.Equal("mainMenuSound", Source(0).clip.name);
		Assert.True(Source(0).isPlaying);
		Assert.Equal(1, Count("[chartboost] show interstitial"));
	}

	[Fact]
	public void MainMenu_ButtonsOpenTheirScreensAndServices_CharacterAnimatesOnlyThere()
	{
		Boot();
		// On the main menu the character's texture changes within 0.2 s; on plane selection its
		// animation is disabled, and back on the menu it is enabled again.
		Texture frame = Gui.charAnim.guiTexture.texture;
		Do("wait 0.2");
		Assert.NotSame(frame, Gui.charAnim.guiTexture.texture);
		Do("click play");
		Assert.Equal(MainGUI.SelectPlane, Gui.currentUI);
		Assert.False(Gui.charAnim.enabled);
		Do("click SBack", "click settings");
		Assert.Equal(MainGUI.Settings, Gui.currentUI);
		// More apps and leaderboard each log one call to their service and leave the main menu
		// showing.
		Do("click setBack", "click moreApps", "click leaderboard");
		Assert.Equal(MainGUI.MainMenu, Gui.currentUI);
		Assert.True(Gui.charAnim.enabled);
		Assert.Equal(1, Count("[chartboost] show more apps"));
		Assert.Equal(1, Count("[social] leaderboards"));
	}

	[Fact]
	public void PlaneSelection_ArrowKeysMoveSaveAndTypeTheDescription()
	{
		Boot();
		// Each arrow press saves the plane index at once and plays the swipe effect; the
		// description is typed over time and is complete after 2 s.
		Do("click play", "key RightArrow");
		Assert.Equal(1, PlayerPrefs.GetInt("plane"));
		Assert.Equal(1, Count("plays once swipeEffect"));
		Do("wait 2");
		Assert.Equal("COBRA with unlimited fire power and some missiles", Gui.descriptionText.text);
		// Right, Right, Left from index 1 ends at 1, so the choice stops at the last plane; with
		// wrapping it would be 1 to 2, then 0, then back to 2.
		Do("key RightArrow", "key RightArrow", "key LeftArrow");
		Assert.Equal(1, PlayerPrefs.GetInt("plane"));
		Do("click SBack");
		Assert.Equal(MainGUI.MainMenu, Gui.currentUI);
		Do("click play", "click SPlay");
		Assert.Equal(MainGUI.GameMenu, Gui.currentUI);
	}

	[Fact]
	public void PlaneSelection_OnAPhoneASwipeMovesTheChoice()
	{
		Boot(android: true);
		// On Android a left swipe moves to index 1, and two right swipes stop at 0 rather than
		// wrapping.
		Do("tap play", "swipe left");
		Assert.Equal(1, PlayerPrefs.GetInt("plane"));
		Do("swipe right", "swipe right");
		Assert.Equal(0, PlayerPrefs.GetInt("plane"));
	}

	[Fact]
	public void Settings_TogglesAreSavedShownAndApplied()
	{
		Boot();
		// Sound off saves 0, shows the off image, and mutes and stops the music on source 0; sound
		// FX off mutes source 1.
		Do("click settings", "click sound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Same(Gui.offImage, Gui.sound.texture);
		Assert.True(Source(0).mute);
		Assert.False(Source(0).isPlaying);
		Do("click soundFX");
		Assert.Equal(0, PlayerPrefs.GetInt("soundFX"));
		Assert.Same(Gui.offImage, Gui.soundFX.texture);
		Assert.True(Source(1).mute);
		Assert.Equal(2, Count("plays once buttonEffect"));
		Do("click sound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Same(Gui.onImage, Gui.sound.texture);
		Assert.True(Source(0).isPlaying);
		Do("click setBack");
		Assert.Equal(MainGUI.MainMenu, Gui.currentUI);
	}

	[Fact]
	public void Settings_AreReadBackFromPlayerPrefs()
	{
		Boot();
		// Writing the prefs directly turns both audio flags off with no menu action, and the two
		// toggles turn them back on.
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.SetInt("soundFX", 0);
		Assert.False(AudioManager.instance.canPlaySound);
		Assert.False(AudioManager.instance.canPlayFX);
		Do("click settings", "click sound", "click soundFX");
		Assert.True(AudioManager.instance.canPlaySound);
		Assert.True(AudioManager.instance.canPlayFX);
	}

	[Fact]
	public void VideoAds_AvailabilityReachesGameManagerFirstVideoShowsOnceWithMusicMuted()
	{
		Boot();
		// The configured app id logged at boot is the manager's androidApId.
		Assert.Contains("[adcolony] configured app " + Object.FindObjectOfType<AdColonyManager>().androidApId, log.ToString());
		Assert.False(GameManager.videoAvailable);
		// Video availability arrives within a second, and the first video shows once with the
		// music muted; the music is unmuted a second later.
		Do("wait 1");
		Assert.True(GameManager.videoAvailable);
		Assert.Equal(1, Count("[adcolony] video shows"));
		Assert.True(Source(0).mute);
		Do("wait 1");
		Assert.False(Source(0).mute);
		// A later availability change shows no second video.
		AdColony.OnAdAvailabilityChange(true, "zone");
		Assert.Equal(1, Count("[adcolony] video shows"));
		Assert.False(Source(0).mute);
	}

	[Fact]
	public void BackKeyOnAndroid_QuitsWhenChartboostShowsNothing()
	{
		Boot(android: true);
		// On Android, Escape leads to a quit request when Chartboost shows nothing.
		Do("key Escape");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void GrassWind_DriftsXUpAndYDownScaledByW()
	{
		Boot();
		// Each second of play raises x and lowers y of the grass wave vector; with w set to 0, x
		// stays at 1.
		Material grass = Object.FindObjectOfType<WindWaveAnimator>().renderer.material;
		Vector4 before = grass.GetVector("_WaveAndDistance");
		Do("wait 1");
		Vector4 after = grass.GetVector("_WaveAndDistance");
		Assert.True(after.x > before.x && after.y < before.y);
		grass.SetVector("_WaveAndDistance", new Vector4(1, 1, 0, 0));
		Do("wait 1");
		Assert.Equal(1f, grass.GetVector("_WaveAndDistance").x);
	}

	[Fact]
	public void SignIn_OnStartAndAgainOnResume()
	{
		Boot();
		Assert.True(Social.localUser.authenticated);
		// Social.Reset signs the user out; pausing keeps the user signed out and resuming signs in
		// again.
		Social.Reset();
		Do("pause");
		Assert.False(Social.localUser.authenticated);
		Do("resume");
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void Audio_MusicFollowsTheScreenAndExtraEffectsStopWithTheGame()
	{
		Boot();
		Do("click settings");
		Assert.Equal("settingsSound", Source(0).clip.name);
		Do("click setBack");
		Assert.Equal("mainMenuSound", Source(0).clip.name);
		Do("click play", "click SPlay", "wait 1.2");
		Assert.Equal("jetFlying", Source(0).clip.name);
		// At 20 health a looping alert plays on source 2, and StopGame both stops it and clears
		// its loop flag.
		Game.health = 20;
		Do("wait 0.1");
		Assert.True(Source(2).isPlaying && Source(2).loop);
		Game.StopGame();
		Assert.False(Source(2).isPlaying || Source(2).loop);
	}
}
