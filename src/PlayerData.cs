using UnityEngine;
using IxlaRen.Architectural;

/// <summary>
/// Store runtime player data.
/// </summary>
public class PlayerData : MonoSingleton<PlayerData> {

	/// <summary>
	/// Public flag, starting at 1; nothing in this class reads it.
	/// </summary>
	public int Firstgame = 1;
	/// <summary>
	/// The high score.
	/// </summary>
	public int HighScore { get; set;}
	
	/// <summary>
	/// The initial speed.
	/// </summary>
	public float InitialSpeed = 80f;
	
	/// <summary>
	/// Gets the current speed.
	/// </summary>
	/// <value>The current speed.</value>
	public float CurrentSpeed { get; private set; }

	/// <summary>
	/// Increases the speed.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	public void IncreaseSpeed(float deltaTime)
	{
		// The increase is linear in the argument; SpeedIncrementer passes deltaTime * rate, so
		// speed grows by that rate per second.
		CurrentSpeed += deltaTime;
	}
	
	/// <summary>
	/// Resets the speed.
	/// </summary>
	public void ResetSpeed()
	{
		// CurrentSpeed stays 0 until this is called.
		CurrentSpeed = InitialSpeed;
	}
}
