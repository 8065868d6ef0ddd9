using UnityEngine;

/// <summary>
/// Swaps this object for a gib prefab when it touches any tag in the list.
/// </summary>
public class GibOnTrigger : MonoBehaviour {

	//Variable to define tags that interact with the enemies.
	public string[] tags;
	
	//Variable to define the gib that will be instantiated instead of the enemy.
	public GameObject gib;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider col) {
		
		// No break: duplicate tags in the list spawn one gib per matching entry.
		foreach (string tag in tags) {//for each tag in the tags array.
			
			if (col.tag == tag) {//if the tag equals the collision objects tag.

				//Instantiate the 'blood' object, and the players position any rotation.
				Instantiate(gib, transform.position, Random.rotation);
				//Delete the enemy.
				Destroy (gameObject);
			}
		}
	}
}
