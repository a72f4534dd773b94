/*
 * Raises the static speedUp event whenever any collider enters this object's trigger.
 */
using UnityEngine;
using System;

public class SpeedUpBlock : MonoBehaviour {
	public static event Action speedUp;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {
				speedUp ();
	}

	void Update()
	{

	}
}
