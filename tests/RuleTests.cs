/*
 * Xunit tests of the game's numeric rules: the bullet pool index, how far bullets fly before
 * retiring, missile targeting, spawn pace per level, enemies that pass the jet, and steering
 * bounds. Place forces a pooled enemy on, respawns it and sets it at an offset from the jet.
 * Spawns steps the host frame by frame and counts respawns as jumps forward in z. Both get the
 * enemy pools by reflection through GameTest.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using MainGUI = GUIManager.MainGUI;

public class RuleTests : GameTest
{
	static Enemy Place(Enemy enemy, Vector3 offset)
	{
		enemy.enabled = true;
		enemy.Spawn();
		enemy.transform.position = Jet.position + offset;
		return enemy;
	}

	static int Spawns(float seconds)
	{
		Enemy[] enemies = AllEnemies();
		// An idle enemy reads as float.MinValue, so going from idle to flying always counts as a
		// jump.
		float[] last = enemies.Select(e => e.enabled ? e.transform.position.z : float.MinValue).ToArray();
		int spawns = 0;
		for (int frame = 0; frame < seconds / Host.FrameTime; frame++)
		{
			Host.Step();
			for (int i = 0; i < enemies.Length; i++)
			{
				float z = enemies[i].enabled ? enemies[i].transform.position.z : float.MinValue;
				// Enemies fly toward negative z, so moving more than 1 forward within one frame is
				// taken as a respawn.
				if (z > last[i] + 1f) spawns++;
				last[i] = z;
			}
		}
		return spawns;
	}

	[Fact]
	public void PlayerBulletPool_TakesTwoSlotsAShotAndWrapsAround()
	{
		Fly();
		// Fifteen M346 shots take two slots each and leave the index at 30; the sixteenth wraps it
		// around to 2.
		for (int shot = 0; shot < 15; shot++) Enemies.SpawnBullet(JetFighter.M346);
		Assert.Equal(30, Private<int>(Enemies, "indexBulletPlayer"));
		Enemies.SpawnBullet(JetFighter.M346);
		Assert.Equal(2, Private<int>(Enemies, "indexBulletPlayer"));
	}

	[Fact]
	public void Bullets_RetirePastZ450ForThePlayerAndBelowZMinus820ForEnemies()
	{
		Fly();
		Transform origin = new GameObject("Origin").transform;
		origin.position = new Vector3(500, 10, 0);
		origin.rotation = Quaternion.Euler(154, 0, 0);
		BulletPlayer shot = Private<BulletPlayer[]>(Enemies, "listBulletPlayer")[0];
		// Pitched at 154 degrees, the shot stays out past 3.3 s and retires before 3.8 s.
		shot.Fire(origin, JetFighter.M346);
		Do("wait 3.3");
		Assert.True(shot.gameObject.activeSelf);
		Do("wait 0.5");
		Assert.False(shot.gameObject.activeSelf);
		origin.rotation = Quaternion.Euler(0, -90, 0);
		Bullet enemyShot = Private<Bullet[]>(Enemies, "listBulletEnemy")[0];
		enemyShot.Fire(origin, JetFighter.F16A);
		// A pooled bullet fired before the engine has run its Start goes back to its cache all the same.
		Transform early = Object.Instantiate(Enemies.prefabBullet) as Transform;
		early.parent = Enemies.cacheBulletEnemy;
		early.GetComponent<Bullet>().isEnemyBullet = true;
		early.GetComponent<Bullet>().Fire(origin, JetFighter.F16A);
		// The enemy shot stays out past 6.2 s and retires before 6.7 s.
		Do("wait 6.2");
		Assert.True(enemyShot.gameObject.activeSelf);
		Do("wait 0.5");
		Assert.False(enemyShot.gameObject.activeSelf);
		Assert.Same(Enemies.cacheBulletEnemy, early.parent);
	}

	[Fact]
	public void Missile_TakesTheNearestEnemyInRangeAndReturnsWhenItsTargetGoesIdle()
	{
		Fly(1);
		// Pausing and stopping the flying enemies leaves only the two placed ones as targets,
		// about 120.4 and 80.6 away, so the missile takes the nearer one.
		Enemies.gamePaused = true;
		foreach (Enemy e in AllEnemies().Where(e => e.enabled)) e.Stop();
		Enemy far = Place(AllEnemies()[0], new Vector3(10, 0, 120));
		Enemy near = Place(AllEnemies()[1], new Vector3(-10, 0, 80));
		Enemies.LaunchMissile();
		Do("wait 1.5");
		Assert.False(near.enabled);
		Assert.True(far.enabled);
		Enemies.LaunchMissile();
		// Stopping the targeted enemy while the second missile flies leaves no missile enabled 0.1
		// s later.
		far.Stop();
		Do("wait 0.1");
		Assert.DoesNotContain(Private<Missile2[]>(Enemies, "listMissilePlayer"), m => m.enabled);
	}

	[Fact]
	public void SpawnPace_FollowsTheLevel()
	{
		Fly();
		// With collisions off the jet survives the 16 s of counting.
		Gui.player.candetectCollision = false;
		int levelZero = Spawns(8);
		Enemies.level = 1;
		int levelOne = Spawns(8);
		Assert.Equal(MainGUI.GameMenu, Gui.currentUI);
		// In 8 s, level 0 gives 4 to 7 respawns and level 1 gives 8 to 9; after pause and resume
		// the level 1 pace holds.
		Assert.InRange(levelZero, 4, 7);
		Assert.InRange(levelOne, 8, 9);
		Do("click pause", "click Resume");
		Assert.InRange(Spawns(8), 8, 9);
	}

	[Fact]
	public void Enemy_PassingBehindTheJetGoesBackToThePoolWithoutScore()
	{
		Fly();
		// An enemy 19 behind the jet is retired and hidden within 0.1 s without adding score.
		Enemy enemy = Place(AllEnemies()[0], new Vector3(15, 0, -19));
		Do("wait 0.1");
		Assert.False(enemy.enabled);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(0, Game.score);
	}

	[Fact]
	public void Jet_SteersWithinBoundsAndRammingAnEnemyEndsTheFlight()
	{
		Fly();
		Do("steer 1 0", "wait 2");
		// Steering right for 2 s stops at the bound of x 20.
		Assert.Equal(20f, Jet.position.x);
		Do("steer 0 0");
		// An enemy 5 ahead rams the jet within 0.1 s, taking all its health and ending the flight.
		Place(AllEnemies()[0], new Vector3(0, 0, 5));
		Do("wait 0.1");
		Assert.Equal(0, Game.health);
		Assert.Equal(MainGUI.GameOver, Gui.currentUI);
	}
}
