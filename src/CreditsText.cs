/*
 * Sets the attached GUIText to a fixed credit line when the scene starts.
 */
using UnityEngine;

public class CreditsText : MonoBehaviour {

	GUIText creditsText;
	// Use this for initialization
	void Awake () {
		creditsText = GetComponent<GUIText>();
	}

	void Start () {
		creditsText.text = "©2014 Elvodor GameDev\nCreated for the 2014 Cyberpunk Jam";
	}
}
