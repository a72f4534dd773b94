using UnityEngine;
using System.Collections;

public class DieAfter : MonoBehaviour {
	public float timeToDeath;

	// Use this for initialization
	void Start () {
		StartCoroutine ("die");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes the object timeToDeath seconds after it starts.
	/// </summary>
	IEnumerator die ()
	{
		yield return new WaitForSeconds (timeToDeath);


		
		Destroy (this.gameObject);
	}
}
