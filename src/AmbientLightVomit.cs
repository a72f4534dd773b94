using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmbientLightVomit : MonoBehaviour {
	public List<Color> colors;

	// Use this for initialization
	void Start () {
		StartCoroutine("changeColor");
	}

	IEnumerator changeColor ()
	{



		// Picks a random ambient colour every 10 seconds forever; the same colour can repeat, and
		// an empty list throws.
		while (true) {
						RenderSettings.ambientLight = colors [Random.Range (0, colors.Count)];
						yield return new WaitForSeconds (10);
				}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
