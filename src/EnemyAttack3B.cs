using UnityEngine;

/// <summary>
/// Fires forward every 1.5 s after a 1 s start when the player is within range.
/// </summary>
public class EnemyAttack3B : MonoBehaviour {

	//Variable for the bullet Rigi
	public Rigidbody bullet; 
	//Variables for the laser velocity in the inspector
	public float velocity = 10.0f;
	//Variables for the laser rotation in the inspector and homing radius
	public float targetDistance = 5.0f;
	
	// Use this for initialization
	void Start () {
		//Invoke the fire rate, in line with the assigned values
		//in the inspector.
		InvokeRepeating("FireLaser", 1f, 1.5f);
		
	}
	
	/// <summary>
	/// Range is a z difference only, so being level with or past the player also fires.
	/// </summary>
	void FireLaser () {

		//Getting the player's position.
		GameObject playerWithTag = GameObject.FindGameObjectWithTag("Player");
		
		//if the player was found.
		if (playerWithTag != null) {

		//If the enemy is within the range assigned in the inspector.
		if (transform.position.z - playerWithTag.transform.position.z <= targetDistance)
		{
			//Create a new object called bullet, instantiate the bullet 
			//at the enemy's position. 
			Rigidbody newBullet = Instantiate(bullet, transform.position, transform.rotation);
			
			//Find the velocity of the z position of the enemy transform 
			//and move the shot in its direction. 
			newBullet.AddForce(transform.forward * velocity, ForceMode.VelocityChange);
		}
		}
	}
}
