/*
 * Blinks renderer m: whenever the time countdown reaches zero, it flips visibility and restarts
 * the countdown at 0.3 seconds.
 */
using UnityEngine;

public class FlashingElem : MonoBehaviour {
	public int state;
	public float time;
	public MeshRenderer m;
	// Use this for initialization

	void Start () {
		state = 1;
	}

	void Update()
	{
		time = time - Time.deltaTime;
		if(time <= 0)
		{
			Debug.Log ("OK");

			if(state == 1)
			{
				m.enabled = false;
				state = 0;
			}else if(state == 0)
			{
				state = 1;
				m.enabled = true;
			}

			time = 0.3f;
		}
	}
}
