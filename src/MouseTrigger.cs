/*
 * Clicking this object's collider sends Command as a message to TargetObject.
 */
using UnityEngine;

public class MouseTrigger : MonoBehaviour {
	public GameObject TargetObject;
	public string Command;

	public void OnMouseDown()
	{
			TargetObject.SendMessage (Command);
	}

}
