using UnityEngine;

/// <summary>
/// Enemy that turns 180 degrees about y each time it touches a collisionTag trigger.
/// </summary>
public class EnemyFlipOnCollision : MonoBehaviour {

	//Bool to store back and forth.
	private bool facingLeft;

	//Variables to define the tags that will trigger the 180 eulers y turn.
	public string collisionTag = "BombBoundary";

	// Use this for initialization
	void Start () {
		//On start, set this to true as the enemy will start facing left already.
		facingLeft = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each hit toggles the facing, so two hits in a row return it to its start.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.tag == collisionTag) {
			//if facing left is true.
			if (facingLeft) {
				//turn right and set facing left to false, to flip back and forth with this bool.
				FlipRight();

				//if facing left is false.
			} else if (facingLeft == false) {
				//turn left and set facing left to true, to flip back and forth with this bool.
				FlipLeft();
			}
		}
	}
	/// <summary>
	/// Sets an absolute angle, wiping any x or z rotation the enemy had.
	/// </summary>
	void FlipRight(){
		//Set to false, so it will jump to the else on the next bomb collision.
		facingLeft = false;

		//Set the transform of the enemy to this value, causing it to face right.
		transform.eulerAngles = new Vector3 (0, 90.0f, 0);
	}
	/// <summary>
	/// Mirror of FlipRight; -90 degrees about y.
	/// </summary>
	void FlipLeft(){
		//Set to true, so it will jump to the if on the next bomb collision.
		facingLeft = true;

		//Set the transform of the enemy to this value, causing it to face left.
		transform.eulerAngles = new Vector3 (0, -90.0f, 0);
	}
}
