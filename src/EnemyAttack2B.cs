using UnityEngine;

/// <summary>
/// Aim-only turret: turns bugBlaster toward the player and never fires.
/// </summary>
public class EnemyAttack2B : MonoBehaviour {
		//Variables for the laser rotation in the inspector and homing radius
		public Transform bugBlaster;  
		/// <summary>
		/// Not read anywhere in this class.
		/// </summary>
		public float targetDistance = 10.0f;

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
