/*
 * Builds the playable scene in code after emptying the engine's scene. It makes a camera, the
 * player with a MiddleChild carrying its animator and three weapon scripts, a game master, a boss
 * of layer-8 pieces with fire points, a pickup spawner with two spawn points, and a three-part
 * scrolling background. Every GameObject adds itself to the engine's scene when constructed, so
 * the reset must come before anything is made. Bullets, missiles, the beam and pickups are
 * prefabs, and Instantiate copies their public field values into every live copy. Public fields
 * hand the main objects to the host and the tests.
 */
using UnityEngine;

/// <summary>
/// The game's scene as the engine would load it: its objects, their scripts and the values that the
/// inspector holds. It empties the engine's scene first and keeps what the host and tests reach.
/// </summary>
public class Scene {

	public GameMasterScript master;
	public GameObject player, core;
	public EpicLaserScript laser;
	public HomingMissileScript missiles;
	public BossProjectile bossGun;
	public BossHealthManager boss;
	public ScrollingScript background;
	public GameObject missilePickup, healthPickup;

	public Scene () {
		// Must come first: each new GameObject adds itself to Engine.scene, so without it the
		// objects of an earlier Scene would stay findable alongside these.
		Engine.Reset();
		Camera view = Make("Camera", "MainCamera", new Vector3(0, 0, -10)).AddComponent<Camera>();
		view.orthographicSize = 5;
		// Orthographic size 5 and aspect 16/9 give a view 10 high and about 17.8 wide, so x runs
		// from about -8.89 to 8.89 around the camera.
		view.aspect = 16 / 9f;

		// The player's ship and its MiddleChild, which carries the weapons.
		player = Make("Player", "Player", new Vector3(-6, 0));
		player.AddComponent<Rigidbody2D>();
		// Radius 1 is the baseline the laser tests expect back after the beam stops; it grows to
		// 1.6 while firing.
		player.AddComponent<CircleCollider2D>().radius = 1;
		PlayerScript ship = player.AddComponent<PlayerScript>();
		ship.moveSpeed = 5;
		ship.debugMode = true;
		// Made at the player's own position, so its local offset is zero; the weapon points at x =
		// -5 sit one unit ahead of the ship.
		GameObject body = Make("MiddleChild", "MiddleChild", new Vector3(-6, 0), player);
		Animator anim = body.AddComponent<Animator>();

		laser = body.AddComponent<EpicLaserScript>();
		laser.fireRateLaser = 0.5f;
		laser.fireExhaust = 3;
		laser.readyToFire = true;
		// Layer 8 is the layer given to the core and the arm below.
		laser.whichLayer = 8;
		laser.laserCenter = Make("LaserCenter", "Untagged", new Vector3(-5, 0), body);
		laser.idleParticle = Particles("IdleParticle", body);
		laser.edgeParticle = Particles("EdgeParticle", body);
		// Radius 0 makes Prefab skip the collider, so the beam prefab carries only its
		// LineRenderer.
		laser.lineLaserObj = Prefab("Laser", 0);
		laser.lineLaserObj.AddComponent<LineRenderer>();

		missiles = body.AddComponent<HomingMissileScript>();
		missiles.fireRate = 0.5f;
		missiles.missileCenter = Make("MissileCenter", "Untagged", new Vector3(-5, 0), body);
		missiles.missile = Prefab("Missile", 0.2f);
		MissileBehavior missile = missiles.missile.AddComponent<MissileBehavior>();
		missile.missileSpeed = 10;
		missile.startSeeking = 0.5f;
		missile.mLifeTime = 2;
		missiles.missile.AddComponent<TrailRenderer>();
		missiles.missile.AddComponent<TrailrendererOnLayer>().layerName = "Foreground";

		SimpleProjectile gun = body.AddComponent<SimpleProjectile>();
		gun.fireRate = 0.2f;
		// With chooseMasterV 1, the tests expect no bullets at masterValue 0.
		gun.chooseMasterV = 1;
		gun.shipFront = Make("ShipFront", "Untagged", new Vector3(-5, 0), body);
		gun.projectile = Prefab("Bullet", 0.1f);
		gun.projectile.AddComponent<Rigidbody2D>();
		BulletBehavior bullet = gun.projectile.AddComponent<BulletBehavior>();
		bullet.bulletSpeed = 15;
		bullet.lifeTime = 1;
		body.AddComponent<PlayerAnimManager>();

		master = Make("GameMaster", "GameMaster").AddComponent<GameMasterScript>();
		master.masterValue = 1;
		master.playerLives = 3;
		master.laserDamage = 1;
		master.playersAnim = anim;

		// The boss: its pieces on layer 8, the arm a child piece of the core, and a target marker in each.
		GameObject root = Make("Boss", "BossRoot", new Vector3(6, 0));
		boss = root.AddComponent<BossHealthManager>();
		// The pool of 100 that laser and missile hits lower in the tests.
		boss.genericPool = 100;
		core = Make("Core", "BossPiece", new Vector3(6, 0), root);
		core.layer = 8;
		core.AddComponent<CircleCollider2D>().radius = 1;
		core.AddComponent<BossPieceSystem>();
		GameObject arm = Make("Arm", "BossPiece", new Vector3(6, 2.5f), core);
		arm.layer = 8;
		arm.AddComponent<CircleCollider2D>().radius = 0.5f;
		// The arm has no BossPieceSystem of its own; it is a child of the core, whose system the
		// tests expect to be flagged when the arm is hit.
		arm.AddComponent<MrDestroy>().isChild = true;
		// Each piece holds a MissileTarget at its own center.
		Make("TargetB", "MissileTarget", new Vector3(6, 0), core);
		Make("TargetA", "MissileTarget", new Vector3(6, 2.5f), arm);

		bossGun = root.AddComponent<BossProjectile>();
		bossGun.shootInterval = 1;
		bossGun.projectile = Prefab("BossBullet", 0.2f);
		bossGun.projectile.AddComponent<Rigidbody2D>();
		BossBullet bossBullet = bossGun.projectile.AddComponent<BossBullet>();
		bossBullet.bossBulletSpd = 5;
		bossBullet.lifeTime = 4;
		bossGun.midFrontWeapon = Make("MidFront", "Untagged", new Vector3(5, 0), root);
		bossGun.upFrontWeapon = Make("UpFront", "Untagged", new Vector3(5, 1), root);
		bossGun.downFrontWeapon = Make("DownFront", "Untagged", new Vector3(5, -1), root);
		// The center arms point along the axes, the core points between them, each turned to fire outwards.
		for (int i = 0; i < 8; i++)
		{
			Quaternion turn = Quaternion.AngleAxis(i * 45, Vector3.forward);
			// Even i place a centerArm 3 units from (6, 0) at 0°, 90°, 180° or 270°; odd i place a
			// coreFour 1.5 units out along a diagonal. For i = 1 the angle is 45°, giving about
			// (7.06, 1.06), stored in coreFour1 since 1 / 2 + 1 = 1.
			GameObject point = Make("Weapon" + i, "Untagged", new Vector3(6, 0) + turn * Vector3.right * (i % 2 == 0 ? 3 : 1.5f), root);
			// The rotation adds a half turn to the angle of the position: for i = 0 the point sits
			// at (9, 0) with a 180° rotation.
			point.transform.rotation = turn * Quaternion.AngleAxis(180, Vector3.forward);
			// Fields are found by name, so a name that BossProjectile lacks makes GetField return
			// null and SetValue throw.
			typeof(BossProjectile).GetField((i % 2 == 0 ? "centerArm" : "coreFour") + (i / 2 + 1)).SetValue(bossGun, point);
		}

		PickupSpawner spawner = Make("PickupSpawner", "Untagged").AddComponent<PickupSpawner>();
		spawner.spawnTimer = 2;
		// The chained assignment keeps the prefab both in the spawner and in the Scene field the
		// tests spawn from.
		spawner.missilePickup = missilePickup = Pickup("MissilePickup");
		missilePickup.GetComponent<PickupScript>().isMissile = true;
		spawner.healthPickup = healthPickup = Pickup("HealthPickup");
		healthPickup.GetComponent<PickupScript>().isHealth = true;
		// Two PickupPoint objects, at y = 2 and y = -2; the pickup test expects every pickup to
		// appear at one of them.
		Make("PointA", "PickupPoint", new Vector3(-2, 2));
		Make("PointB", "PickupPoint", new Vector3(-2, -2));

		background = Make("Background", "Untagged").AddComponent<ScrollingScript>();
		background.isLooping = true;
		background.speed = new Vector2(2, 0);
		background.direction = new Vector2(-1, 0);
		// x runs -10, 0, 10, so the children are Part-10, Part0 and Part10 in that order, each
		// scaled by 10 and ten units apart.
		for (int x = -10; x <= 10; x += 10)
		{
			GameObject part = Make("Part" + x, "Untagged", new Vector3(x, 0), background.gameObject);
			part.transform.localScale = new Vector3(10, 10, 1);
			part.AddComponent<SpriteRenderer>();
		}
	}

	static GameObject Make (string name, string tag, Vector3 position = default, GameObject parent = null) {
		// The initializer sets the tag after the constructor has already put the object into the
		// engine's scene.
		var made = new GameObject(name) { tag = tag };
		made.transform.position = position;
		// The bool conversion treats null and destroyed objects alike; SetParent keeps the world
		// position, so position is in world space even for children.
		if (parent) made.transform.SetParent(parent.transform);
		return made;
	}

	static GameObject Prefab (string name, float radius) {
		GameObject prefab = Engine.Prefab(new GameObject(name));
		// A collider is added only when radius is positive, so Prefab(name, 0) gives a bare
		// object.
		if (radius > 0) prefab.AddComponent<CircleCollider2D>().radius = radius;
		return prefab;
	}

	static GameObject Particles (string name, GameObject parent) {
		// At x = -5, the same spot as the laser's center.
		GameObject particles = Make(name, "Untagged", new Vector3(-5, 0), parent);
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		particles.AddComponent<RenderParticleSystemOnLayer>().layerName = "Foreground";
		return particles;
	}

	static GameObject Pickup (string name) {
		GameObject pickup = Prefab(name, 0.5f);
		pickup.AddComponent<ParticleSystem>();
		PickupScript script = pickup.AddComponent<PickupScript>();
		// Both kinds of pickup get addAmmo 2 and lifeTime 6; the flag set after Pickup returns
		// decides missile or health.
		script.addAmmo = 2;
		script.lifeTime = 6;
		return pickup;
	}
}
