/*
 * Flash shows the mesh, and a coroutine hides it 0.1 seconds later; overlapping calls each start
 * their own timer.
 */
using UnityEngine;
using System.Collections;

public class FlashTrigger : MonoBehaviour {
	public MeshRenderer mr;

	// Use this for initialization
	void Start () {
		mr = gameObject.GetComponent<MeshRenderer> ();
	}

	IEnumerator FlashCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		mr.enabled = false;
	}

	public void Flash()
	{
		mr.enabled = true;
		StartCoroutine(FlashCoroutine ());

	}
}
