using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//Tests share the one scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//One test for each job of the scripts, played on the engine stand-in.
public class JobTests {

	/// <summary>
	/// Scene is static and shared, so without this a test would inherit the previous test's
	/// objects, axes, time scale and loaded level.
	/// </summary>
	public JobTests() {
		Scene.Clear();
	}

	//Plays the scene in steps of 0.02 s.
	static void Play(float seconds) {
		// Rounding keeps the step count exact despite float error: 0.9f / 0.02 comes out just
		// under 45, and rounding makes it 45 steps.
		for (int i = 0; i < Math.Round(seconds / 0.02); i++) {
			Scene.Step(0.02f);
		}
	}

	//A GameMaster with its texts and a health bar 2 high.
	static GameMaster Master() {
		GameMaster master = new GameObject("GameMaster") { tag = "GameMaster" }.AddComponent<GameMaster>();
		master.scoreText = new GameObject("ScoreText").AddComponent<GUIText>();
		master.livesText = new GameObject("LivesText").AddComponent<GUIText>();
		master.bombsText = new GameObject("BombsText").AddComponent<GUIText>();
		master.healthDisplay = new GameObject("HealthBar").transform;
		// The asserts expect y to follow health on this scale: 10 gives 2, 8 gives 1.6 and 6 gives
		// 1.2.
		master.healthDisplay.localScale = new Vector3(1, 2, 1);
		master.healthDisplay.gameObject.AddComponent<Renderer>();
		return master;
	}

	//The player ship, named and tagged Player.
	static GameObject Ship() {
		GameObject ship = new GameObject("Player") { tag = "Player" };
		ship.AddComponent<Collider>();
		// Step never moves a kinematic body by its velocity, so only the script moves the ship.
		ship.AddComponent<Rigidbody>().isKinematic = true;
		ship.AddComponent<ShipMovementXY>().boundary = new Boundary { xMin = -10, xMax = 10, yMin = -10, yMax = 10 };
		return ship;
	}

	static GameObject Gib() {
		return Scene.Prefab(new GameObject("Gib"));
	}

	/// <summary>
	/// Inactive objects are counted too, because Scene.objects keeps them; copies are found by the
	/// "(Clone)" suffix that Instantiate adds.
	/// </summary>
	static int Count(string name) {
		return Scene.objects.Count(go => go.name == name);
	}

	//An object of the tag touches the target for one step, then leaves play.
	static void Touch(Component target, string tag) {
		// The new object sits at the target's exact position, so the distance of 0 is under two
		// collider radii and Trigger reports a new pair, calling OnTriggerEnter on both objects'
		// scripts.
		GameObject other = new GameObject(tag) { tag = tag };
		other.AddComponent<Collider>();
		other.transform.position = target.transform.position;
		Scene.Step(0.02f);
		// Once inactive, the object stays in Scene.objects but drops out of InPlay, so it triggers
		// nothing more and FindWithTag ignores it; a later Touch makes a fresh object.
		other.SetActive(false);
	}

	//An object with a collider and a script, facing -z from z 10.
	static T Make<T>(string tag = "Untagged") where T : MonoBehaviour, new() {
		GameObject gameObject = new GameObject(typeof(T).Name) { tag = tag };
		gameObject.AddComponent<Collider>();
		gameObject.transform.position = new Vector3(0, 5, 10);
		// LookRotation of (0, 0, -1) gives a yaw of 180 degrees, so a script that flies forward
		// heads from z 10 toward z 0.
		gameObject.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
		return gameObject.AddComponent<T>();
	}

	//Enemy damage: a hit inside the cooldown counts nothing; the killing hit leaves a gib, removes the
	//enemy and adds its score; one bomb kills at once.
	static void Damage<T>(int bullets) where T : MonoBehaviour, new() {
		// The scene is cleared again because the enemy tests call this after their own asserts.
		Scene.Clear();
		GameMaster master = Master();
		new GameObject("GameplayPlane") { tag = "GameplayPlane" };
		GameObject gib = Gib();
		// dynamic lets the same lines set gib and scoreValue on whichever script T is, resolved at
		// run time.
		dynamic enemy = Make<T>("Enemy");
		enemy.gib = gib;
		enemy.scoreValue = 5;
		Play(0.02f);
		Touch(enemy, "PlayerBullet");
		// This bomb comes straight after the bullet, inside the cooldown, so the enemy survives
		// it, although a lone bomb kills the second enemy.
		Touch(enemy, "PlayerBomb1");
		// The loop fires bullets - 1 more, 0.1 s apart, and checks before each that the enemy is
		// still in play, so with 10 the kill lands exactly on the tenth counted hit.
		for (int i = 1; i < bullets; i++) {
			Play(0.1f);
			Assert.Contains(enemy.gameObject, Scene.objects);
			Touch(enemy, "PlayerBullet");
		}
		Assert.DoesNotContain(enemy.gameObject, Scene.objects);
		Assert.Equal(1, Count("Gib(Clone)"));
		Assert.Equal("Score: 5", master.scoreText.text);
		// The second enemy shares the scene and master, so its score adds to the first: 5 + 5
		// gives 10.
		enemy = Make<T>("Enemy");
		enemy.gib = gib;
		enemy.scoreValue = 5;
		Play(0.02f);
		Touch(enemy, "PlayerBomb1");
		Assert.DoesNotContain(enemy.gameObject, Scene.objects);
		Assert.Equal("Score: 10", master.scoreText.text);
	}

	/// <summary>
	/// This passes when each axis is within 0.01, which is enough for the three-decimal values the
	/// tests expect.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Math.Abs(expected.x - actual.x) < 0.01f && Math.Abs(expected.y - actual.y) < 0.01f
		            && Math.Abs(expected.z - actual.z) < 0.01f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void ShipFliesAtItsSpeedInsideItsBoundaryWhileAlive() {
		GameObject ship = new GameObject("Player") { tag = "Player" };
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<ShipMovementXY>().boundary = new Boundary { xMin = -10, xMax = 10, yMin = -5, yMax = 5 };
		// The ship starts at z 3, yet the next assert expects z 0, so the flight keeps the ship in
		// the z = 0 plane.
		ship.transform.position = new Vector3(0, 0, 3);
		Scene.axes["Horizontal"] = 1;
		Play(0.2f);
		// Horizontal 1 for 0.2 s moves x by 3, which is 15 units a second.
		Near(new Vector3(3, 0, 0), ship.transform.position);
		Assert.True(ship.transform.forward.x > 0.2f);
		Scene.axes["Bank"] = 1;
		Scene.axes["Vertical"] = -1;
		Play(0.2f);
		// From (3, 0, 0), 0.2 s with Bank held moves x by 5 and y by -3, which is 25 units a
		// second across and 15 down.
		Near(new Vector3(8, -3, 0), ship.transform.position);
		Play(1);
		// At that speed a further second would carry the ship far past the boundary, so this
		// checks the clamp at the corner (10, -5).
		Near(new Vector3(10, -5, 0), ship.transform.position);

		Time.timeScale = 0;
		Scene.axes["Horizontal"] = -1;
		// Step still passes 0.02 s as deltaTime, yet the ship must not move.
		Play(0.2f);
		Near(new Vector3(10, -5, 0), ship.transform.position);
		Time.timeScale = 1;
		// The message is sent by name, through reflection, to every script on the ship; once the
		// ship is dead, input no longer moves it.
		ship.SendMessageUpwards("SetDead", true);
		Play(0.2f);
		Near(new Vector3(10, -5, 0), ship.transform.position);
		// Both resets act at once, with no step between: the ship goes back to the origin and
		// faces +z.
		ship.SendMessageUpwards("ResetPosition");
		ship.SendMessageUpwards("ResetRotation");
		Near(Vector3.zero, ship.transform.position);
		Near(new Vector3(0, 0, 1), ship.transform.forward);
	}

	[Fact]
	public void StraightEnemiesFlyForwardAndDieFromHits() {
		EnemyAIB enemy = Make<EnemyAIB>();
		EnemyAIB3 enemy3 = Make<EnemyAIB3>();
		EnemyAIB4 enemy4 = Make<EnemyAIB4>();
		// After 1 s from z 10, EnemyAIB is at z 0 (10 units a second), while EnemyAIB3 and
		// EnemyAIB4 are at z 5 (5 units a second).
		Play(1);
		Near(new Vector3(0, 5, 0), enemy.transform.position);
		Near(new Vector3(0, 5, 5), enemy3.transform.position);
		Near(new Vector3(0, 5, 5), enemy4.transform.position);
		Damage<EnemyAIB>(10);
		Damage<EnemyAIB3>(10);
		Damage<EnemyAIB4>(10);
	}

	[Fact]
	public void HomingEnemyFliesAtThePlayerElseFliesOn() {
		GameObject ship = Ship();
		ship.transform.position = new Vector3(3, 5, 0);
		// With no GameMaster in the scene, the expected message goes to standard output, so it is
		// captured, and the output is restored before asserting.
		StringWriter output = new StringWriter();
		TextWriter standardOutput = Console.Out;
		Console.SetOut(output);
		EnemyAIB2 enemy = Make<EnemyAIB2>();
		Play(1);
		Console.SetOut(standardOutput);
		Assert.Contains("Cannot find 'GameMaster' script", output.ToString());
		// The direction from (0, 5, 10) to the ship at (3, 5, 0) is (3, 0, -10) / 10.44 = (0.287,
		// 0, -0.958); 1 s at 5 units a second along it adds (1.437, 0, -4.789).
		Near(new Vector3(1.437f, 5, 5.211f), enemy.transform.position);
		Near(new Vector3(0.287f, 0, -0.958f), enemy.transform.forward);
		ship.SetActive(false);
		// With the ship inactive no player is found, and the enemy keeps its heading: another
		// (1.437, 0, -4.789) takes it to (2.873, 5, 0.422).
		Play(1);
		Near(new Vector3(2.873f, 5, 0.422f), enemy.transform.position);
		Damage<EnemyAIB2>(10);
	}

	[Fact]
	public void MiniBossClosesToTargetDistanceAheadOfThePlaneAndHolds() {
		GameObject plane = new GameObject("GameplayPlane") { tag = "GameplayPlane" };
		MiniBossAI boss = Make<MiniBossAI>();
		boss.transform.position = new Vector3(0, 0, 200);
		// From z 200, with the plane at z 0, the boss closes at 50 units a second and is at z 150
		// after 1 s.
		Play(1);
		Near(new Vector3(0, 0, 150), boss.transform.position);
		Play(2);
		// At that speed it would pass z 50 after 2 more seconds, but it holds at z 100, which is
		// 100 ahead of the plane.
		Near(new Vector3(0, 0, 100), boss.transform.position);
		plane.transform.position = new Vector3(0, 0, 20);
		Play(0.02f);
		// One step after the plane moves to z 20, the boss is at z 120, so the hold follows the
		// plane at once rather than at 50 units a second.
		Near(new Vector3(0, 0, 120), boss.transform.position);
		Damage<MiniBossAI>(50);
	}

	[Fact]
	public void GunsAimAtThePlayerAndFireInRange() {
		GameObject ship = new GameObject("Player") { tag = "Player" };
		ship.transform.position = new Vector3(3, 5, 0);
		EnemyAttack1B gun = Make<EnemyAttack1B>();
		gun.bullet = Scene.Prefab(new GameObject("Bullet")).AddComponent<Rigidbody>();
		gun.bugBlaster = new GameObject("BugBlaster").transform;
		gun.bugBlaster.position = gun.transform.position;
		gun.targetDistance = 20;
		gun.velocity = 10;
		EnemyAttack2B aimer = Make<EnemyAttack2B>();
		aimer.bugBlaster = new GameObject("BugBlaster2").transform;
		aimer.bugBlaster.position = new Vector3(6, 5, 0);
		EnemyAttack3B timedGun = Make<EnemyAttack3B>();
		timedGun.transform.position = new Vector3(0, 5, 4);
		timedGun.bullet = Scene.Prefab(new GameObject("Bullet3")).AddComponent<Rigidbody>();
		Play(0.9f);
		// (0.287, 0, -0.958) is the unit direction from the gun at (0, 5, 10) to the ship at (3,
		// 5, 0), and (-1, 0, 0) is the direction from (6, 5, 0).
		Near(new Vector3(0.287f, 0, -0.958f), gun.bugBlaster.forward);
		Near(new Vector3(-1, 0, 0), aimer.bugBlaster.forward);
		Assert.Equal(0, Count("Bullet(Clone)") + Count("Bullet3(Clone)"));
		Play(0.6f);
		Assert.Equal(1, Count("Bullet(Clone)"));
		Assert.Equal(1, Count("Bullet3(Clone)"));
		// At 1.5 s the first bullet is at z 5.2, which is 4.8 units from z 10, about 0.48 s of
		// flight at velocity 10.
		Near(new Vector3(0, 5, 5.2f), Scene.objects.First(go => go.name == "Bullet(Clone)").transform.position);
		Play(0.9f);
		// By 2.4 s the aiming gun has fired again, while the timed gun needs until 2.6 s for its
		// second shot.
		Assert.Equal(2, Count("Bullet(Clone)"));
		Assert.Equal(1, Count("Bullet3(Clone)"));
		Play(0.2f);
		Assert.Equal(2, Count("Bullet3(Clone)"));
		// The ship is now about 30.1 units from the aiming gun, beyond its targetDistance of 20,
		// and neither count grows in the next 2 s.
		ship.transform.position = new Vector3(3, 5, -20);
		Play(2);
		Assert.Equal(2, Count("Bullet(Clone)"));
		Assert.Equal(2, Count("Bullet3(Clone)"));
	}

	[Fact]
	public void PatrolFlipsOnBombBoundaryTouches() {
		EnemyFlipOnCollision enemy = Make<EnemyFlipOnCollision>();
		Touch(enemy, "Enemy");
		Near(new Vector3(0, 0, -1), enemy.transform.forward);
		Touch(enemy, "BombBoundary");
		// The asserts expect +x after the first BombBoundary touch and -x after the second, not a
		// reversal of the -z it started with; the Enemy touch before them changes nothing.
		Near(new Vector3(1, 0, 0), enemy.transform.forward);
		Touch(enemy, "BombBoundary");
		Near(new Vector3(-1, 0, 0), enemy.transform.forward);
	}

	[Fact]
	public void HazardDamagesThePlayerAndIsRemoved() {
		GameMaster master = Master();
		DamagePlayerOnTrigger2 hazard = Make<DamagePlayerOnTrigger2>();
		hazard.gib = Gib();
		Touch(hazard, "Enemy");
		// Only the Player touch counts: it takes health from 10 to 8, while the Enemy touch before
		// it left health at 10.
		Touch(hazard, "Player");
		Assert.Equal(8, master.currentHealth);
		Assert.Equal(1.6f, master.healthDisplay.localScale.y, 3);
		Assert.Equal(1, Count("Gib(Clone)"));
		Assert.DoesNotContain(hazard.gameObject, Scene.objects);
	}

	[Fact]
	public void PlayerIsDamagedDiesAndRespawnsAtTheCheckpoint() {
		GameMaster master = Master();
		GameObject ship = Ship();
		Renderer model = new GameObject("Model") { tag = "PlayerModel1" }.AddComponent<Renderer>();
		master.sylvia = ship;
		master.playerDeathEffect = Scene.Prefab(new GameObject("DeathEffect"));
		master.currentCheckpoint = new GameObject("Start");
		CheckPoint checkPoint = Make<CheckPoint>();
		Play(0.02f);
		master.DamagePlayer(4);
		// The second hit, taken at once, is ignored, so health ends at 6 rather than 2.
		master.DamagePlayer(4);
		Play(0.5f);
		Assert.Equal(6, master.currentHealth);
		Assert.Equal(1.2f, master.healthDisplay.localScale.y, 3);
		// 0.5 s after the hits the model is red, and by 1.1 s it is white again.
		Assert.Equal(Color.red, model.material.color);
		Play(0.6f);
		Assert.Equal(Color.white, model.material.color);
		StringWriter errors = new StringWriter();
		TextWriter standardError = Console.Error;
		Console.SetError(errors);
		// The negative amount is logged to standard error, captured here, and leaves health at 6.
		master.RestoreHealth(-1);
		Console.SetError(standardError);
		Assert.Contains("negative", errors.ToString());
		Assert.Equal(6, master.currentHealth);
		// 6 + 10 is capped at the maximum of 10.
		master.RestoreHealth(10);
		Assert.Equal(10, master.currentHealth);
		checkPoint.transform.position = new Vector3(5, 0, 0);
		// Both are moved onto the same spot, so Trigger reports a new overlap and the checkpoint
		// becomes current.
		ship.transform.position = new Vector3(5, 0, 0);
		Play(0.02f);
		Assert.Same(checkPoint.gameObject, master.currentCheckpoint);
		ship.transform.position = Vector3.zero;
		// This raises bombs from 3 to 5; after the respawn below the text shows 3 again.
		master.AddBomb(2);

		// Ten damage from full health kills the player, since the protection from the earlier hits
		// has long ended.
		master.DamagePlayer(10);
		Play(0.1f);
		Assert.False(master.healthDisplay.GetComponent<Renderer>().enabled);
		Assert.True(ship.GetComponent<ShipMovementXY>().isDead);
		Assert.True(ship.transform.position.z > 0.5f);
		Play(0.15f);
		// After 0.25 s the ship is inactive, so FindWithTag returns null, and exactly one death
		// effect has been copied.
		Assert.Null(GameObject.FindWithTag("Player"));
		Assert.Equal(1, Count("DeathEffect(Clone)"));
		Play(2);
		Assert.Same(ship, GameObject.FindWithTag("Player"));
		// The ship respawns at the current checkpoint, (5, 0, 0), with full health and bar and no
		// longer kinematic.
		Near(new Vector3(5, 0, 0), ship.transform.position);
		Assert.Equal(10, master.currentHealth);
		Assert.True(master.healthDisplay.GetComponent<Renderer>().enabled);
		Assert.Equal(2, master.healthDisplay.localScale.y, 3);
		Assert.False(ship.GetComponent<ShipMovementXY>().isDead);
		Assert.False(ship.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("3", master.bombsText.text);
		// A hit taken right after the respawn is ignored.
		master.DamagePlayer(4);
		Assert.Equal(10, master.currentHealth);
	}

	[Fact]
	public void HealthPickupRidesAheadOfThePlaneAndRefillsHealth() {
		GameMaster master = Master();
		GameObject plane = new GameObject("GameplayPlane") { tag = "GameplayPlane" };
		HealthPickupBehavior pickup = Make<HealthPickupBehavior>();
		pickup.transform.position = new Vector3(0, 5, 50);
		pickup.targetDistance = 5;
		pickup.tags = new[] { "Player" };
		pickup.gib = Gib();
		Play(0.2f);
		// From z 50 to z 30 in 0.2 s is 100 units a second toward the plane.
		Near(new Vector3(0, 5, 30), pickup.transform.position);
		Play(0.5f);
		// The pickup holds at targetDistance 5 ahead of the plane at z 0 instead of flying on.
		Near(new Vector3(0, 5, 5), pickup.transform.position);
		plane.transform.position = new Vector3(0, 0, 10);
		Play(0.02f);
		// When the plane moves to z 10, the pickup is at z 15 after one step.
		Near(new Vector3(0, 5, 15), pickup.transform.position);
		master.DamagePlayer(4);
		// DamagePlayer(4) leaves health at 6; the Player touch refills it to 10 and the bar to 2.
		Touch(pickup, "Player");
		Assert.Equal(10, master.currentHealth);
		Assert.Equal(2, master.healthDisplay.localScale.y, 3);
		Assert.Equal(1, Count("Gib(Clone)"));
		Assert.DoesNotContain(pickup.gameObject, Scene.objects);
	}

	[Fact]
	public void BombPickupAddsABombForAListedTagOnly() {
		GameMaster master = Master();
		BombPickupBehavior2 pickup = Make<BombPickupBehavior2>();
		pickup.tags = new[] { "Player" };
		pickup.gib = Gib();
		// Only tags in the list count: the Enemy touch leaves bombs at 3 and the pickup in play.
		Touch(pickup, "Enemy");
		Assert.Equal("3", master.bombsText.text);
		Assert.Contains(pickup.gameObject, Scene.objects);
		Touch(pickup, "Player");
		Assert.Equal("4", master.bombsText.text);
		Assert.Equal(1, Count("Gib(Clone)"));
		Assert.DoesNotContain(pickup.gameObject, Scene.objects);
	}

	[Fact]
	public void HudShowsTheCountsAndGameOverLoadsLevel5() {
		GameMaster master = Master();
		Play(0.02f);
		Assert.Equal("Score: 0", master.scoreText.text);
		Assert.Equal("Lives: 3", master.livesText.text);
		Assert.Equal("3", master.bombsText.text);
		master.AddScore(5);
		master.AddLife(1);
		master.AddBomb(2);
		master.SubtractBomb(1);
		// The texts change with no step between: 0 + 5 for score, 3 + 1 for lives, and 3 + 2 - 1
		// for bombs.
		Assert.Equal("Score: 5", master.scoreText.text);
		Assert.Equal("Lives: 4", master.livesText.text);
		Assert.Equal("4", master.bombsText.text);
		master.SubtractLife(4);
		Play(0.02f);
		Assert.Equal("Lives: 0", master.livesText.text);
		// Lives at 0 load no level; only dropping below 0, one call later, loads level 5.
		Assert.Equal(-1, Scene.loadedLevel);
		master.SubtractLife(1);
		Play(0.02f);
		Assert.Equal(5, Scene.loadedLevel);
	}

	[Fact]
	public void EffectsCleanUp() {
		DestroyOffScreen offScreen = Make<DestroyOffScreen>();
		offScreen.tags = new[] { "Boundary" };
		// Enemy is not in the list, so that touch leaves the object in play; the Boundary touch
		// removes it.
		Touch(offScreen, "Enemy");
		Assert.Contains(offScreen.gameObject, Scene.objects);
		Touch(offScreen, "Boundary");
		Assert.DoesNotContain(offScreen.gameObject, Scene.objects);

		GibOnTrigger crate = Make<GibOnTrigger>();
		crate.tags = new[] { "Player" };
		crate.gib = Gib();
		Touch(crate, "Player");
		Assert.DoesNotContain(crate.gameObject, Scene.objects);
		// The gib copy lands at the crate's position, (0, 5, 10).
		Near(new Vector3(0, 5, 10), Scene.objects.Single(go => go.name == "Gib(Clone)").transform.position);

		GibAfterDelay2 spawner = Make<GibAfterDelay2>();
		spawner.gib = Scene.Prefab(new GameObject("Late"));
		Play(0.2f);
		Assert.Equal(0, Count("Late(Clone)"));
		Play(1);
		// There is no copy at 0.2 s but there is one by 1.2 s, and the spawner itself stays.
		Assert.Equal(1, Count("Late(Clone)"));
		Assert.Contains(spawner.gameObject, Scene.objects);

		GameObject particle = new GameObject("CrateParticle");
		particle.AddComponent<ParticleSystem>().duration = 1;
		particle.AddComponent<DestroyCrateParticle>();
		// Its ParticleSystem starts when added and plays for 1 s, so the object is still there at
		// 0.9 s and gone by 1.1 s.
		Play(0.9f);
		Assert.Contains(particle, Scene.objects);
		Play(0.2f);
		Assert.DoesNotContain(particle, Scene.objects);
	}

	[Fact]
	public void BackgroundTextureScrolls() {
		GameObject background = new GameObject("Background");
		Material material = background.AddComponent<Renderer>().material;
		background.AddComponent<ScrollTexture>().scrollSpeed = new Vector2(1, 0.5f);
		Play(2);
		// A scrollSpeed of (1, 0.5) over 2 s gives an offset of (2, 1).
		Assert.Equal(2, material.mainTextureOffset.x, 3);
		Assert.Equal(1, material.mainTextureOffset.y, 3);
	}
}
