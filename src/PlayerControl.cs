using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the player from input: sideways movement, spin, duck and direction flip. Only one action
/// runs at a time, because every trigger requires the Still state and each coroutine sets Still
/// back when it ends.
/// </summary>
public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// Must be assigned in the Inspector; ReverseAnimator calls switchTrack on it with no null
	/// check.
	/// </summary>
	public MusicManager MusicManagerInstance;
	
	/// <summary>
	/// Enumerator containing the possible player states .
	/// </summary>
	public enum PlayerControlState { Spinning, Ducking, Still }
	
	/// <summary>
	/// The max side movement for the character.
	/// </summary>
	public float MaxSideMovement = 10;
	
	/// <summary>
	/// The horizontal speed.
	/// </summary>
	public float HorizontalSpeed = 20;
	
	/// <summary>
	/// The dead zone value for the moving character.
	/// </summary>
	public float DeadZoneValue = 0.01f;
	
	/// <summary>
	/// The side movement amount of the character rotation.
	/// </summary>
	public float SideTurningAmount = 10;
	
	/// <summary>
	/// The lerp rate of the character's movement.
	/// </summary>


	public float MovementLerpSpeed = 2;
	
	/// <summary>
	/// The rotation Lerp rate of the character
	/// </summary>
	public float RotationLerpSpeed = 3;
	
	/// <summary>
	/// The spinning time duration.
	/// </summary>
	public float SpinningTimeDuration = 1;
	
	/// <summary>
	/// The spinning vertical offset amount f the character
	/// </summary>
	public float SpinningVerticalOffset = .5f;
	
	/// <summary>
	/// The state of the player.
	/// </summary>
	private PlayerControlState currentState = PlayerControlState.Still;
	
	/// <summary>
	/// A vector containing the still orientation of the player character.
	/// </summary>
	private Vector3 stillOrientation;
	
	/// <summary>
	/// The floor movement trigger which determines whether the floor will be moving left-to-right or right-to-left.
	/// </summary>
	private int directionTrigger = 1;
	
	/// <summary>
	/// The starting Field Of View
	/// </summary>
	public float StartingFoV;
	
	/// <summary>
	/// The audio clip played when ducking.
	/// </summary>
	public AudioClip scivolata;
	/// <summary>
	/// Played once per full spin while space is held, so holding through three spins plays it three
	/// times.
	/// </summary>
	public AudioClip jump;
	
	
	/// <summary>
	/// The audio clip played when the reverse animation ends.
	/// </summary>
	public AudioClip land;
	
	/// <summary>
	/// Determines whether the player is currently performing a Spin.
	/// </summary>
	/// <value><c>true</c> if the player is spinning; otherwise, <c>false</c>.</value>
	public bool IsSpinning
	{
		// Also true during ReverseAnimator, which reuses the Spinning state to block other input
		// until the flip ends.
		get { return currentState == PlayerControlState.Spinning; }
	}
	
	/// <summary>
	/// Determines whether the player is currently Ducking.
	/// </summary>
	/// <value><c>true</c> if the player is ducking; otherwise, <c>false</c>.</value>
	public bool IsDucking
	{
		get { return currentState == PlayerControlState.Ducking; }
	}
	
	/// <summary>
	/// determines whether the player has no current state
	/// </summary>
	/// <value><c>true</c> if this instance is still; otherwise, <c>false</c>.</value>
	public bool IsStill
	{
		get { return currentState == PlayerControlState.Still; }
	}
	
	/// <summary>
	/// Determines whether the player is moving towards right
	/// </summary>
	/// <value><c>true</c> if the player is moving right; otherwise, <c>false</c>.</value>
	public bool IsGoingRight
	{
		// A zero axis counts as left here, so a spin started with no input turns in the negative
		// direction.
		get { return Input.GetAxis("Horizontal") > 0; }
	}
	
	/// <summary>
	/// Determines whether there is no horizontal movement requests
	/// </summary>
	/// <value><c>true</c> if [no horizontal input]; otherwise, <c>false</c>.</value>
	public bool NoHorizontalInput
	{
		// Compared with the absolute axis, so a DeadZoneValue of 0 makes this never true and the
		// character always leans.
		get {return Mathf.Abs(Input.GetAxis("Horizontal")) < DeadZoneValue;	}
	}
	
	/// <summary>
	/// Initialize, saving the still orientation of the character.
	/// </summary>
	public void Start()
	{
		// Taken once here; later only ReverseAnimator changes it, adding 180 degrees to the yaw
		// per flip.
		stillOrientation = transform.rotation.eulerAngles;
		// Duck zoom targets StartingFoV + 15 and returns to StartingFoV, so this must be read
		// before any FOV animation runs.
		StartingFoV = Camera.main.fieldOfView;
		// Starts the player slightly off x = 0. ReverseAnimator mirrors position through z = 0 (z
		// becomes -z), so a player exactly at z = 0 would not move when flipping.
		transform.Translate(new Vector3(0.1f,0f,0f));
	}

	/// <summary>
	/// Updates the player, checking input commands.
	/// If the state is Still, it allows other actions like Ducking, Reversing, Spinning and Lateral Movement.
	/// </summary>
	public void Update()
	{
		// Input is read only while Still. The actions are checked in a fixed order and each one
		// changes the state, so at most one action can start in a frame.
		if(currentState == PlayerControlState.Still)
		{
			SpinPlayer();
			DuckPlayer();
			ReverseFloor();
			SideMovement();
		}
		
		// Runs in every state so the lean eases back to stillOrientation during actions.
		SideRotation();
	}	
	
	/// <summary>
	/// Lates the update.
	/// Sets the correct player position, so it doesen't go beyond the physical limits.
	/// </summary>
	public void LateUpdate()
	{
		// Clamping runs after Update and after the coroutines have moved the player, so no
		// movement source can leave x outside plus or minus MaxSideMovement.
		transform.position = ClampedPosition();
	}
	
	/// <summary>
	/// Moves the player horizontally, resulting in a Lerp between the initial position and the destination.
	/// Position determined by the horizontal input plus an offset.
	/// </summary>
	private void SideMovement()
	{
		// directionTrigger mirrors input after a flip, so pressing right still moves screen-right
		// while the character faces the other way.
		Vector3 destination = transform.position + new Vector3(Input.GetAxis("Horizontal"), 0, 0) * HorizontalSpeed * directionTrigger;
		// Each frame covers a fraction of the gap, Time.deltaTime * MovementLerpSpeed. At 60 fps
		// with speed 2 and full input: 20 * 2/60 ≈ 0.67 units per frame.
		transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * MovementLerpSpeed);
	}
	
	/// <summary>
	/// Rotates the player towards right or left, based on the horizontal direction.
	/// </summary>
	private void SideRotation()
	{
		Vector3 destinationOrientation;
		// Any active action overrides steering input, so the character never leans while spinning
		// or ducking.
		if(NoHorizontalInput || currentState != PlayerControlState.Still)
		{
			destinationOrientation = stillOrientation;
		}
		else
		{
			if (IsGoingRight)
				destinationOrientation = stillOrientation + new Vector3(0, SideTurningAmount, 0);
			else
				destinationOrientation = stillOrientation + new Vector3(0, -SideTurningAmount, 0);
		}
		Debug.Log(destinationOrientation);
		
		// Eases toward the target rather than snapping, so a lean builds up over several frames.
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(destinationOrientation), Time.deltaTime * RotationLerpSpeed);
	}
	
	/// <summary>
	/// Returns a position that is within the screen limits.
	/// </summary>
	/// <returns>The clamped position.</returns>
	private Vector3 ClampedPosition()
	{
		// Only x is limited; y and z are left free for the jump and flip animations.
		float destinationX = Mathf.Clamp(transform.position.x, -MaxSideMovement, MaxSideMovement);
		float destinationY = transform.position.y;
		float destinationZ = transform.position.z;
		return new Vector3(destinationX, destinationY, destinationZ);
	}
	
	/// <summary>
	/// Starts the Spin input listener. Spinning the player when space bar is pressed.
	/// </summary>
	private void SpinPlayer()
	{
		if (currentState == PlayerControlState.Still && Input.GetKeyDown(KeyCode.Space))
		{
			StartCoroutine(FullSpinAnimation());
		}	
	}
	
	/// <summary>
	/// Starts the Duck input listener. Ducking the player when down arrow key is pressed.
	/// </summary>
	private void DuckPlayer()
	{
		if (currentState == PlayerControlState.Still && Input.GetKeyDown(KeyCode.DownArrow))
		{
			StartCoroutine(FullDuckAnimator());
		}
	}
	
	/// <summary>
	/// Starts the Reversing input listener. Switching the floor scrolling direction when up arrow key is pressed.
	/// </summary>
	private void ReverseFloor()
	{
		if (currentState == PlayerControlState.Still && Input.GetKeyDown(KeyCode.UpArrow))
		{
			// Flipped before the animation starts, so sideways movement is already mirrored when
			// Still returns.
			directionTrigger *= -1;
			StartCoroutine(ReverseAnimator());
		}
	}
	
	/// <summary>
	/// Reverses the character in the floor
	/// </summary>
	/// <returns>The animator.</returns>
	private IEnumerator ReverseAnimator()
	{
		// Set first so no other input can start during the flip.
		currentState = PlayerControlState.Spinning;
		
		MusicManagerInstance.switchTrack();
		 
		 // flip so that we're facing backwards
		stillOrientation = new Vector3(stillOrientation.x, stillOrientation.y + 180, stillOrientation.z);
		
		// Mirrors z through zero over 0.1 s; for example z = 3 moves to z = -3.
		yield return StartCoroutine(VerticalMovementAnimation(
											transform.position, 
											transform.position - new Vector3(0, 0, transform.position.z*2), 
											0.1f));
		
		currentState = PlayerControlState.Still;
		
		// The land clip plays after the flip ends, not when it starts.
		AudioSource.PlayClipAtPoint(land, transform.position);
	}
	
	/// <summary>
	/// Performing the Duck Animation. Moving one unit towards floor, zooming effect, and finally restoring the camera's
	/// Field of View and character default position.
	/// </summary>
	/// <returns>The duck animator.</returns>
	private IEnumerator FullDuckAnimator()
	{
		
		// Played at the start of the duck, before the character moves down.
		AudioSource.PlayClipAtPoint(scivolata, transform.position);
		
		// The base position is captured together with the state change, and the duck returns
		// exactly to it.
		currentState = PlayerControlState.Ducking;
		Vector3 initialPosition = transform.position;
		
		/// zoom for ducking
		StartCoroutine(FOVAnimation(Camera.main.fieldOfView, StartingFoV + 15, 0.2f));
		
		// Drops 2 * SpinningVerticalOffset along transform.up; the default 0.5 gives 1 unit. The
		// zoom coroutine runs alongside without being awaited.
		yield return StartCoroutine(VerticalMovementAnimation(initialPosition, initialPosition + transform.up * -SpinningVerticalOffset * 2, 0.01f));
		// The duck lasts as long as the key is held. Releasing it during the drop still runs the
		// full drop, then rises at once.
		while (Input.GetKey (KeyCode.DownArrow) == true)
		{
			yield return new WaitForEndOfFrame();
		}
		// Zooms back from the current FOV, so a zoom still in progress does not cause a jump.
		StartCoroutine(FOVAnimation(Camera.main.fieldOfView, StartingFoV, 0.2f));
		
		yield return StartCoroutine(VerticalMovementAnimation(initialPosition + transform.up * -SpinningVerticalOffset * 2, initialPosition, 0.01f));


		// Still is restored only after the rise, so a new duck cannot start from the lowered
		// position.
		currentState = PlayerControlState.Still;
	}
	
	/// <summary>
	/// Full spin animation. Jumping, spinning and landing angimation. Spins while space bar key is pressed, allowing
	/// more and more spin when pressing space button.
	/// </summary>
	/// <returns>The spin animation.</returns>
	private IEnumerator FullSpinAnimation()
	{
		// SpinningTimeDuration is split so 10% goes to the jump, 80% to each spin and 10% to the
		// fall. With 1 s: 0.1, 0.8 and 0.1 s.
		currentState = PlayerControlState.Spinning;
		Vector3 initialPosition = transform.position;	
		float jumpFallDuration = SpinningTimeDuration * 0.1f;
		float spinningDuration = SpinningTimeDuration * 0.8f;
		
		// The jump rises on world z, unlike the duck, which moves along transform.up.
		yield return StartCoroutine(VerticalMovementAnimation(initialPosition, initialPosition + new Vector3(0,0,SpinningVerticalOffset), jumpFallDuration));
		
		// The direction is chosen once after the jump; changing input mid-spin does not reverse
		// it.
		float spinDirection = IsGoingRight ? 1 : -1;
		// Holding space chains full 360-degree spins. Letting go before the jump finishes gives no
		// spin at all.
		while (Input.GetKey (KeyCode.Space))
		{
			AudioSource.PlayClipAtPoint(jump, transform.position);
			yield return StartCoroutine(SpinningAnimation(spinDirection, spinningDuration));
		}
		
		yield return StartCoroutine(VerticalMovementAnimation(initialPosition + new Vector3(0,0,SpinningVerticalOffset), initialPosition, jumpFallDuration));
		
		//Make sure the player correctly returns to his initial orientation and position
		transform.rotation = Quaternion.Euler(stillOrientation);
		// Also discards any sideways drift that happened during the spin.
		transform.position = initialPosition;
		
		
		// Set last so input resumes only after the pose is restored.
		currentState = PlayerControlState.Still;
	}
	
	/// <summary>
	/// Performs a Linear interpolation between two vertical (on z-axis) positions
	/// </summary>
	/// <returns>The movement animation.</returns>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	private IEnumerator VerticalMovementAnimation(Vector3 from, Vector3 to,  float duration)
	{
		float animationTime = 0;
		// With a duration of 0 the loop never runs and the position snaps to `to` at once.
		while (animationTime < duration)
		{
			// Writes every step, overriding any other position change during the animation.
			transform.position = Vector3.Lerp(from, to, animationTime/duration);
			
			animationTime +=Time.deltaTime;
			// Waits for the physics step, so the speed of the animation follows the fixed
			// timestep. The elapsed time still comes from Time.deltaTime.
			yield return new WaitForFixedUpdate();
		}
		// Lands exactly on `to`, because the final loop step stops before t reaches 1.
		transform.position = to;
	}
	
	/// <summary>
	/// Performs a Linear interpolation between two Euler angle rotations on the y-axis.
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="spinDirection">Spin direction.</param>
	/// <param name="duration">Duration.</param>
	private IEnumerator SpinningAnimation(float spinDirection, float duration)
	{
		float animationTime = 0;
		while (animationTime < duration)
		{
			// Interpolates the Euler angles, not quaternions, so the full 360-degree turn is kept
			// instead of collapsing to no turn.
			Vector3 spinRotation = Vector3.Lerp(stillOrientation, stillOrientation + new Vector3(0, 360 * spinDirection, 0), animationTime/duration);
			transform.rotation = Quaternion.Euler(spinRotation);
			
			animationTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	
	/// <summary>
	/// Does not snap to `to` at the end, so the last FOV value is slightly short of the target.
	/// </summary>
	private IEnumerator FOVAnimation(float from, float to, float duration)
	{
		float animationTime = 0;
		while (animationTime < duration)
		{
			float currentFov = Mathf.Lerp(from, to, animationTime /duration);
			Camera.main.fieldOfView = currentFov;
			
			
			animationTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
