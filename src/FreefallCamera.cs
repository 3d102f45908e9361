using UnityEngine;

public class FreefallCamera : MonoBehaviour 
{
	bool finishedLevel; 
	public bool hasPlayedDeathSounds; // To make it just play once
	private float x;
	private PlayerMovement player; // The player's movement script
	private GameManagement gameManager; // The game manager for progression when the player wins
	public AudioClip deathSound; // The glitch sound that plays when the player dies
	public AudioClip deathMusic; // The new music that plays when the player dies
	public float defaultAngle = 90f; // The default angle you look at when falling straight down
	public float angleDeadzone = 0.01f; // It's easier to move when the angle isn't at a perfect 90
	public float maxAngle = 30f; // The most you can shift your angle in any direction
	public float angleSpeed = 10f; // How fast the camera moves with the mouse

	void Awake ()
	{
		// The cursor is only locked again by the "Lock Camera" button while the player is fine.
		Screen.lockCursor = true; // Lock the cursor to the screen so you don't lose it
		x = defaultAngle; // Set the x rotation to the default
		Quaternion xRotation = Quaternion.Euler(x, 0, 0); // Now set the rotation using a Quaternion (z would be twisting right and left)
		transform.localRotation = xRotation;
		player = transform.parent.GetComponent<PlayerMovement>(); // Find the player movement script
		gameManager = GameObject.Find("Game Manager").GetComponent<GameManagement>(); // Find the game manager in the scene
	}
	
	void Update ()
	{
		switch(player.status) // Switch states for even easier additions/changes
		{
			case PlayerMovement.PlayerStatus.fine: // When the player is alive, check rotation, otherwise, don't
				CheckRotation();
				
				if (Input.GetButtonDown("Lock Camera") && Screen.lockCursor == false) // If the cursor is unlocked and you want to continue
				{
					Screen.lockCursor = true; // Lock the cursor again
				}
				break;
			
			case PlayerMovement.PlayerStatus.win: // This is where the win ending occurs
				WinStateAction(); // Call the action that lets you know you won
				break;
			
			case PlayerMovement.PlayerStatus.dead: // This is where the lose ending occurs
				DeathStateAction(); // Call the action that lets you know you died
				break;
		} 
	}
	

	private void CheckRotation()
	{
		// The 0.2 factor scales mouse input down; with angleSpeed 10 one unit of mouse Y moves the
		// pitch by 2 degrees.
		x += Input.GetAxis("Mouse Y") * angleSpeed * 0.2f; // x = old x + the mouse axis
		// With the defaults this keeps pitch between 60 and 120 degrees around straight down.
		x = ClampAngle(x, defaultAngle - maxAngle, defaultAngle + maxAngle); // Clamps the angle between a range
		Quaternion xRotation = Quaternion.Euler(x, 0, 0); // Need to use a quaternion for the rotation to occur
		transform.localRotation = xRotation;
	}

	/// <summary>
	/// Wraps only one turn of 360 before clamping, so the min and max must lie within plus or minus
	/// 360.
	/// </summary>
	private static float ClampAngle(float angle, float min, float max) // This is a function that I got from http://discussions.unity3d.com/
	{
		if (angle < -360F)
		{
			angle += 360F;
		}
		if (angle > 360F)
		{
			angle -= 360F;
		}
		return Mathf.Clamp (angle, min, max); // Return the angle clamped between min and max
	}

	private void WinStateAction()
	{
		Vector3 newPosition = transform.localPosition; // This is to allow us to raise upwards
		newPosition.y += 5f * Time.deltaTime; // Move up at a 5f speed
		// At 5 per second the rise takes about 4 seconds to reach the 20 cap.
		if (newPosition.y >= 20) // Once the camera has reached 20 above the start point
		{
			newPosition.y = 20; // Lock in 20 so it doesn't go above that
			if (finishedLevel == false) // Run once
			{
				// Progress only grows when the finished level is at or beyond the saved progress,
				// so replaying an old level adds nothing.
				if (gameManager.levelProgress <= gameManager.currentLevel) // If you're getting new progress
				{
					gameManager.levelProgress += 1; // Increment
				}
				GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>().sceneEnding = true; 
				finishedLevel = true; 	
			}
		}
		transform.localPosition = newPosition; // Set the actual position
		// Needs an object tagged "Getaway Car" in the scene every frame of the win state.
		transform.LookAt(GameObject.FindGameObjectWithTag("Getaway Car").transform.position); // Actually look at the guy
	}

	private void DeathStateAction()
	{
		// The flag makes the music swap happen once, while the rise and turn below run every
		// frame.
		if (hasPlayedDeathSounds != true) // Run once
		{
			GameObject.Find("Music Controller").audio.Stop(); // Stop the playing music
			AudioSource.PlayClipAtPoint(deathSound, transform.position); // Play the glitchy sound
			GameObject.Find("Music Controller").audio.clip = deathMusic; // Change different music to play
			GameObject.Find("Music Controller").audio.Play (); // Start the new music on loop
			hasPlayedDeathSounds = true; // Ran baby, ran
		}
		Vector3 newPosition = transform.localPosition; // Move the player upwards on death
		Vector3 newEulerAngles = transform.localEulerAngles; // Tip the player's head upwards
		newPosition.y += 4f * Time.deltaTime; // The position rises
		// At 4 per second the camera reaches 60 after about 15 seconds, then triggers the fade to
		// level selection every frame.
		if (newPosition.y >= 60)  // Once the player is 60 above the spawn point
		{
			newPosition.y = 60; // Set him to 60 so he doesn't keep moving up
			GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>().fadeOutSpeed = 0.75f; // Take longer to fade out
			GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>().sceneToLoad = "Level_Select"; // Reload the scene
			GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>().sceneEnding = true;	
		}
		// Turns the view at 8 degrees per second with no limit while the rise continues.
		newEulerAngles.y += -8f * Time.deltaTime;

		transform.localPosition = newPosition; // Set the position and angles to the actual position and angles
		transform.localEulerAngles = newEulerAngles;
	}
}
