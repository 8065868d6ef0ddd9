using UnityEngine;

/// <summary>
/// Boss that rides at targetDistance ahead of the gameplay plane and takes laser or bomb hits with
/// a shared cooldown.
/// </summary>
public class MiniBossAI : MonoBehaviour {
	
	//Variables to keep track of the enemies health.
	public float maxHealth = 50.0f;
	/// <summary>
	/// Starts at maxHealth in Start; hits lower it and death is at zero or below.
	/// </summary>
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
	public float targetDistance = 100.0f;
	public float enemySpeed = 50.0f;
	//Variables for the damage values.
	public float damageAmount = 1.0f;
	/// <summary>
	/// Bomb damage; with defaults a single bomb (50) kills from full health (50), while lasers need
	/// 50 hits.
	/// </summary>
	public float damageAmount2 = 50.0f;
	//Variable for the cooldown timer.
	public float cooldownTimer;
	/// <summary>
	/// After any counted hit, further hits are ignored for this many seconds; default 0.1 s.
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
	/// Counts the cooldown down and clamps it at zero so the "&lt;= 0" check in OnTriggerEnter
	/// opens again.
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

	void FixedUpdate () {

	//Getting the player's position.
		GameObject gameplayPlane = GameObject.FindGameObjectWithTag("GameplayPlane");

	//if the boss gets within the player's position minus the target distance.
		if (transform.position.z - gameplayPlane.transform.position.z <= targetDistance) {
		//set the position of the boss to be equal to the player's position minus the target distance.
		Vector3 pos = transform.position;
		// Holds the boss at a fixed z offset ahead of the plane once it has closed in.
		pos.z = gameplayPlane.transform.position.z + targetDistance;
		transform.position = pos;
		} else {//else move the boss towards the player.
		transform.position += transform.forward * enemySpeed * Time.deltaTime;
		}

	}
	
	/// <summary>
	/// The tags array is never read here; only the hard-coded "PlayerBullet" and "PlayerBomb1" tags
	/// deal damage.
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
