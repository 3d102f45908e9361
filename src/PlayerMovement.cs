using UnityEngine;
using System.Collections;

public class PlayerMovement : MonoBehaviour 
{
	public enum PlayerStatus {fine, dead, win}; // Whether or not the player has caught the plane
	private const float defaultMoveSpeed = 5f; // Default player driving speed
	private float spinSpeed = 7f; // How fast the player's spin is
	private const float maxFallSpeed = 10f; // The fastest the player will fall 
	public float moveRange = 40f; // The max X or Z that the player can reach/spawned in a closed area
	public float fallSpeed = 1f; // The downward acceleration of the player
	public float moveSpeed; // The driving speed of the player
	private float timeUntilIncrease = 10f; // The speed at which to speed up the player
	public PlayerStatus status;
	private float spinAngle; // The angle to rotate upon
	public float secondsUntilCompletion;  // How long until the getaway car comes
	public bool isGetawayCreated; // Whether or not the car has been created
	public GameObject getawayCar; // The prefab of the car 
	private Vector3 cameraAngle; // The angle of the camera
	private float defaultAngle; // Default angle of not falling straight down
	private float angleDeadzone; // Range which is not necessary to be checked

	void Awake ()
	{
		// Child 0 must be the camera with a FreefallCamera component.
		cameraAngle = transform.GetChild(0).eulerAngles; // The Camera has been named Camera and is a child
		defaultAngle = transform.GetChild(0).GetComponent<FreefallCamera>().defaultAngle; // Retrieve variables from the camera script
		angleDeadzone = transform.GetChild(0).GetComponent<FreefallCamera>().angleDeadzone;
		spinAngle = 0; // Set actual variables to defaults
		Quaternion newAngle = Quaternion.Euler(0, spinAngle, 0);
		transform.rotation = newAngle;
		CheckSpeed(); // Set the moveSpeed to the default
	}
	
	void Update ()
	{
		if (status == PlayerStatus.fine) // Only when not dead
		{
			GetCameraAngles(); // Updates camera angles
			CheckRotation(); // Checks if rotating
			CheckForMovement(); // Checks if moving
			
			timeUntilIncrease -= Time.deltaTime; // Manages the time until increasing falling speed
			if (timeUntilIncrease <= 0) // Once it has reached 0
			{
				// Runs 24 steps a quarter second apart, about 6 seconds, while the timer resets
				// every 10, so runs never overlap.
				StartCoroutine("IncreaseFallSpeedOverTime"); // Call the coroutine to increase speed, been doing a lot of yield research
				// Adds rather than sets, so leftover time past zero is kept; the value reused is
				// maxFallSpeed, 10.
				timeUntilIncrease += maxFallSpeed; // Need to reset some, but still be above 0 if called multiple times
			}
		}

		// Counts down even after death or a win, so the getaway car can still spawn then.
		secondsUntilCompletion -= Time.deltaTime; // Count this down
		if (secondsUntilCompletion <= 0) // Once that limit has reached 0
		{
			secondsUntilCompletion = 0; // Lock it in at 0
			if (isGetawayCreated == false) // Only run once
			{
				// The spawn point is 30 to the player's right in X and Z, measured from the world
				// origin, not from the player, at y -100.
				Vector3 position = transform.right * 30; // Create a position to the right using an actual 30 distance instead of fall speed
				position.y = -100; // Lock in the fall speed
				Instantiate(getawayCar, position, transform.rotation); // Instantiate the car at the created position, using the player's rotation
				isGetawayCreated = true; // manage the run once
			}
		}
	}
	
	/// <summary>
	/// Any trigger contact kills the player, including one set off by the getaway car's colliders.
	/// </summary>
	void OnTriggerEnter () // This is called when the player collides with an object
	{
		status = PlayerStatus.dead; // You died
		Debug.Log ("You died");
	}

	void OnTriggerExit() // This is if the plane has picked you up, and you disappear from them
	{
		status = PlayerStatus.dead;
		Debug.Log ("You died");
	}
		
	private void CheckRotation()
	{
		// The 0.2 factor scales mouse input; with spinSpeed 7 one unit of mouse X turns the player
		// 1.4 degrees.
		spinAngle -= Input.GetAxis("Mouse X") * spinSpeed * 0.2f; // Set the angle to itself minus the times that the mouse has been moved multiplied by spinSpeed
		Quaternion newAngle = Quaternion.Euler(0, spinAngle, 0); // Create the new rotation with a Quaternion
		transform.rotation = newAngle;
	}

	private void CheckForMovement()
	{
		CheckSpeed(); // Update the move speed based on the camera angle
		// The player only moves once pitch drops below 90 by more than the deadzone, that is,
		// below 89.99 by default.
		if (cameraAngle.x <= defaultAngle - angleDeadzone) // If the camera is tipped in the forward direction on x
		{
			if (cameraAngle.y < 180) // These both check that the angle isn't backwards, not sure how it does this since it's an Euler angle restricted to 360
			{
				Move(transform.forward); // Base the vector upon thhat
			}
			else
			{
				Move(-transform.forward); // Inverse the vector, to base off of it
			}
		}
		else
		{
			Move(Vector3.zero);
		}
	}

	private void CheckSpeed()
	{
		moveSpeed = defaultMoveSpeed * Time.deltaTime; // Speed
		// The speed grows as the pitch gets smaller: at 60 degrees it is 90/60, or 1.5 times the
		// base. A pitch of 0 would divide by zero.
		moveSpeed *= defaultAngle / cameraAngle.x; // The more you fall, the faster you go
	}

	private void Move(Vector3 direction) // For X and Z
	{
		Vector3 newPosition = transform.position; // Want to edit the position, so set a Vector3 to it
		newPosition += direction * moveSpeed; // Move
		newPosition = RestrictMovementRange(newPosition); // Restrict the range
		transform.position = newPosition; // Set the positoion
	}

	/// <summary>
	/// Clamps X and Z each to plus or minus moveRange, so the play area is a square and not a
	/// circle.
	/// </summary>
	private Vector3 RestrictMovementRange(Vector3 VectorToRestrict) // Restrict the range so the player is closed in and doesn't go forever
	{
		if (VectorToRestrict.x >= moveRange) // If the X is above the range
		{
			VectorToRestrict.x = moveRange; // Lock to that range
        }
		if (VectorToRestrict.x <= -moveRange) // Same as above but for negative X
		{
			VectorToRestrict.x = -moveRange;
		}
		if (VectorToRestrict.z >= moveRange) // Positive Z
		{
			VectorToRestrict.z = moveRange;
		}
		if (VectorToRestrict.z <= -moveRange) // Negative Z
		{
			VectorToRestrict.z = -moveRange;
		}
		return VectorToRestrict; // Return that Vector which is restricted in the move range now
	}

	IEnumerator IncreaseFallSpeedOverTime() // This is a coroutine that will increase the player's fall speed
	{ // This is because it was found easier to be going fast and falling, rather than starting fast and falling slow
		// Checked only at the start, so a run that starts below 10 can carry fallSpeed past 10.
		if (fallSpeed < maxFallSpeed) // Only run if it hasn't reached maximum speed
		{
			for (float i = 0; i < 24f; i++) // To keep the speed running over 24 steps
			{
				// Each step adds that frame's deltaTime, so the total gain per run depends on
				// frame rate; at 60 fps it is about 0.4.
				fallSpeed += 1f * Time.deltaTime; // Increment like mad
				yield return new WaitForSeconds(0.25f); // Wait 1/4 of a second, so it goes like 24 times to try to increase speed
			}
		}
	}

	void GetCameraAngles() // For updating the camera
	{
		cameraAngle = transform.GetChild(0).localEulerAngles;
		defaultAngle = transform.GetChild(0).GetComponent<FreefallCamera>().defaultAngle;
		angleDeadzone = transform.GetChild(0).GetComponent<FreefallCamera>().angleDeadzone;
	}
}
