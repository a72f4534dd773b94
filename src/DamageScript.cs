/*
 * Reacts to a hit by flashing the FlashTrigger and then, unless a destroyable obstacle meets a
 * spinning player, playing hitSound and raising the static damage event with DamageAmount.
 */
using UnityEngine;

public delegate void GetDamage(int damageAmount);

public class DamageScript : MonoBehaviour 
{
		public int DamageAmount;
		public bool destroyable;
		public PlayerControl player;

		public AudioClip hitSound;

		public FlashTrigger flash;
	
		public static event GetDamage damage;

	// Use this for initialization
	void Start () 
	{

			player = Camera.main.GetComponent<PlayerControl>();
			// Needs at least two cameras, because the flash mesh is looked up under the second
			// one.
			flash = Camera.allCameras [1].GetComponentInChildren<FlashTrigger> ();

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Hit()
	{
			flash.Flash ();

				if(destroyable)
				{
						if(player.IsSpinning)
						{
								Debug.Log("Damage avoided!");
						}else{
		
								
								AudioSource.PlayClipAtPoint(hitSound, Camera.main.transform.position );
								damage(DamageAmount);
							}
				}else{
						
						AudioSource.PlayClipAtPoint(hitSound, Camera.main.transform.position );
						damage(DamageAmount);
						   
		
				}
	}
}
