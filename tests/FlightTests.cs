/*
 * Xunit tests that play whole flights through GameTest. Each test starts with Fly, which boots the
 * Intro scene and presses RightArrow once per plane index before Play and the fade. Text commands
 * then go through Do, and the tests check GUIManager's screen, the audio sources and the console
 * lines that Count finds. EnemyAhead puts the first flying enemy at a known distance in z, so
 * shots and missiles meet it at a predictable time. The enemy manager's bullet and missile pools
 * are read by reflection.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using MainGUI = GUIManager.MainGUI;

public class FlightTests : GameTest
{
	/// <summary>
	/// The pool holds idle bullets too, so callers filter it, by a non-kinematic rigidbody for
	/// bullets in flight or by an active object.
	/// </summary>
	static BulletPlayer[] PlayerBullets() { return Private<BulletPlayer[]>(Enemies, "listBulletPlayer"); }

	[Fact]
	public void FlightStart_MakesTheChosenJetStartsMusicSpawnsEnemiesAndSteers()
	{
		// Plane index 2 takes two RightArrow presses and gives the Stealth.
		Fly(2);
		Assert.Equal(MainGUI.GameMenu, Gui.currentUI);
		Assert.Equal(JetFighter.Stealth, Gui.player.fighter);
		Assert.Same(Gui.player.transform, Jet);
		Assert.Equal("jetFlying", Source(0).clip.name);
		Assert.Contains(AllEnemies(), e => e.enabled);
		float x = Jet.position.x;
		// Steering right for half a second must raise x above its value at the end of the fade.
		Do("steer 1 0", "wait 0.5");
		Assert.True(Jet.position.x > x);
	}

	[Fact]
	public void Fire_ShootsAPairAtMostEvery015sAndDownsTheEnemyForScore()
	{
		Fly();
		Enemy enemy = EnemyAhead(60);
		// Two clicks at the same moment make one shot: two bullets leave and the fire effect is
		// logged once, because the second click falls inside the 0.15 s gap.
		Do("click fire", "click fire");
		Assert.Equal(2, PlayerBullets().Count(b => !b.rigidbody.isKinematic));
		Assert.Equal(1, Count("plays once fireEffect"));
		Do("wait 0.5");
		// At 60 ahead both bullets of the pair hit within 0.5 s, but two hits leave the enemy
		// flying with its blast effect set; the next pair downs it for 10 points.
		Assert.Equal(2, enemy.hitCount);
		Assert.NotNull(enemy.blastEffect);
		Do("click fire", "wait 0.5");
		Assert.False(enemy.enabled);
		Assert.Equal(10, Game.score);
	}

	[Fact]
	public void Missiles_DroneFiresAtTheNearestEnemyInRangeAboutOnceASecond()
	{
		Fly(1);
		Assert.Equal(20, Gui.missileCount);
		// The Drone starts with 20 missiles, and a click before any enemy is placed in range
		// launches nothing, so the count stays 20 and the last fire time stays 0.
		Do("click missile");
		Assert.Equal(20, Gui.missileCount);
		Assert.Equal(0f, Gui.lastMissileFireTime);
		Enemy near = EnemyAhead(100);
		// With an enemy 100 ahead only one of the two clicks launches, so the count and its label
		// both drop to 19.
		Do("wait 1", "click missile", "click missile");
		Assert.Equal(19, Gui.missileCount);
		Assert.Equal("19", Gui.missileCountText.text);
		Do("wait 1");
		Assert.False(near.enabled);
		// A second later a click launches again, leaving 18.
		Do("wait 1", "click missile");
		Assert.Equal(18, Gui.missileCount);
	}

	[Fact]
	public void Missiles_StealthHasUnlimitedAndM346None()
	{
		Fly(2);
		Assert.Equal(10000, Gui.missileCount);
		// Quit returns to the main menu, play reopens selection on the Stealth, and two LeftArrow
		// presses go from index 2 down to the M346 at 0.
		Do("click pause", "click Quit", "click play", "key LeftArrow", "key LeftArrow", "click SPlay", "wait 1.2");
		EnemyAhead(100);
		Do("click missile");
		// The M346 has no missiles, so even with an enemy 100 ahead no pooled missile is enabled.
		Assert.DoesNotContain(Private<Missile2[]>(Enemies, "listMissilePlayer"), m => m.enabled);
	}

	[Fact]
	public void EnemyAttack_HitsCostHealthLowHealthBurnsNoHealthIsGameOverAndReported()
	{
		Fly();
		// An F16A is taken from the pool even if idle, then enabled, respawned and set 300 ahead
		// so its fire reaches the jet within 4 s.
		Enemy enemy = AllEnemies().First(e => e.fighter == JetFighter.F16A);
		enemy.enabled = true;
		enemy.Spawn();
		enemy.transform.position = Jet.position + new Vector3(0, 0, 300);
		Do("wait 4");
		Assert.True(Game.health < 100);
		// At 20 health the crash alert plays on source 2 and a particle system appears among the
		// jet's children.
		Game.health = 20;
		Do("wait 0.1");
		Assert.Equal("jetCrashAlert", Source(2).clip.name);
		Assert.Contains(Jet.Cast<Transform>(), t => t.GetComponent<ParticleSystem>() != null);
		// At 0 health the game-over screen appears, the jet is hidden and a score of 0 is reported
		// to the leaderboard exactly once.
		Game.health = 0;
		Do("wait 0.1");
		Assert.Equal(MainGUI.GameOver, Gui.currentUI);
		Assert.False(Jet.gameObject.activeSelf);
		Assert.Equal(1, Count("Reporting score 0 on leaderboard Cobra_board"));
	}

	[Fact]
	public void Pause_FreezesResumeContinuesQuitStopsChangePlaneSelects()
	{
		Fly();
		Enemy enemy = EnemyAhead(200);
		// A pair is fired before pausing, so the frozen velocities checked below belong to live
		// bullets.
		Do("click fire", "click pause");
		Vector3 at = enemy.transform.position;
		Do("wait 1");
		Assert.Equal(MainGUI.Pause, Gui.currentUI);
		Assert.Equal(at, enemy.transform.position);
		Assert.All(PlayerBullets().Where(b => b.gameObject.activeSelf), b => Assert.Equal(Vector3.zero, b.rigidbody.velocity));
		Do("click Resume", "wait 0.1");
		Assert.Equal(MainGUI.GameMenu, Gui.currentUI);
		Assert.True(enemy.transform.position.z < at.z);
		// After resume the active bullets fly on at 170 along z.
		Assert.All(PlayerBullets().Where(b => b.gameObject.activeSelf), b => Assert.Equal(170f, b.rigidbody.velocity.z));
		Do("click pause", "click changePlane");
		Assert.Equal(MainGUI.SelectPlane, Gui.currentUI);
		// Choosing a plane from pause starts a new flight; quitting it gives the main menu with
		// collisions off and no enemy flying, still so 3 s later.
		Do("click SPlay", "wait 1.2", "click pause", "click Quit");
		Assert.Equal(MainGUI.MainMenu, Gui.currentUI);
		Assert.False(Gui.player.candetectCollision);
		Assert.DoesNotContain(AllEnemies(), e => e.enabled);
		Do("wait 3");
		Assert.DoesNotContain(AllEnemies(), e => e.enabled);
	}

	[Fact]
	public void ChangePlaneInFlight_PausesThenMakesTheNewJetAndResumes()
	{
		Fly();
		Enemy enemy = EnemyAhead(200);
		// Opening plane change in flight freezes enemies as pause does, and RightArrow moves from
		// the M346 to the Drone.
		Do("click changePlaneInGame", "key RightArrow");
		Vector3 at = enemy.transform.position;
		Do("wait 0.5");
		Assert.Equal(at, enemy.transform.position);
		Do("click SPlay");
		Assert.Equal(JetFighter.Drone, Gui.player.fighter);
		// The new jet gets the Drone's 20 missiles, and after the fade enemies move toward the jet
		// again.
		Assert.Equal(20, Gui.missileCount);
		Do("wait 1.2");
		Assert.True(enemy.transform.position.z < at.z);
	}

	[Fact]
	public void GameOver_MoreLivesAsksTheStoreUnpaid_NoReturns_PlayAgainStartsFresh_MainMenu()
	{
		Fly();
		// A score of 30 with no health leads to game over, where the store offer is titled More
		// Lives.
		Game.score = 30;
		Game.health = 0;
		Do("wait 0.1", "click getMoreLives");
		Assert.Equal(MainGUI.PurchaseMenu, Gui.currentUI);
		Assert.Equal("More Lives", Gui.planeText.text);
		// An unpaid purchase is logged as not completed and the purchase menu stays until no
		// returns to game over.
		Do("click yes");
		Assert.Equal(1, Count("[store] purchase of com.veldaria.spaceshooter.morelives not completed: unpaid"));
		Assert.Equal(MainGUI.PurchaseMenu, Gui.currentUI);
		Do("click no");
		Assert.Equal(MainGUI.GameOver, Gui.currentUI);
		// Play again resets the score to 0 and health to 100 and brings back the jet and flying
		// enemies.
		Do("click play_again", "wait 1");
		Assert.Equal(MainGUI.GameMenu, Gui.currentUI);
		Assert.Equal(0, Game.score);
		Assert.Equal(100, Game.health);
		Assert.True(Jet.gameObject.activeSelf);
		Assert.Contains(AllEnemies(), e => e.enabled);
		Game.health = 0;
		Do("wait 0.1", "click main_menu");
		Assert.Equal(MainGUI.MainMenu, Gui.currentUI);
	}

	[Fact]
	public void LevelUp_ShowsTheLevelsImagePausesAndContinuesWithFlyingMusic()
	{
		Fly();
		Enemy enemy = EnemyAhead(200);
		// Score 100 gives level 1, shows the first congrats image and holds enemies still until
		// continue.
		Game.score = 100;
		Do("wait 0.1");
		Assert.Equal(1, Enemies.level);
		Assert.Equal(MainGUI.CongratsMenu, Gui.currentUI);
		Assert.Same(Gui.congratsImages[0], Gui.levelCounter.texture);
		Vector3 at = enemy.transform.position;
		Do("wait 0.5");
		Assert.Equal(at, enemy.transform.position);
		Do("click continueButton");
		Assert.Equal(MainGUI.GameMenu, Gui.currentUI);
		Assert.Equal("jetFlying", Source(0).clip.name);
		// Score 200 gives level 2 and the second image, so the image index is the level minus one.
		Game.score = 200;
		Do("wait 0.1");
		Assert.Equal(2, Enemies.level);
		Assert.Same(Gui.congratsImages[1], Gui.levelCounter.texture);
	}

	[Fact]
	public void RestoreLife_ACompletedPurchaseCountsDownThenTheJetReturns()
	{
		Fly();
		Game.health = 0;
		Do("wait 0.1", "click getMoreLives", "click yes");
		// Completing the purchase opens the restore countdown at the first timer image.
		SmartIAP.Instance().CompletePurchaseForTest("com.veldaria.spaceshooter.morelives");
		Assert.Equal(MainGUI.RestoreMenu, Gui.currentUI);
		Assert.Same(Gui.timerImages[0], Gui.counter.texture);
		// After 3 s the flight resumes at full health with the jet shown.
		Do("wait 3");
		Assert.Equal(MainGUI.GameMenu, Gui.currentUI);
		Assert.Equal(100, Game.health);
		Assert.True(Jet.gameObject.activeSelf);
		Enemy enemy = EnemyAhead(300);
		Do("wait 0.2");
		// An enemy placed 300 ahead is nearer 0.2 s later, so enemies move again.
		Assert.True(enemy.transform.position.z < Jet.position.z + 300);
	}
}
