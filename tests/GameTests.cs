/*
 * Each test builds a scene, sets inputs through the static Input sets or the scene's fields, plays
 * a number of engine steps and checks positions, counts and values. xUnit makes a new instance of
 * the class for every test, so the readonly field gives each test its own Scene, whose constructor
 * resets the engine. The engine's scene, time and input are static, so the assembly attribute
 * turns off parallel runs, which would otherwise share one world. The step counts assume 50 steps
 * to one game second at a time scale of 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Tests of the game's scripts, each on a new scene played through the engine's loop.</summary>
public class GameTests {

	readonly Scene scene = new Scene();

	static void Play (int frames) {
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	static T[] All<T> () where T : Component => Object.FindObjectsOfType<T>();

	/// <summary>
	/// Clears first, so Hold() with no names releases every button; the axes are left as they are.
	/// </summary>
	static void Hold (params string[] inputs) {
		Input.held.Clear();
		Input.held.UnionWith(inputs);
	}

	/// <summary>
	/// Copies a prefab as a live object at (x, y) with no rotation, so a test need not wait for the
	/// scene's own schedule.
	/// </summary>
	static GameObject Spawn (GameObject prefab, float x, float y) =>
		(GameObject)Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

	/// <summary>Takes a missile pickup, holds mouse0 past the missile cooldown and releases it; the next step fires.</summary>
	void TakePickupAndFire () {
		// The pickup appears on the player at (-6, 0) and is taken within the two steps; 30 held
		// steps are 0.6 s, past the missile fireRate of 0.5.
		Spawn(scene.missilePickup, -6, 0);
		Play(2);
		Hold("mouse0");
		Play(30);
		Hold();
		Play(2);
	}

	[Fact]
	public void AxesMoveThePlayerAtMoveSpeedUpToPhaseSeven () {
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -1;
		Play(50);
		// moveSpeed 5 for 50 steps moves 5 units on each axis, from (-6, 0) to (-1, -5).
		Assert.Equal(-1, scene.player.transform.position.x, 2);
		Assert.Equal(-5, scene.player.transform.position.y, 2);

		// At masterValue 8 the left input is expected not to reverse the velocity, which stays at
		// 5.
		scene.master.masterValue = 8;
		Input.axes["Horizontal"] = -1;
		Play(1);
		Assert.Equal(5, scene.player.GetComponent<Rigidbody2D>().velocity.x, 2);
	}

	[Fact]
	public void SpaceTriplesTheTimeScaleInDebugMode () {
		Hold("space");
		Play(1);
		Assert.Equal(3, Time.timeScale);
		Hold();
		Play(1);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Mouse0FiresBulletsAtFireRateAlongThePlayersRight () {
		Hold("mouse0");
		Play(1);
		// The first bullet starts at ShipFront, x = -5, one unit ahead of the player.
		Assert.Equal(-5, Assert.Single(All<BulletBehavior>()).transform.position.x, 2);
		// Fifty steps are one second, which at fireRate 0.2 gives five bullets, each moving at
		// bulletSpeed 15.
		Play(49);
		Assert.Equal(5, All<BulletBehavior>().Length);
		Assert.All(All<Rigidbody2D>().Where(b => b.GetComponent<BulletBehavior>()), b => Assert.Equal(15, b.velocity.x, 2));
		Hold();
		// 55 steps are 1.1 s, longer than the bullet lifeTime of 1, so even the last bullet is
		// gone.
		Play(55);
		Assert.Empty(All<BulletBehavior>());
	}

	[Fact]
	public void NoPrimaryFireInMissileModeOrBelowChooseMasterV () {
		Play(1);
		// Ammo above zero puts the ship in missile mode; then masterValue 0 falls below the gun's
		// chooseMasterV of 1.
		scene.missiles.missileAmmo = 1;
		Hold("mouse0");
		Play(5);
		scene.missiles.missileAmmo = 0;
		scene.master.masterValue = 0;
		Play(5);
		Assert.Empty(All<BulletBehavior>());
	}

	[Fact]
	public void LaserHitsTheCoreAndLowersThePoolAtEachTick () {
		Hold("mouse1");
		Play(1);
		LineRenderer beam = Object.FindObjectsOfType<LineRenderer>(true).Single();
		Assert.True(beam.gameObject.activeSelf);
		// The core's collider has radius 1 around x = 6, so its near edge, and the beam's end, is
		// at x = 5; the player's radius rises from 1 to 1.6 while firing.
		Assert.Equal(5, beam.GetPosition(1).x, 2);
		Assert.Equal(1.6f, scene.player.GetComponent<CircleCollider2D>().radius);
		Assert.True(scene.core.GetComponent<BossPieceSystem>().bossTookDamage);
		// The damage timer of 0.5 s drops twice a step: ticks at steps 13, 26 and 39.
		Play(49);
		Assert.Equal(100 - 3 * scene.master.laserDamage, scene.boss.genericPool);
	}

	[Fact]
	public void LaserOnTheArmFlagsTheCoresPieceSystem () {
		// At y = 2.5 the beam meets the arm, which carries no BossPieceSystem, so the flag is
		// expected on the core, the arm's parent.
		scene.player.transform.position = new Vector3(-6, 2.5f);
		Hold("mouse1");
		Play(1);
		Vector3 end = Object.FindObjectsOfType<LineRenderer>(true).Single().GetPosition(1);
		Assert.Equal(2.5f, end.y, 2);
		Assert.True(scene.core.GetComponent<BossPieceSystem>().bossTookDamage);
	}

	[Fact]
	public void LaserStaysOffInPhaseZeroOrUnderSpawnBlock () {
		scene.master.masterValue = 0;
		Hold("mouse1");
		Play(1);
		Assert.False(scene.laser.hitBoss);
		scene.master.masterValue = 1;
		scene.master.spawnBlock = true;
		Play(1);
		Assert.False(scene.laser.hitBoss);
		Assert.False(scene.core.GetComponent<BossPieceSystem>().bossTookDamage);

		// A running beam goes off when spawnBlock comes on.
		scene.master.spawnBlock = false;
		// One step with spawnBlock off starts the beam before spawnBlock comes back on.
		Play(1);
		scene.master.spawnBlock = true;
		Play(1);
		Assert.False(scene.laser.hitBoss);
		Assert.False(Object.FindObjectsOfType<LineRenderer>(true).Single().gameObject.activeSelf);
		Assert.Equal(1, scene.player.GetComponent<CircleCollider2D>().radius);
	}

	[Fact]
	public void LaserLocksPastItsBudgetAndUnlocksAtTheFullBudget () {
		Hold("mouse1");
		// With fireExhaust 3 the budget is 150 steps: the laser is still ready at 149 and locked
		// at 152.
		Play(149);
		Assert.True(scene.laser.readyToFire);
		Play(3);
		Assert.False(scene.laser.readyToFire);
		Assert.False(scene.laser.hitBoss);
		Hold();
		// After release the lock holds through 240 steps and is gone by 260, with the budget
		// refilled to 3.
		Play(240);
		Assert.False(scene.laser.readyToFire);
		Play(20);
		Assert.True(scene.laser.readyToFire);
		Assert.Equal(3, scene.laser.fireExhaust);
	}

	[Fact]
	public void MissilePickupSwitchesToMissileModeAndEachReleaseFiresThree () {
		scene.master.masterValue = 2;
		TakePickupAndFire();
		// The pickup's addAmmo 2 allows two releases of three missiles each, so one release leaves
		// 1.
		Assert.Equal(3, All<MissileBehavior>().Length);
		Assert.Equal(1, scene.missiles.missileAmmo);
		Assert.True(scene.laser.systemOverride);
		Assert.True(scene.master.playersAnim.GetBool("FireMissle"));
		Assert.Equal(3, scene.laser.fireExhaust);

		// At half speed every other frame has no physics step; the release falls on such a frame.
		Time.timeScale = 0.5f;
		Hold("mouse0");
		Play(60);
		Hold();
		Play(2);
		// The second release spends the last ammo, which ends missile mode and clears
		// systemOverride.
		Assert.Equal(6, All<MissileBehavior>().Length);
		Assert.False(scene.laser.systemOverride);
	}

	[Fact]
	public void NoMissileFliesBelowPhaseTwo () {
		TakePickupAndFire();
		// At the default masterValue 1 nothing fires, and both rounds of pickup ammo remain.
		Assert.Equal(2, scene.missiles.missileAmmo);
		Assert.Empty(All<MissileBehavior>());
	}

	[Fact]
	public void MissileDriftsThenHomesAndHitsTheBoss () {
		scene.master.masterValue = 2;
		TakePickupAndFire();
		Play(10);
		// Ten steps are 0.2 s, before startSeeking at 0.5 s, so the missiles are still near
		// MissileCenter at x = -5.
		Assert.All(All<MissileBehavior>(), m => Assert.InRange(m.transform.position.x, -5.5f, -4.5f));
		Play(100);
		Assert.Empty(All<MissileBehavior>());
		// Three hits are expected to cost 1.5 each.
		Assert.Equal(100 - 3 * 1.5f, scene.boss.genericPool, 2);
	}

	[Fact]
	public void MissileIsGoneWhenItsTargetIs () {
		scene.master.masterValue = 2;
		TakePickupAndFire();
		// Destroy only queues the targets; they leave the scene at the end of the frame.
		foreach (GameObject target in GameObject.FindGameObjectsWithTag("MissileTarget")) Object.Destroy(target);
		Play(2);
		Assert.Empty(All<MissileBehavior>());
		Assert.Equal(100, scene.boss.genericPool);
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 3)]
	[InlineData(3, 3)]
	[InlineData(4, 3)]
	[InlineData(5, 8)]
	[InlineData(6, 4)]
	[InlineData(7, 0)]
	public void BossFiresAVolleyByPhase (int phase, int bullets) {
		scene.master.masterValue = phase;
		// Past the first interval, which counts down from the start.
		Play(55);
		scene.bossGun.shootNow = true;
		// The 55 steps exceed the 50 of shootInterval 1, so this single step with shootNow fires
		// one volley, whose size per phase the InlineData pairs give.
		Play(1);
		Assert.Equal(bullets, All<BossBullet>().Length);
	}

	[Fact]
	public void BossFiresOnlyWithShootNowOncePerInterval () {
		scene.master.masterValue = 2;
		Play(60);
		Assert.Empty(All<BossBullet>());
		scene.bossGun.shootNow = true;
		// The first volley of 3 comes only once shootNow is set; 45 plus 10 steps make 55, past
		// the 50-step interval, so a second volley brings the count to 6.
		Play(45);
		Assert.Equal(3, All<BossBullet>().Length);
		Play(10);
		Assert.Equal(6, All<BossBullet>().Length);
	}

	[Fact]
	public void BossBulletsFlyLeftAndEachHitCostsALife () {
		Spawn(scene.bossGun.projectile, -3, 0);
		Spawn(scene.bossGun.projectile, 0, 0);
		Play(5);
		// bossBulletSpd 5 is expected as a leftward velocity of -5.
		Assert.All(All<BossBullet>(), b => Assert.Equal(-5, b.rigidbody2D.velocity.x, 2));
		// In 2 s the bullets travel 10 units from -3 and 0 to the player at -6, and each takes a
		// life, 3 down to 1.
		Play(100);
		Assert.Equal(1, scene.master.playerLives);
		Assert.Empty(All<BossBullet>());
	}

	[Fact]
	public void BossBulletPassesThroughUnderSpawnBlockAndDiesAfterLifeTime () {
		scene.master.spawnBlock = true;
		Spawn(scene.bossGun.projectile, -3, 0);
		// lifeTime 4 is 200 steps, so the bullet is alive at 100 and gone by 210; under spawnBlock
		// it passes the player at no cost.
		Play(100);
		Assert.Equal(3, scene.master.playerLives);
		Assert.Single(All<BossBullet>());
		Play(110);
		Assert.Empty(All<BossBullet>());
	}

	[Fact]
	public void PickupsAppearAtPickupPointsInPhasesTwoToSixInTheirCycle () {
		// At masterValue 1 nothing spawns in 400 steps; then the loop collects four distinct
		// pickups, expected as three missile pickups and one health pickup, each at a PickupPoint
		// with |y| = 2.
		Play(400);
		Assert.Empty(All<PickupScript>());
		scene.master.masterValue = 2;
		var seen = new List<PickupScript>();
		while (seen.Count < 4)
		{
			Play(1);
			seen.AddRange(All<PickupScript>().Except(seen));
		}
		Assert.Equal(new[] { false, false, false, true }, seen.Select(p => p.isHealth));
		Assert.All(seen, p => Assert.Equal(2, System.Math.Abs(p.transform.position.y), 2));
	}

	[Fact]
	public void HealthPickupAddsALifeAndAnUntouchedPickupDies () {
		Spawn(scene.healthPickup, -6, 0);
		Spawn(scene.missilePickup, 0, 4);
		Play(1);
		// The health pickup lies on the player, so one step adds a life, 3 up to 4.
		Assert.Equal(4, scene.master.playerLives);
		// lifeTime 6 is 300 steps: the untouched missile pickup survives 291 steps and is gone by
		// 311.
		Play(290);
		Assert.Single(All<PickupScript>());
		Play(20);
		Assert.Empty(All<PickupScript>());
	}

	[Fact]
	public void BackgroundScrollsAndMovesItsLeftmostPartBehindTheLast () {
		Transform parts = scene.background.transform;
		// Speed 2 times direction -1 is -2 a second, so 90 steps move the parent to -3.6 and the
		// part made at -10 to -13.6.
		Play(90);
		Assert.Equal(-3.6f, parts.position.x, 2);
		Assert.Equal(-13.6f, parts.GetChild(0).position.x, 2);
		Play(10);
		// By step 100 the first child is expected to sit 10 past the third.
		Assert.Equal(parts.GetChild(2).position.x + 10, parts.GetChild(0).position.x, 2);
	}

	[Fact]
	public void BackgroundLinkedToTheCameraMovesIt () {
		scene.background.isLinkedToCamera = true;
		Play(50);
		// When linked, the camera is expected to follow the scroll, reaching -2 after one second.
		Assert.Equal(-2, Camera.main.transform.position.x, 2);
	}

	[Fact]
	public void ParticlesAndTrailsGetTheirSortingLayer () {
		Spawn(scene.missiles.missile, 0, 0);
		Play(1);
		// Both the laser's idle particle renderer and the trail of the spawned missile copy are
		// expected to carry the Foreground layer named in the prefabs.
		Assert.Equal("Foreground", scene.laser.idleParticle.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal("Foreground", Assert.Single(All<TrailRenderer>()).sortingLayerName);
	}
}
