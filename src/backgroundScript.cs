using UnityEngine;

public class backgroundScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Swaps in a lit sprite material so the background reacts to scene lights like the ships
		// do.
		transform.renderer.material = new Material(Shader.Find( "Sprites/Diffuse" ));

	}
	
	// Update is called once per frame
	void Update () {
	
    
    }
}
