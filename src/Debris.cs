using UnityEngine;

public class Debris : MonoBehaviour {
	public Rigidbody r;

	// Use this for initialization
	void Start () {
		// One downward push of 2000 at spawn so the pieces fall quickly.
		r.AddForce(new Vector3(0,-2000,0));
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
