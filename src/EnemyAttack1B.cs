using UnityEngine;

/// <summary>
/// Aims bugBlaster at the player and fires on a timer when within range.
/// </summary>
public class EnemyAttack1B : MonoBehaviour {

	//Variable for the bullet Rigi
	public Rigidbody bullet; 
	//Variables for the laser rotation in the inspector and homing radius
	public Transform bugBlaster;  
	/// <summary>
	/// Range is a z difference only; any enemy at or behind the player's z also counts as in range.
	/// </summary>
	public float targetDistance = 1.0f;

	//Velocity of the laser, in inspector.
	public float velocity = 1.0f;

	//Variable for the fire rate of the enemy laser, in inspector.
	public float delay = 1.0f, repeatDelay = 1.0f;

	// Use this for initialization
	void Start () {
		//Invoke the fire rate, in line with the assigned values
		//in the inspector.
		InvokeRepeating("FireLaser", delay, repeatDelay);

	}

	/// <summary>
	/// Fires along this object's forward, not bugBlaster's aim, so the shot follows the enemy
	/// heading.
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

	/// <summary>
	/// Aims bugBlaster at the player every step; it keeps its last aim while the player is missing.
	/// </summary>
	void FixedUpdate () {

		//Getting the player's position.
		GameObject playerWithTag = GameObject.FindGameObjectWithTag("Player");
		
		//if the player was found.
		if (playerWithTag != null) {
		//Rotating it to look at the player, by assigning it to the player
		//with a tag.
		bugBlaster.transform.rotation = Quaternion.LookRotation(playerWithTag.transform.position - bugBlaster.position); 
		}
	}
}
