using UnityEngine;

public class Exploder : MonoBehaviour {
	public GameObject pieces;
	private int exploded;
	public int numberofBlocks;

	public DamageScript damage;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	/// <summary>
	/// Any trigger contact bursts numberofBlocks pieces right at the camera, applies the hit, then
	/// hides the object so it cannot trigger again.
	/// </summary>
	void OnTriggerEnter()
	{
		for(int p=0;p<numberofBlocks;p++)
		{
			Vector3 pos = Camera.main.transform.position + Random.onUnitSphere * (0.01f);
			Instantiate (this.pieces, pos, transform.rotation);
		}

		damage.Hit ();

		gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
