using UnityEngine;
//Add this using statement to use the gui components.
using UnityEngine.UI;

//Starting the class 'GameMaster'
public class GameMaster : MonoBehaviour {

	//Variable to display the score.
	public GUIText scoreText;
	/// <summary>
	/// Score, lives and bombs are only shown through the Update* methods; change them through the
	/// public methods so the text stays in sync.
	/// </summary>
	private int score;
	//Variable to display the health.
	public Transform healthDisplay;
	//Variable to store the players current health.
	public float currentHealth;
	/// <summary>
	/// Full-health height of the bar; the bar is scaled as this times currentHealth/maxHealth, e.g.
	/// 4 health of 10 gives 40 percent.
	/// </summary>
	private float healthOriginalYScale;
	//Variable to set the players maximum health.
	public float maxHealth = 10.0f;
	//Variable to store the checkpoint objects.
	public GameObject currentCheckpoint;
	//Variables to store the score, lives and bombs text.
	public GUIText bombsText;
	/// <summary>
	/// Public, so other scripts can change it directly without the text refreshing.
	/// </summary>
	public int bombs;
	public GUIText livesText;
	/// <summary>
	/// Starts at 3; the game over check fires only once it drops below zero, so the player gets
	/// four deaths.
	/// </summary>
	private int lives;

	//Variable to set the player death effect.
	public GameObject playerDeathEffect;
	//Variables used to apply the cooldown to the player.
	public float cooldown = 1.0f;
	/// <summary>
	/// Invulnerability time after respawn, longer than the normal post-hit window.
	/// </summary>
	public float cooldown2 = 2.0f;
	/// <summary>
	/// While above zero the player takes no damage and the models are tinted red.
	/// </summary>
	public float cooldownTimer;

	//Variables for the player.
	public GameObject player;
	/// <summary>
	/// Its Rigidbody is made non-kinematic on respawn, so this field must be assigned in the
	/// inspector.
	/// </summary>
	public GameObject sylvia;
		
	//Getting access to all the 'PlayerModel1' objects.
	private GameObject[] playerModels;
//Method Start
	void Start () {
	
		//Set the score to zero.
		score = 0;

		//Updating the score.
		UpdateScore ();

		//Setting the player as the object with the tag 'Player'.
		player = GameObject.FindGameObjectWithTag ("Player");
		
		//Setting the current health to equal the max health.
		currentHealth = maxHealth;

		//Getting the the y scale of the health display.
		healthOriginalYScale = healthDisplay.localScale.y;

		//Setting the bombs to 3 at the start.
		bombs = 3;
		//Updating the Bombs text.
		UpdateBombs ();
		
		//Setting the lives to 3 at the start.
		lives = 3;
		//Updating the Lives text.
		UpdateLives ();

		//Getting all game objects with the tag 'PlayerModel1'.
		playerModels = GameObject.FindGameObjectsWithTag("PlayerModel1");
	}

	/// <summary>
	/// Ticks the invulnerability timer, swaps the model tint, and checks for game over every frame.
	/// </summary>
	void Update () {
		//If the cooldownTimer is greater than zero.
		if (cooldownTimer > 0) {
			//count down the time.
			cooldownTimer -= Time.deltaTime;
			// Setting material on each frame creates per-renderer material instances for the
			// player models.
			foreach(GameObject playerModel in playerModels){
				//Set the player models colour to red when the cooldown timer is working.
				playerModel.GetComponent<Renderer>().material.color = Color.red;
			}
		}
		//If the cooldownTimer is less than zero.
		if (cooldownTimer < 0) {
			//Set it to 0.
			cooldownTimer = 0;

			// Runs only on the frame the timer crosses below zero, so the models turn white once
			// after each cooldown.
			foreach(GameObject playerModel in playerModels){
				//Setting the players models colour to white when the cooldown has finished.
				playerModel.GetComponent<Renderer>().material.color = Color.white;
			}
		}

		//If the player has '-1 lives' send the player back to choose character scene.
		if (lives < 0) {
			// Scene loaded by build index, so reordering the build list changes where game over
			// goes.
			Application.LoadLevel(5);
		}
	}

	//Creating a new method called damage player passing 
	//in a value to use for newHealthValue as a parameter.
	public void DamagePlayer(float damageAmount){

		//If the cooldown has completed.
		if (cooldownTimer <= 0) {

			//Subtracting the parameter, with the current health value.
			currentHealth -= damageAmount;
			
			//If the current health is less then or equal to zero,
			if (currentHealth <= 0){
				//Setting the current health to be zero.
				currentHealth = 0;
				
				//Turning off the health display.
	healthDisplay.GetComponentInChildren<Renderer>().enabled = false;
				
				//Calling the methods from the object 'player',
				//Calling the SetDead method, so it dies and
				//passing in true.
				player.SendMessageUpwards("SetDead", true);
				//Letting physics act on the player.
				player.GetComponent<Rigidbody>().isKinematic = false;
				//Add some forward force to shoot forward.
				player.GetComponent<Rigidbody>().AddForce(player.transform.forward * 10.0f, ForceMode.VelocityChange);
				
				//Create an invoke method after 0.2 seconds,so the player particle effect
				//has a chance to play, before deleting the player object,
				//and calling the method to Explode the player.
				Invoke ("Explode", 0.2f);
			}
			//Update the display of the health bar, to resize down.
			healthDisplay.localScale = new Vector3(healthDisplay.localScale.x,
			                                       healthOriginalYScale * (currentHealth/maxHealth),
			                                       healthDisplay.localScale.z);
			//Setting the cooldown timer to the value assigned in the inspector.
			cooldownTimer = cooldown;
		}
	}
	//Create a new method to instantiate the effect of the player dying,
	//at the players position.
	void Explode () {

		// Deactivated before the death effect is spawned, but its transform still holds the death
		// position for that spawn.
		player.SetActive (false);
		// Restored to kinematic so the force added on death does not carry over into the respawn.
		player.GetComponent<Rigidbody> ().isKinematic = true;

		//Invoke respawn player in 2 seconds.
		Invoke ("RespawnPlayer", 2.0f);
		//Instantiate a new gameobject to display the effect of the players death, 
		//at the players current position.
		Instantiate(playerDeathEffect, player.transform.position, Quaternion.identity);
	}
	//Respawn the player.
	void RespawnPlayer () {
		//Reset its position.
		player.SendMessageUpwards("ResetPosition");
		//Reset its rotation.
		player.SendMessageUpwards("ResetRotation");
		// Repeats what ResetPosition and ResetRotation do, then the position is overwritten by the
		// checkpoint below.
		player.transform.localPosition = Vector3.zero;
		player.transform.localRotation = Quaternion.identity;
		//Reactivate the object.
		player.SetActive(true);
		// Respawn order matters: the object must be active again before health, dead flag and
		// checkpoint position are applied.
		sylvia.GetComponent<Rigidbody>().isKinematic = false;
		//Reset the health back to max.
		ResetHealth();
		//Send message to set dead to false.
		player.SendMessageUpwards("SetDead", false);
		//Setting the players respawn position to the current checkpoint position
		player.transform.position = currentCheckpoint.transform.position;

		//Setting the cooldown timer to the value assigned in the inspector.
		cooldownTimer = cooldown2;

		//Resetting the players bombs back to 3.
		bombs = 3;
		// Respawn always resets bombs to 3, discarding any gathered or spent beyond that.
		UpdateBombs ();
	}

	//Method to restore the players health, passing in the restoreHealth int as a parameter.
	//This is used for when the player collides with the health pickup.
	public void RestoreHealth(float healthAmount){
		//if the restoreHealth parameter is less than zero display this error message.
		if (healthAmount < 0) {
			//Error message for incase this method is called with a negative value.
			Debug.LogError("You cannot pass a negative value to restoreHealth! Please use damagePlayer instead!");
			// Negative amounts are rejected and leave health unchanged.
			return;
		}
		
		//Add the restoreHealth parameter, to the currentHealth.
		currentHealth += healthAmount;
		
		//if the currentHealth is greater than the maxHealth.
		if (currentHealth > maxHealth) {
			//Set the currentHealth, to equal maxHealth, so the player doesn't get over 10 health points.
			currentHealth = maxHealth;
		}
		//Update the health bar display to equal the current health amount.
		healthDisplay.localScale = new Vector3(healthDisplay.localScale.x,
		                                       healthOriginalYScale * (currentHealth/maxHealth),
		                                       healthDisplay.localScale.z);
	}
	/// <summary>
	/// Refills health, re-shows the bar hidden on death and scales it back to full height.
	/// </summary>
	public void ResetHealth(){
		//Setting the current health to equal the max health so the gui display for the health will be restored
		currentHealth = maxHealth;
		//Turning on the health display by getting component in children and setting Enabled to true.
		healthDisplay.GetComponentInChildren<Renderer>().enabled = true;
		//Update the health bar display to equal the current health amount (max health).
		healthDisplay.localScale = new Vector3(healthDisplay.localScale.x,
		                                       healthOriginalYScale * (currentHealth/maxHealth),
		                                       healthDisplay.localScale.z);
	}
	
	//Method to subtract 'invaderDamageValue' from the players current lives
	//and pass 'invaderDamageValue' using the parameter 'newLivesValue'.
	//This is used for when the enemies or enemy lasers collides with the player.
	public void SubtractLife(int newLivesValue){
		//Taking the newLivesValue from the 'Enemy_AI' script, so it can
		//subtract from the 'GameMaster' scores.
		//newLivesValue is the parameter.
		lives -= newLivesValue;
		
		//Updating the lives once they have changed.
		UpdateLives();
	}
	//Method to add score from the value extracted from the enemy in the enemy_AI script
	//newLivesValue is the parameter.
	public void AddLife(int newLivesValue){
		//Taking the newLivesValue from the 'Enemy_AI' script, so it can
		lives += newLivesValue;
		
		// Lives can be raised without limit; there is no cap.
		UpdateLives ();
	}
	/// <summary>
	/// Shows the raw count, so after the last death it briefly reads -1 before the scene loads.
	/// </summary>
	void UpdateLives(){
		livesText.text = "Lives: " + lives;
	}
	/// <summary>
	/// No check on the sign; a negative value lowers the score.
	/// </summary>
	public void AddScore(int newScoreValue){
		//Taking the newScoreValue from the 'Enemy_AI' script, so it can
		//add the correct amount to the 'GameMaster' scores,
		//the newScoreValue is the parameter.
		score += newScoreValue;
		
		//Once it has updated, display it to the screen.
		UpdateScore();
	}
	
	//Method to update the score, so it can add the new 'Enemy_AI' score on top of the
	//original score.
	void UpdateScore(){
		//Setting the scoreText to the value of score.
		scoreText.text = "Score: " + score;
	}
	
	//Method to add bombs pass passing in the value.
	public void AddBomb (int newBombValue){
		//Taking the newBombValue from the 'Bomb_Pickup' script, so it can
		//add the correct amount to the 'GameMaster' bombs,
		//the newBombValue is the parameter.
		bombs += newBombValue;
		
		//Once it has updated, display it to the screen.
		UpdateBombs();
	}	
	//Method to subtract bombs pass passing in the value.
	public void SubtractBomb (int newBombValue){
		//Taking the newBombValue from the 'Bomb_Pickup' script, so it can
		//subtract the correct amount to the 'GameMaster' bombs,
		//the newBombValue is the parameter.
		bombs -= newBombValue;
		
		//Once it has updated, display it to the screen.
		UpdateBombs();
	}
	//Method to update the bombs text.
	void UpdateBombs(){
		// Shows the bare number; bombs may go negative since SubtractBomb does not check.
		bombsText.text = string.Empty + bombs;
	}
}//end of class
