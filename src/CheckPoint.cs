using UnityEngine;

/// <summary>
/// Trigger that records itself as the respawn point when the player passes through.
/// </summary>
public class CheckPoint : MonoBehaviour {

	//Variable to store the 'GameMaster'.
	public GameMaster gameMaster;

	// Use this for initialization
	void Start () {
		//Get the 'GameMaster'.
		gameMaster = FindObjectOfType(typeof(GameMaster)) as GameMaster;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Matches by object name "Player", not by tag, unlike the other scripts.
	/// </summary>
	void OnTriggerEnter(Collider other){
		//if the player passes through the checkpoint.
		if (other.name == "Player") {
			//Set the game master current checkpoint equal to the current object
			gameMaster.currentCheckpoint = this.gameObject;
		}
	}
}
