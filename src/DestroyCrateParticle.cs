using UnityEngine;

/// <summary>
/// Removes a particle effect object once its system stops playing.
/// </summary>
public class DestroyCrateParticle : MonoBehaviour {

	//Variables to check for the GameMaster object.
	private GameMaster gameMaster;	
	
	// Use this for initialization
	void Start () {
		
		//Assign the game master to the GameMaster tag, on the gameobject.
		GameObject gameMasterObject = GameObject.FindWithTag("GameMaster");
		if (gameMasterObject != null) {
			gameMaster = gameMasterObject.GetComponent<GameMaster>();
		}
		if (gameMaster == null) {
			Debug.Log ("Cannot find 'GameMaster' script");
		}
		
	}
	
	// Update is called once per frame
	void Update () {


		//If the particle effect is no longer playing, run this code.
			
		//if particle system is not playing, destroy the particle effect.
		if (!GetComponent<ParticleSystem>().isPlaying) {
			// A system that is not playing on its first frame, e.g. one set not to play on awake,
			// is removed at once.
			Destroy (gameObject);
		}
			
	}
}
