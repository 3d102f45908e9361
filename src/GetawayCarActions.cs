using UnityEngine;

public class GetawayCarActions : MonoBehaviour 
{
	public AudioClip getawayHonk; // Plays when the getaway car is spawned, which is at the end of the level
	private const float diveAngle = 40f; // The angle that the car "dives" to
	public float moveSpeed = 2f; // The car's moving speed
	public float currentDiveAngle = diveAngle; // The original dive angle, but it can change
	private Vector3 diveRotation; // The rotation given to the front of the car to create the "dive" look
	private Transform diveRotator; // Just the front of the car
	private Transform playerTransform; // The player's movement to check for collision
	private PlayerMovement playerMovement; // The script that will be checked for the status of the player
	public GameObject marker;  // The place where the player will have to land
	private Vector3 markerPosition; // The position of the marker above the getaway car
	private GameObject markerObject; // The gameObject of the marker 
	private Animator animator; // The man has animations

	void Awake () 
	{
		// Relies on child order: child 0 is the car body and its child 0 holds the Animator.
		diveRotator = transform.GetChild(0); // Child zero is the car, since the driver had to be a child
		diveRotation = diveRotator.localEulerAngles; // The angle that the car begins at
		diveRotation.x = currentDiveAngle; // The angle that the car ends at
		diveRotator.localEulerAngles = diveRotation; // Set the car's angle
		AudioSource.PlayClipAtPoint(getawayHonk, new Vector3(transform.position.x, transform.position.y + 10, transform.position.z)); // Play the honking sound

		playerTransform = GameObject.Find("Player").transform; // Find the player
		playerMovement = GameObject.Find ("Player").GetComponent<PlayerMovement>(); // Find the player script
		animator = transform.GetChild(0).GetChild(0).GetComponent<Animator>(); // Find the animator on the man in the car

		markerPosition = transform.position; // Create the position for the marker above the car
		markerPosition.y = transform.position.y + 1.5f; // Raise it by 1.5 up
		// The marker is a separate object, so Update has to move it along with the car.
		markerObject = Instantiate(marker, markerPosition, Quaternion.Euler(Vector3.zero)) as GameObject; // Create the object with the created position
	}

	void Update () 
	{
		markerPosition = transform.position;
		markerPosition.y = transform.position.y + 1.5f;
		markerObject.transform.position = markerPosition; // Update the marker constantly so that the car can move in different directions

		if (playerMovement.status != PlayerMovement.PlayerStatus.dead) 
		{
			if (playerMovement.status != PlayerMovement.PlayerStatus.win)
			{
				UpdateDirection(); // Update the direction that the car is facing
				
				// A 2-unit box in X and Z around the player counts as alongside; height is checked
				// separately below.
				if (transform.position.x <= playerTransform.position.x + 2 && // Once the car is alongside the player in any direction
				    transform.position.x >= playerTransform.position.x - 2 &&
				    transform.position.z <= playerTransform.position.z + 2 &&
				    transform.position.z >= playerTransform.position.z - 2)
				{
					if (animator.GetInteger("hoodStage_anim") < 1)
					{
						animator.SetInteger("hoodStage_anim", 1); // Set the animation to when the car is idling
					}
					currentDiveAngle = 0f; // Set the dive angle to back to original
					
					// Climbs 0.5 per frame until it is within 4 below the player, then the win is
					// set.
					if (transform.position.y < playerTransform.position.y - 4) // Once the player is 4 in height to be caught
					{
						transform.position += Vector3.up * 0.5f; // Drive upwards no matter what because it has a tendency to go backwards and gain altitude against plane
					}
					else
					{
						playerMovement.status = PlayerMovement.PlayerStatus.win; // Win
					}
				}
				else
				{
					currentDiveAngle = diveAngle; // Set the dive angle, because it's not catching up to the player
					transform.position += transform.forward * moveSpeed;  // Move towards the player
					animator.SetInteger("hoodStage_anim", 0); // Default Roll Animation
				}
			} 
			else
			{
				currentDiveAngle = 0f;
				// After a win the car keeps driving forward forever and is never destroyed here.
				transform.position += transform.forward * moveSpeed;  // Move towards the player
				animator.SetInteger("hoodStage_anim", 2); // Victory Dance
			}
		}
	}

	/// <summary>
	/// Looks at the player at its own height so the turn stays flat, then reapplies the dive pitch
	/// to the front child.
	/// </summary>
	void UpdateDirection() // This is to set the direction when the player player changes rotation so the car will always be facing it
	{
		Vector3 lookAtThis = new Vector3(playerTransform.position.x, transform.position.y, playerTransform.position.z); // Place to look at
		transform.LookAt(lookAtThis); // Look at the vector

		diveRotation = diveRotator.localEulerAngles; // Set the angle
		diveRotation.x = currentDiveAngle; // Set the angle
		diveRotator.localEulerAngles = diveRotation; // Set the angle
	}
}
