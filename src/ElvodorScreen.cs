using UnityEngine;

public class ElvodorScreen : MonoBehaviour 
{
	public AudioClip  Elvodor;
	void Start ()
	{
		AudioSource.PlayClipAtPoint(Elvodor, Camera.main.transform.position, 0.25f);
	}

	void Update ()
	{
		// Keeps setting sceneEnding every frame after 3 seconds, so the fader can be found late
		// without the trigger being lost.
		if (Time.timeSinceLevelLoad >= 3) // If the scene has been loaded for more than 3 seconds
		{
			GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>().sceneEnding = true;
		}
	}
}
