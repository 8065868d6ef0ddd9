using UnityEngine;

/// <summary>
/// Pickup that adds one bomb and turns into a gib when it touches a listed tag.
/// </summary>
public class BombPickupBehavior2 : MonoBehaviour {
	
	//Variable to define tags that interact with the enemies.
	public string[] tags;
	
	//Variable to define the gib that will be instantiated instead of the enemy.
	public GameObject gib;

	//Variables to check for the GameMaster object.
	private GameMaster gameMaster;

	/// <summary>
	/// A failed lookup leaves gameMaster null, so the first pickup would throw.
	/// </summary>
	void Start () {

		GameObject gameMasterObject = GameObject.FindWithTag("GameMaster");
		if (gameMasterObject != null) {
			gameMaster = gameMasterObject.GetComponent<GameMaster>();
		}
		if (gameMaster == null) {
			Debug.Log ("Cannot find 'GameMaster' script");
		}
	}

	/// <summary>
	/// Only looks the plane up; the pickup itself never moves in this class.
	/// </summary>
	void FixedUpdate () {
		//Getting the player's position.
		GameObject gameplayPlane = GameObject.FindGameObjectWithTag("GameplayPlane");
	}
	 
	/// <summary>
	/// No break: duplicate tags in the list would grant one bomb per matching entry.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		
		foreach (string tag in tags) {//for each tag in the tags array.
			
			if (col.tag == tag) {//if the tag equals the collision objects tag.

				//Call the method from the GameMaster to add 1 to the players bomb count.
				gameMaster.AddBomb(1);

				//at the place of the enemy.
				Instantiate(gib, transform.position, Random.rotation);
				//Delete the enemy.
				Destroy (gameObject);
			}
		}
	}

}
