using UnityEngine;

public class ParticleSort : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Puts the particles in the Default sorting layer at order 2 so they draw above lower
		// orders in that layer.
		particleSystem.renderer.sortingLayerName = "Default";
		particleSystem.renderer.sortingOrder = 2;

	}

	// Update is called once per frame
	void Update () {
	
	}
}
