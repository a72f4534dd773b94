using UnityEngine;

public class TweenScale : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Doubles x and y over 0.5 s and then reverses, looping forever between the start scale
		// and double it.
		iTween.ScaleBy(
					gameObject,
					iTween.Hash(
								"y", 2.0f, 
								"x", 2.0f,
								"time", 0.5f,		
								"looptype", iTween.LoopType.pingPong,					 
								"easetype", iTween.EaseType.easeInOutSine
								)
		);
	}
			
	// Update is called once per frame
	void Update () {
	
	}
}
