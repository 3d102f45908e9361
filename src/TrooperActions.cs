using UnityEngine;
using System.Collections;

public class TrooperActions : MonoBehaviour 
{
	private float fallSpeed; // Fall speed is the same as the player's acceleration at any given point
	public float timeUntilFall; // How long until the guy starts falling
	private float actualTimeUntilShoot; // Will end up being a range between two values
	private Transform playerTransform; // The player's transform for position
	private PlayerMovement playerMovement; // The player's movement to keep track of the status
	public GameObject bullet; // The bullet prefab to instantiate
	public AudioClip bulletSound; // Plays when the trooper shoots
	private float destroyHeight = 30f; // How far above the player a trooper will need to be to destroy
	public float minTimeUntilShoot = 1f; // Range of time that the trooper will try to shoot
	public float maxTimeUntilShoot = 5f; 
	public int minNumberOfShots = 1; // Range of shots that the trooper wil shoot
	public int maxNumberOfShots = 3;
	public float timeBetweenShots = 0.2f; // How long between each shot

	void Awake ()
	{
		playerTransform = GameObject.Find ("Player").transform; // Find the player
		playerMovement = GameObject.Find ("Player").GetComponent<PlayerMovement>(); // Find the player's movement script
	}

	void Update ()
	{
		if (playerMovement.status == PlayerMovement.PlayerStatus.fine)
		{
			transform.LookAt(playerTransform); // Look at the player
			// actualTimeUntilShoot starts at 0, so a new trooper shoots on its first frame.
			actualTimeUntilShoot -= 1 * Time.deltaTime; // Count down
			if (actualTimeUntilShoot <= 0) // When it has reached 0
			{
				actualTimeUntilShoot = Random.Range(minTimeUntilShoot, maxTimeUntilShoot); // Reset the time in a range 
				StartCoroutine("ShootAtPlayer"); // Call the number of shots
			}

			timeUntilFall -= 1 * Time.deltaTime;
			if (timeUntilFall <= 0)
			{
				fallSpeed = playerMovement.fallSpeed; // Match speed
				Vector3 newPosition = transform.position;
				newPosition += Vector3.up*fallSpeed; // Fall at proper speed
				transform.position = newPosition;
			}
			
			// Checked even before the trooper starts falling, so one spawned too high disappears
			// at once.
			if (transform.position.y > playerTransform.position.y + destroyHeight)
			{
				Destroy(gameObject);
			}
		}
	}

	IEnumerator ShootAtPlayer() // Instantiate numerous bullets over time
	{
		int i = 0;
		// The bound is drawn again on each pass and the upper value is left out, so with 1 and 3
		// the count varies between 1 and 2 shots.
		while (i < Random.Range(minNumberOfShots, maxNumberOfShots)) // Number of shots
		{			
			AudioSource.PlayClipAtPoint(bulletSound, transform.position); // Sound
			// The bullet is aimed in its own Awake, using LookAt toward the player.
			Instantiate(bullet, transform.position, transform.rotation); // Shoot bullet
			yield return new WaitForSeconds(timeBetweenShots); // Between two shots
			i++;
		}
	}
}
