using UnityEngine;
//Creating a Boundary class,
using System;
//Setting a class to serializable, so we can adjust it in the UnityEditor.
[System.Serializable]
public class Boundary {

	//Variables for the boundary, as floats.
	public float xMin, xMax, yMin, yMax;
}
//Start of the 'ShipMovementXY' class
public class ShipMovementXY : MonoBehaviour {
	
	//Static variable to use on other scripts, when referencing this script. 
	public static ShipMovementXY player1;

	//Bool to say if the player is dead or not
	public bool isDead;
	//Variable attached to Boundary class.
	public Boundary boundary;
	
	//Creating a vector variable called movementSpeed, and setting its value to 1 on the x and y.
	public Vector2 movementSpeed = new Vector2(1, 1);
	
	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	public float targetDistance;

	//invert y axis if applicable.
	public int invert = 1;
	
	//Thrusters
	public float angleChangeSpeed = 110.0f;

	//On awake.

	void Awake (){
		//Initiating the static variable, with this script, so it can be referenced by
		//other scripts.
		player1 = this;
	}
		
	//Fixed update, as we want to move the player on a fixed timer interval/
	void FixedUpdate () {

	//If the player isn't dead, and the game isn't paused.
	if ((!isDead) && (Time.timeScale!=0))
	{


		//Player banking with increased horizontal and vertical speed.
		if (Input.GetAxis("Bank")!=0)
		{
			// Holding the bank axis raises horizontal speed from 15 to 25; vertical stays 15
			// either way, and inspector values are overwritten each step.
			movementSpeed.x = 25.0f;
			movementSpeed.y = 15.0f;
		}
		//else reset it back to normal speed.
		else
		{
			movementSpeed.x = 15.0f;
			movementSpeed.y = 15.0f;
		}
		//Create a local float variable to store the horizontal and vertical input values.
		float xMoveSpeed = Input.GetAxis ("Horizontal") * movementSpeed.x;
		// Axis values run from -1 to 1, so with normal speed the ship moves at most 15 units per
		// second on each axis.
		float yMoveSpeed = Input.GetAxis ("Vertical") * movementSpeed.y;


		//Creating a Rigidbody called rb for movement.
		Rigidbody rb = GetComponent<Rigidbody>();


		//Creating a new variable, and assigning it a value on the x, invert * y, and z.
		Vector3 movement = new Vector3(xMoveSpeed, invert * yMoveSpeed, 0.0f);

		//Creating another variable to affect the pivot of the ship when flying up and down.
		Vector3 targetDir = new Vector3(xMoveSpeed, invert * yMoveSpeed, 30.0f);
		
		//Assigning the movement variable to the transform position.
		transform.position += movement * Time.deltaTime;

		// Turning the nose toward the move at angleChangeSpeed degrees per second.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(targetDir), angleChangeSpeed * Time.deltaTime);

		//Keeping the player within the boundaries of the game, 
		//using the clamp function on the x and y.
		rb.position = new Vector3 (Mathf.Clamp (rb.position.x, boundary.xMin, boundary.xMax),
		                           Mathf.Clamp (rb.position.y, boundary.yMin, boundary.yMax), 
		                           0.0f);
		}
	}
	
	//Create Dead method on the player.
	void SetDead(bool dead){
		// Also called by name via SendMessage with a bool; the signature must stay a single bool
		// parameter.
		isDead = dead;
	}
	//Create a method to reset the player's position.
	void ResetPosition(){
	   // Invoked by name through SendMessageUpwards from GameMaster, so renaming it silently
	   // breaks respawn.
	   transform.localPosition = Vector3.zero;
	}
	//Create a method to reset the player's rotation.
	void ResetRotation(){
		transform.localRotation = Quaternion.identity;
	}
}
//End of class
