using UnityEngine;

/// <summary>
/// Scrolls the main texture offset each physics step to give a moving background.
/// </summary>
public class ScrollTexture : MonoBehaviour {

	//Materials on the object.
	private Material mat;
	
	//Scroll speed of the texture.
	public Vector2 scrollSpeed = new Vector2 (1.0f, 1.0f);

	
	// Use this for initialization
	void Start () {
		// Renderer.material gives this object its own material instance, so other objects sharing
		// it do not scroll.
		mat = GetComponent<Renderer> ().material;
	}
	
	void FixedUpdate () {
		//Scroll the texture, on the x and y axis' by the value passed in.
		mat.mainTextureOffset += scrollSpeed * Time.deltaTime;
	}
}
