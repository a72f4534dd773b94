using UnityEngine;
using IxlaRen.Architectural;

/// <summary>
/// Scrolls the object down along its own up axis at Speed plus the shared, rising game speed.
/// </summary>
public class VerticalMovement : MonoBehaviour {
	
	public float Speed;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Moves the object down once per physics step
	void FixedUpdate () {
		// Uses fixedDeltaTime inside FixedUpdate, so movement per second does not depend on frame
		// rate.
		transform.Translate(
							-1 * transform.up *
							(Speed + PlayerData.Instance.CurrentSpeed) * Time.fixedDeltaTime);
	}    
	
	}
