using UnityEngine;

/// <summary>
/// Spawns a gib once, delay seconds after start; this object itself is not destroyed.
/// </summary>
public class GibAfterDelay2 : MonoBehaviour {

	//Gib object that it should instantiate.
	public GameObject gib;
	//Delay before it instantiates.
	public float delay = 0.25f;
	 

	
	// Use this for initialization
	void Start () {
		//This will call the GibNow method, after 'delay' amount.
		Invoke("GibNow", delay);
	}
	
	//Gib Now method.
	void GibNow () {
		//Instantiate the gib object, in the objects position, with no rotation.
		Instantiate (gib, transform.position, Quaternion.identity);
	}
}
