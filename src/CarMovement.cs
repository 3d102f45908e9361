using UnityEngine;

public class CarMovement : MonoBehaviour 
{
	public float defaultSpeed = 1f; // The speed that cars fall at
	public float speed = 1f; // The real speed that accounts for the player's progress
	private float fallSpeed; // Falling speed is the same as the player's acceleration at any given point
	private Transform playerTransform; // The player's transform for position
	private PlayerMovement playerMovement; // The player's movement script for status and speed
	private float destroyHeight = 30f; // How far above the player a car will need to be to destroy

	void Awake ()
	{
		Vector3 direction = transform.eulerAngles; // Rotate to face correct direction
		direction.y = FigureOutDirection();
		transform.eulerAngles = direction;

		playerTransform = GameObject.Find("Player").transform; // Find player
		playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>(); // Find player script
	}

	void Update () 
	{
		if (playerMovement.status == PlayerMovement.PlayerStatus.fine)
		{
			// Cars move in +Y by the player's fallSpeed each frame, so relative to the player they
			// rise past.
			fallSpeed = playerMovement.fallSpeed; // Match speed
			speed = defaultSpeed * playerMovement.fallSpeed; // Have a default speed and increase it as the player is falling further
			Vector3 newPosition = transform.position; // Store the transform.position into the new Vector for calculation
			newPosition += transform.forward * speed; // Movement into X and Z
			newPosition += transform.up * fallSpeed; // Fall at proper speed
			transform.position = newPosition; // Set the actual position

			// Only cars that end up more than 30 above the player are removed, so a car that never
			// climbs that high stays.
			if (transform.position.y > playerTransform.position.y + destroyHeight) // If the car has fallen behind the player, time to destroy it
			{
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Spawn points are at x or z of plus or minus 300 (see CreateCarPosition), so the 100
	/// threshold only picks which edge the car came from.
	/// </summary>
	private float FigureOutDirection()
	{
		if (transform.position.x > 100) // Spawned from -X, so need to face toward positive X
		{
			return -90;
		} 
		else if (transform.position.x < -100) // Spawned from +X, so need to face toward negative X
		{
			return 90;
		}
		else if (transform.position.z > 100) // Spawned from -Z, so need to face toward positive Z
		{
			return 180;
		}
		else // Spawned from +Z, so need to face toward negative Z
		{
			return 0;
		}
	}

}
