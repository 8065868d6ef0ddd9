using UnityEngine;

/// <summary>
/// Hazard that damages the player on contact and is replaced by a gib.
/// </summary>
public class DamagePlayerOnTrigger2 : MonoBehaviour {
	
	//Variable to store the GameMaster.
	private GameMaster gameMaster;	

	//Variable to store the gib.
	public GameObject gib;

	//Variables for setting how much damage it should do
	//and which object it should damage.
	public float damageAmount = 2.0f;
	/// <summary>
	/// Any object with this tag triggers damage; GameMaster always damages its own player
	/// regardless.
	/// </summary>
	public string collisionTag = "Player";
	
	// Use this for initialization
	void Start () {
		//Getting the GameMaster from the scene with the 'GameMaster tag.'
		GameObject gameMasterObject = GameObject.FindWithTag("GameMaster");
		if (gameMasterObject != null) {
			gameMaster = gameMasterObject.GetComponent<GameMaster>();
		}
		if (gameMaster == null) {
			Debug.Log ("Cannot find 'GameMaster' script");
		}
	}

	//OnTriggerEnter method, overriding the values from the Collider class.
	void OnTriggerEnter(Collider col){
		
		//If the input value equals the collisionTag that was assigned.
		if (col.tag == collisionTag) {
			//Call the DamagePlayer method on the GameMaster object, 
			//and pass in the damageAmount.
			gameMaster.DamagePlayer(damageAmount);
				
			//Gib effect.
			Instantiate(gib, transform.position, Random.rotation);//Instantiate the gibs.
			// Destroyed even when the player is in its cooldown and took no damage.
			Destroy (gameObject);
		}//end of if collision tag == col.tag
		
	}	//end of onTriggerEnter.
	
}	//End of the 'DamagePlayerOnTrigger2' script.
