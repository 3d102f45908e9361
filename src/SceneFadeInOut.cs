/*
 * Covers the screen with a GUITexture that fades to clear as a scene opens and to black once
 * sceneEnding is set, then loads sceneToLoad. Other scripts start the exit by setting those two
 * fields, and the music found by name fades with the screen.
 */
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour {

	public bool sceneEnding;
	public string sceneToLoad;
	
	public float fadeInSpeed = 1.5f;
	public float fadeOutSpeed = 1.5f;
	
	public bool sceneStarting = true;

	/// <summary>
	/// Static, so it is shared by every fader and kept when no Music Controller is found.
	/// </summary>
	private static AudioSource music = null;
	public static AudioSource Music
	{
		get { return music;}
	}

	// Use this for initialization
	void Awake () {
		if (GameObject.Find("Music Controller") != null) {
			music = GameObject.Find("Music Controller").GetComponent<AudioSource>();
		}
		guiTexture.pixelInset = new Rect(0f,0f,Screen.width,Screen.height);
	}

	void Update () {
		
		// Once the scene is ending, the fade to black alone runs, even if the fade-in is unfinished.
		if (sceneStarting && !sceneEnding) {
			StartScene();
		}

		if (sceneEnding) {
			EndScene();
		}
		
	}

	void FadeToClear () {
		// Lerp by speed times deltaTime closes that share of the gap each frame: at 1.5 and 60 fps
		// it is 2.5%, so alpha drops from 1 to 0.05 in about 118 frames, near two seconds.
		guiTexture.color = Color.Lerp (guiTexture.color, Color.clear, fadeInSpeed * Time.deltaTime);
	}
	
	void FadeToBlack () {
		guiTexture.color = Color.Lerp (guiTexture.color, Color.black, fadeOutSpeed * Time.deltaTime);
	}

	void StartScene () {
		
		guiTexture.enabled = true;

		FadeToClear ();

		// Lerp only nears its target, so the fade-in is snapped to clear at 0.05 and the overlay
		// is switched off.
		if (guiTexture.color.a <= 0.05f) {
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			sceneStarting = false;
		}
	}
	
	public void EndScene () {
		
		guiTexture.enabled = true;

		FadeToBlack ();

		if (music != null) {
			music.volume -= fadeOutSpeed * Time.deltaTime * 0.2f;
		}

		if (guiTexture.color.a >= .95f) {
			Application.LoadLevel(sceneToLoad);
		}
	}
}
