using UnityEngine;

public class BulletMovement : MonoBehaviour 
{
	private Transform playerTransform; // The player's transform for the position to move towards
	private PlayerMovement playerMovement; // The player's movement script for status
	public float speed = 0.1f; // The speed the bullets will move at (0.1 is default so they can catch up to moving target)
	public float lifeTime = 15f; // Lifespan of the bullet

	void Awake () 
	{
		playerTransform = GameObject.Find("Player").transform; // Find the player
		playerMovement = GameObject.Find ("Player").GetComponent<PlayerMovement>(); // Find the player in the scene
		transform.LookAt(playerTransform.position); // Looks at the player to shoot in a straight line
	}

	void Update () 
	{
		// Bullets freeze in place once the player is dead or has won, and their lifetime stops
		// counting down too.
		if (playerMovement.status == PlayerMovement.PlayerStatus.fine)
		{
			// Speed is per frame, not scaled by deltaTime, so bullet speed depends on frame rate.
			transform.position += transform.forward * speed; // Move the bullet each frame using the speed variable
			lifeTime -= 1 * Time.deltaTime; // Count down the lifespan
			
			if (lifeTime <= 0) // If the time reaches 0, destroy the gameObject so there isn't infinite bullets
			{
				Destroy (gameObject);
			}
		}
	} 
}
