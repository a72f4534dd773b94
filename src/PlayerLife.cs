/*
 * Tracks the player's health, reset from TotalLife on Start and whenever the game state enters
 * Playing, and takes damage through the DamageScript.damage event. Each accepted hit opens a
 * one-second invulnerability window, then either trims the icon bar and broadcasts it or, at zero
 * life, raises PlayerDeathEvent, which this component answers by loading the GameOver scene. Start
 * subscribes and OnDisable unsubscribes all three handlers.
 */
using System;
using System.Collections;
using UnityEngine;

public delegate void LifeHud(String icons);


public class PlayerLife : MonoBehaviour {
	
	public int TotalLife = 0;
	private int currentLife;
	private string iconBar;
	private bool invulnerable = false;
	
	public static event LifeHud ModifylifeHud;
	public static event Action PlayerDeathEvent;

	public void Start () {
		Init ();
		DamageScript.damage += this.GetDamage;
		GameStateManager.StateEntered += this.StateChangeHandler;
		PlayerDeathEvent += this.GameOverCaster;

	
	}
	
	public void Init() {
		currentLife = TotalLife;
		// The bar holds one 'o' per life point, so TotalLife 3 gives "ooo".
		iconBar = new string ('o', TotalLife);
	}
	
	public void StateChangeHandler(GameStateManager.GameState gameState) {
		if (gameState == GameStateManager.GameState.Playing) {
			OnPlay ();
		}
	}
	
	public void OnPlay() {
		Init ();
	}

	
	public void GetDamage(int d) {
		if(invulnerable) return;
		invulnerable = true;
		StartCoroutine(InvulnerabilityTimer());
		// Life is clamped at zero, so damage 5 against 2 remaining life gives 0, not -3.
		currentLife = Math.Max(currentLife - d, 0);
		
		if (currentLife != 0) {
			// One icon is dropped per accepted hit, whatever the value of d.
			iconBar = iconBar.Substring(0, iconBar.Length - 1); 
			if (ModifylifeHud != null) {
				ModifylifeHud(iconBar);
			}
		}
		else {
			if(PlayerDeathEvent!= null) {
				PlayerDeathEvent();
			}
		}
	}
	
	public void GameOverCaster() {
		Application.LoadLevel ("GameOver");
	}
	
	public void OnDisable() {
		DamageScript.damage -= this.GetDamage;
		GameStateManager.StateEntered -= this.StateChangeHandler;
		PlayerDeathEvent -= this.GameOverCaster;
	}
	
	private IEnumerator InvulnerabilityTimer() {
		// Until this wait ends, GetDamage returns early and ignores further hits.
		yield return new WaitForSeconds(1);
		invulnerable = false;
	}
}
