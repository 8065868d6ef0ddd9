using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part of loading a scene: builds one scene with every script, wired as the
/// scripts expect, and plays it. Arguments: the player's axes and the seconds to play, e.g.
/// Horizontal=1 Vertical=-0.5 Bank=1 seconds=10
/// </summary>
public static class Program {

	//Makes an object at a position, with a collider when it takes part in triggers.
	static GameObject Make(string name, float x, float y, float z, string tag = "Untagged", bool collider = false) {
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.position = new Vector3(x, y, z);
		if (collider) {
			gameObject.AddComponent<Collider>();
		}
		return gameObject;
	}

	//A player shot already on its way, removed when it reaches an enemy.
	static void Shot(string tag, float x, float y, float z) {
		GameObject shot = Make(tag, x, y, z, tag, true);
		shot.AddComponent<Rigidbody>().AddForce(new Vector3(0, 0, 40), ForceMode.VelocityChange);
		shot.AddComponent<DestroyOffScreen>().tags = new[] { "Enemy" };
	}

	//A prefab that removes its copies once their particles stop.
	static GameObject Effect(string name) {
		GameObject effect = Scene.Prefab(new GameObject(name));
		effect.AddComponent<ParticleSystem>().duration = 1;
		effect.AddComponent<DestroyCrateParticle>();
		return effect;
	}

	public static void Main(string[] args) {
		float seconds = 10;
		foreach (string arg in args) {
			string[] pair = arg.Split('=');
			float value = float.Parse(pair[1], CultureInfo.InvariantCulture);
			if (pair[0] == "seconds") {
				seconds = value;
			} else {
				Scene.axes[pair[0]] = value;
			}
		}
		Scene.colliderRadius = 1.0f;
		Quaternion towardPlayer = Quaternion.LookRotation(new Vector3(0, 0, -1));

		//Prefabs.
		GameObject gib = Scene.Prefab(new GameObject("Gib"));
		GameObject bullet = Scene.Prefab(Make("EnemyBullet", 0, 0, 0, "EnemyBullet", true));
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<DamagePlayerOnTrigger2>().gib = gib;
		bullet.AddComponent<DestroyOffScreen>().tags = new[] { "Boundary" };

		//The player, its model and the plane it flies in.
		GameObject player = Make("Player", 0, 0, 0, "Player", true);
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<ShipMovementXY>().boundary = new Boundary { xMin = -8, xMax = 8, yMin = -4, yMax = 4 };
		Make("PlayerModel", 0, 0, 0, "PlayerModel1").AddComponent<Renderer>();
		Make("GameplayPlane", 0, 0, 0, "GameplayPlane");
		GameObject background = Make("Background", 0, 0, 200);
		background.AddComponent<Renderer>();
		background.AddComponent<ScrollTexture>();

		//The GameMaster and its HUD.
		GameMaster gameMaster = Make("GameMaster", 0, 0, 0, "GameMaster").AddComponent<GameMaster>();
		gameMaster.scoreText = Make("ScoreText", 0, 0, 0).AddComponent<GUIText>();
		gameMaster.livesText = Make("LivesText", 0, 0, 0).AddComponent<GUIText>();
		gameMaster.bombsText = Make("BombsText", 0, 0, 0).AddComponent<GUIText>();
		gameMaster.healthDisplay = Make("HealthBar", 0, 0, 0).transform;
		gameMaster.healthDisplay.gameObject.AddComponent<Renderer>();
		gameMaster.playerDeathEffect = Effect("PlayerDeathEffect");
		gameMaster.currentCheckpoint = Make("StartPoint", 0, 0, 0);
		gameMaster.sylvia = player;

		//Along the player's way: a crate, a bomb pickup and a checkpoint.
		GibOnTrigger crate = Make("Crate", 2, 0, 0, "Untagged", true).AddComponent<GibOnTrigger>();
		crate.tags = new[] { "Player" };
		crate.gib = Effect("CrateParticle");
		BombPickupBehavior2 bombPickup = Make("BombPickup", 4, 0, 0, "Untagged", true).AddComponent<BombPickupBehavior2>();
		bombPickup.tags = new[] { "Player" };
		bombPickup.gib = gib;
		Make("CheckPoint", 6, 0, 0, "Untagged", true).AddComponent<CheckPoint>();
		HealthPickupBehavior healthPickup = Make("HealthPickup", 8, 0, 400, "Untagged", true).AddComponent<HealthPickupBehavior>();
		healthPickup.transform.rotation = towardPlayer;
		healthPickup.tags = new[] { "Player" };
		healthPickup.gib = gib;
		Make("Spawner", 0, -4, 30).AddComponent<GibAfterDelay2>().gib = gib;

		//Enemies flying at the player, with the shots on their way to them.
		EnemyAIB straight = Make("EnemyAIB", -6, 3, 40, "Enemy", true).AddComponent<EnemyAIB>();
		straight.transform.rotation = towardPlayer;
		straight.gib = gib;
		straight.scoreValue = 10;
		Shot("PlayerBomb1", -6, 3, 2);
		EnemyAIB2 homing = Make("EnemyAIB2", -3, 3, 40, "Enemy", true).AddComponent<EnemyAIB2>();
		homing.gib = gib;
		homing.scoreValue = 20;
		Shot("PlayerBomb1", -3, 3, 2);
		EnemyAIB3 straight3 = Make("EnemyAIB3", 0, 3, 40, "Enemy", true).AddComponent<EnemyAIB3>();
		straight3.transform.rotation = towardPlayer;
		straight3.gib = gib;
		straight3.scoreValue = 30;
		Shot("PlayerBullet", 0, 3, 2);
		Shot("PlayerBullet", 0, 3, -6);
		Shot("PlayerBomb1", 0, 3, -14);
		MiniBossAI boss = Make("MiniBossAI", 3, 3, 130, "Enemy", true).AddComponent<MiniBossAI>();
		boss.transform.rotation = towardPlayer;
		boss.gib = gib;
		boss.scoreValue = 100;
		Shot("PlayerBomb1", 3, 3, 2);

		//An enemy patrolling between two BombBoundary triggers.
		GameObject patrol = Make("EnemyAIB4", 0, -3, 20, "Enemy", true);
		patrol.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		patrol.AddComponent<EnemyAIB4>().gib = gib;
		patrol.AddComponent<EnemyFlipOnCollision>();
		Make("BombBoundaryLeft", -6, -3, 20, "BombBoundary", true);
		Make("BombBoundaryRight", 6, -3, 20, "BombBoundary", true);

		//Guns: one aims and fires at the player's right boundary, one fires on a timer, one only aims.
		EnemyAttack1B gun = Make("EnemyAttack1B", 8, 0, 12).AddComponent<EnemyAttack1B>();
		gun.transform.rotation = towardPlayer;
		gun.bullet = bullet.GetComponent<Rigidbody>();
		gun.bugBlaster = Make("BugBlaster", 8, 0, 12).transform;
		gun.targetDistance = 20;
		gun.velocity = 10;
		EnemyAttack3B timedGun = Make("EnemyAttack3B", -8, 0, 12).AddComponent<EnemyAttack3B>();
		timedGun.transform.rotation = towardPlayer;
		timedGun.bullet = bullet.GetComponent<Rigidbody>();
		timedGun.targetDistance = 20;
		Make("OffScreen", -8, 0, -6, "Boundary", true);
		Make("EnemyAttack2B", 0, -4, 12).AddComponent<EnemyAttack2B>().bugBlaster = Make("BugBlaster2", 0, -4, 12).transform;

		//Play in steps of 0.02 s, printing once a second.
		for (int step = 1; step <= Math.Round(seconds / 0.02); step++) {
			Scene.Step(0.02f);
			if (Scene.loadedLevel >= 0) {
				Console.WriteLine("Level " + Scene.loadedLevel + " loaded: stopping.");
				return;
			}
			if (step % 50 == 0) {
				Console.WriteLine("{0}s  {1}  {2}  Bombs: {3}  health bar y {4:F2}  player {5}", step / 50, gameMaster.scoreText.text,
				                  gameMaster.livesText.text, gameMaster.bombsText.text, gameMaster.healthDisplay.localScale.y, player.transform.position);
				Console.WriteLine("    in play: " + string.Join(", ", Scene.InPlay().Select(go => go.name)));
			}
		}
	}
}
