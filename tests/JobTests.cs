using System;
using UnityEngine;
using Xunit;

//Tests share the one scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//One test for each job of the scripts, played on the engine stand-in.
public class JobTests {

	public JobTests() {
		Scene.Clear();
	}

	//Plays the scene in steps of 0.02 s.
	static void Play(float seconds) {
		for (int i = 0; i < Math.Round(seconds / 0.02); i++) {
			Scene.Step(0.02f);
		}
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Math.Abs(expected.x - actual.x) < 0.01f && Math.Abs(expected.y - actual.y) < 0.01f
		            && Math.Abs(expected.z - actual.z) < 0.01f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void J1_ShipFliesAtItsSpeedInsideItsBoundaryWhileAlive() {
		GameObject ship = new GameObject("Player") { tag = "Player" };
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<ShipMovementXY>().boundary = new Boundary { xMin = -10, xMax = 10, yMin = -5, yMax = 5 };
		ship.transform.position = new Vector3(0, 0, 3);
		Scene.axes["Horizontal"] = 1;
		Play(0.2f);
		Near(new Vector3(3, 0, 0), ship.transform.position);
		Assert.True(ship.transform.forward.x > 0.2f);
		Scene.axes["Bank"] = 1;
		Scene.axes["Vertical"] = -1;
		Play(0.2f);
		Near(new Vector3(8, -3, 0), ship.transform.position);
		Play(1);
		Near(new Vector3(10, -5, 0), ship.transform.position);

		Time.timeScale = 0;
		Scene.axes["Horizontal"] = -1;
		Play(0.2f);
		Near(new Vector3(10, -5, 0), ship.transform.position);
		Time.timeScale = 1;
		ship.SendMessageUpwards("SetDead", true);
		Play(0.2f);
		Near(new Vector3(10, -5, 0), ship.transform.position);
		ship.SendMessageUpwards("ResetPosition");
		ship.SendMessageUpwards("ResetRotation");
		Near(Vector3.zero, ship.transform.position);
		Near(new Vector3(0, 0, 1), ship.transform.forward);
	}
}
