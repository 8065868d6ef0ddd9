using UnityEngine;

/// <summary>
/// Removes this object when it enters a trigger carrying any listed tag.
/// </summary>
public class DestroyOffScreen : MonoBehaviour {

	//Variable to define tags that destroy the object.
	public string[] tags;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider col) {
		foreach (string tag in tags) {//for each tag in the tags array.
			if (col.tag == tag) {//if the tag equals the collision objects tag.
				// Destroy is deferred to frame end, so repeated calls from duplicate tags are
				// harmless.
				Destroy (gameObject);
			}
		}
	}
}
