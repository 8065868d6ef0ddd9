using UnityEngine;

/// <summary>
/// Pickup that drifts toward the gameplay plane, holds at targetDistance ahead of it, and on
/// touching a listed tag refills health to max.
/// </summary>
public class HealthPickupBehavior : MonoBehaviour {
	
	//Variable to define tags that interact with the enemies.
	public string[] tags;
	
	//Variable to define the gib that will be instantiated instead of the enemy.
	public GameObject gib;

	//Variables to check for the GameMaster object.
	private GameMaster gameMaster;

	//Variables for enemies speed and distance from the player.
	public float targetDistance;
	public float pickupSpeed = 100.0f;
		
	void Start () {

		// The lookup can fail; gameMaster then stays null and a later touch would throw in
		// OnTriggerEnter.
		GameObject gameMasterObject = GameObject.FindWithTag("GameMaster");
		if (gameMasterObject != null) {
			gameMaster = gameMasterObject.GetComponent<GameMaster>();
		}
		if (gameMaster == null) {
			Debug.Log ("Cannot find 'GameMaster' script");
		}
	}

	/// <summary>
	/// The plane is looked up by tag every physics step, so a missing "GameplayPlane" object throws
	/// here.
	/// </summary>
	void FixedUpdate () {
	

		//Getting the player's position.
		GameObject gameplayPlane = GameObject.FindGameObjectWithTag("GameplayPlane");
		
		//if the pickup gets within the player's position minus the target distance.
		if (transform.position.z - gameplayPlane.transform.position.z <= targetDistance) {
			//set the position of the pickup to be equal to the player's position minus the target distance.
			Vector3 pos = transform.position;
			// Pins z at plane z plus targetDistance, so once reached the pickup rides along with
			// the plane instead of overshooting.
			pos.z = gameplayPlane.transform.position.z + targetDistance;
			transform.position = pos;
		} else {//else move the pickup towards the player.
			// Moves along its own forward axis, so the prefab must face toward the plane for it to
			// close the gap.
			transform.position += transform.forward * pickupSpeed * Time.deltaTime;
		}
		
	}
	 
	void OnTriggerEnter (Collider col) {
		
		// No break after a match: if tags holds duplicates, health is reset and a gib spawned once
		// per matching entry.
		foreach (string tag in tags) {//for each tag in the tags array.
			
			if (col.tag == tag) {//if the tag equals the collision objects tag.

				//Call the method from the GameMaster to set the players health back to full.
				gameMaster.ResetHealth();

				//at the place of the enemy.
				Instantiate(gib, transform.position, Random.rotation);
				//Delete the enemy.
				Destroy (gameObject);
			}
		}
	}

}
