using UnityEngine;

public delegate void SpawnBlock(string side);

public class BlockDestroyer : MonoBehaviour {
	public static event SpawnBlock spawn;
	public float VerticalLimit;
	public string side;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once the block rises above VerticalLimit it asks for a replacement and removes itself;
		// spawn throws when nothing is subscribed.
		if(transform.position.y > VerticalLimit)
		{
			spawn(side);
			Destroy(this.gameObject);
		}
	}
}
