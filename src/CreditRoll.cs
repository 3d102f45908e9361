/*
 * Builds the credit text into the attached GUIText and moves it upward at 0.2 units per second;
 * once its y position passes 4, the title screen is loaded.
 */
using UnityEngine;

public class CreditRoll : MonoBehaviour {

	float speed = 0.2f;

	// Use this for initialization
	void Start () {
		string textscroll = "Credits\n\n\n\n\n\n";
		textscroll += "Things Done By\nRobbie Tallevik\n\n";
		textscroll += "Coding\nDesign\n3D Art\n2D Art\nSound Effects\nStory\n\n";
		textscroll += "Music:\n\nLevel 27\nhttp://opengameart.org/content/\nlevel-27-press-any-key-to-continue-free-to-use-audio-tracks\n\n";
		textscroll += "Sam Rivera\nhttp://www.composer.example\n\n";
		textscroll += "Inspiration\n\nitch.io Cyberpunk Jam\nitch.io/jam/cyberpunk-jam\n";
		textscroll += "\n\n\n\n\n\n©2014 Elvodor GameDev";
		guiText.text = textscroll;
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so the speed is the same at any frame rate.
		transform.position += Vector3.up * Time.deltaTime * speed;

		if (gameObject.transform.position.y > 4) {
			Application.LoadLevel("Title_Screen");
		}

	}
}
