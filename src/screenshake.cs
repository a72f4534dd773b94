using UnityEngine;

public class screenshake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void shake()
	{
		// Shakes 1.3 units on x and y for 0.8 seconds via iTween.
		iTween.ShakePosition(gameObject,iTween.Hash("x",1.3f, "y", 1.3f, "time",0.8f));
	}

	// Update is called once per frame
	void Update () {
	
	}
}
