using UnityEngine;

/// <summary>
/// Enemy that flies straight ahead and dies from lasers or bombs.
/// </summary>
public class EnemyAIB3 : MonoBehaviour {

	//Variables to keep track of the enemies health.
	public float maxHealth = 10.0f;
	private float currentHealth;
	
	//Variable to define tags that interact with the enemies.
	public string[] tags;
	
	//Variable to define the gib that will be instantiated instead of the enemy.
	public GameObject gib;
	//Variable to define the score value for the enemy.
	public int scoreValue;

	//Variables to check for the GameMaster object.
	private GameMaster gameMaster;

	//Variables for enemies speed and distance from the player.
	public float enemySpeed = 5.0f;
	//Variables for the damage values.
	public float damageAmount = 1.0f;
	/// <summary>
	/// With defaults a bomb kills from full health in one hit; lasers need 10.
	/// </summary>
	public float damageAmount2 = 50.0f;
	//Variable for the cooldown timer.
	public float cooldownTimer;
	/// <summary>
	/// Hits within this many seconds of the last counted one are ignored.
	/// </summary>
	public float cooldown = 0.1f;

	void Start () {
		
		GameObject gameMasterObject = GameObject.FindWithTag("GameMaster");
		if (gameMasterObject != null) {
			gameMaster = gameMasterObject.GetComponent<GameMaster>();
		}
		if (gameMaster == null) {
			Debug.Log ("Cannot find 'GameMaster' script");
		}
		//Set current health equal to max health at the start.
		currentHealth = maxHealth;
	}
	
	/// <summary>
	/// Counts the cooldown down and clamps it at zero.
	/// </summary>
	void Update () {
		//If the cooldownTimer is greater than zero.
		if (cooldownTimer > 0) {
			//count down the time.
			cooldownTimer -= Time.deltaTime;
		}
		//If the cooldownTimer is less than zero.
		if (cooldownTimer < 0) {
			//Set it to 0.
			cooldownTimer = 0;
			
		}
	}
	 
	 /// <summary>
	 /// Constant speed along local forward, set by the spawn rotation.
	 /// </summary>
	 void FixedUpdate () {
		transform.position += transform.forward * enemySpeed * Time.deltaTime;	
	}
	 
	/// <summary>
	/// Only the hard-coded "PlayerBullet" and "PlayerBomb1" tags deal damage; the tags array is
	/// unused.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		
		//If the cooldown has completed.	
		if (cooldownTimer <= 0) {
			
			//Laser damage
			if (col.tag == "PlayerBullet") {
				
				//Reduce current health, by the corresponding damage value specified in the inspector.
				currentHealth -= damageAmount;
				
				//if current health is less than or equal to zero.
				if (currentHealth <= 0) {
					
					//Instantiate the gib prefab.
					Instantiate(gib, transform.position, Random.rotation);
					//Delete the enemy object.
					Destroy (gameObject);
					//Calling the method from GameMaster to add score  
					//and passing in the value from the inspector.
					gameMaster.AddScore (scoreValue);
					
				}
				//Setting the cooldown timer to the value assigned in the inspector.
				cooldownTimer = cooldown;
			}
			//Bomb damage
			if (col.tag == "PlayerBomb1") {
				
				//Reduce current health, by the corresponding damage value specified in the inspector.
				currentHealth -= damageAmount2;
				
				//if current health is less than or equal to zero.
				if (currentHealth <= 0) {
					
					//Instantiate the gib prefab.
					Instantiate(gib, transform.position, Random.rotation);
					//Delete the enemy object.
					Destroy (gameObject);
					//Calling the method from GameMaster to add score  
					//and passing in the value from the inspector.
					gameMaster.AddScore (scoreValue);
				}
				//Setting the cooldown timer to the value assigned in the inspector.
				cooldownTimer = cooldown;
			}
		}
	}
}
