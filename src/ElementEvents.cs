using UnityEngine;

/// <summary>
/// Base class with empty hooks for obstacle events; subclasses override only the ones they need.
/// </summary>
public class ElementEvents : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public virtual void onHit()
	{
	}

	public virtual void onPass()
	{
		
	}

	public virtual void onBefore()
	{
		
	}

	public virtual void onAfter()
	{
		
	}

	public virtual void onForever()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
