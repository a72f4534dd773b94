/*
 * Moves this object 0.2 units per frame along its own x and y axes while arrow keys are held.
 * Opposite keys cancel out, and the speed depends on frame rate.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKey(KeyCode.RightArrow))
		{

			gameObject.transform.Translate(0.2f,0.0f,0.0f);

					}

				if(Input.GetKey(KeyCode.LeftArrow))
		{

			gameObject.transform.Translate(-0.2f,0.0f,0.0f);

					}

		if(Input.GetKey(KeyCode.UpArrow))
		{

			gameObject.transform.Translate(0f,0.2f,0.0f);

					}

				if(Input.GetKey(KeyCode.DownArrow))
		{

			gameObject.transform.Translate(0f,-0.2f,0.0f);

			}

			
	}
}
