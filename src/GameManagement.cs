using UnityEngine;

public class GameManagement : MonoBehaviour
{
	public int levelProgress; // Keeps track of the most advanced level you've created
	public int currentLevel; // Updated when selecting a level

	void Awake ()
	{
		// Survives scene loads, so a second copy appears if a scene holding it is loaded again.
		DontDestroyOnLoad(transform.gameObject); // Don't destroy when loading other levels
		// Returns 0 when no "Progress" key has been saved.
		levelProgress = PlayerPrefs.GetInt("Progress"); // Get level progress from the save file
	}
}
