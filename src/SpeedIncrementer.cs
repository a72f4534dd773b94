using UnityEngine;
using IxlaRen.Architectural;

public class SpeedIncrementer : MonoBehaviour {

	/// <summary>
	/// The increment rate.
	/// </summary>
	public float IncrementRate = 0.1f;
	
	/// <summary>
	/// Starts this instance.
	/// </summary>
	void Start () {
		// Resets the shared speed whenever this object starts, for example on scene load.
		PlayerData.Instance.ResetSpeed();
	}
	
	// Update is called once per frame
	void Update () {
		// Adds IncrementRate per second; at 0.1 that is 6 units per minute over InitialSpeed.
		PlayerData.Instance.IncreaseSpeed(Time.deltaTime * IncrementRate);
	}
}
