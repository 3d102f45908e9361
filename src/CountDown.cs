/*
 * Shows the player's remaining time as minutes and seconds with up to three decimals, read each
 * frame from PlayerMovement.secondsUntilCompletion, and pulses the text wider whenever the whole
 * second changes.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {

	int minutes;
	float seconds;
	int lastSeconds;
	int currentSeconds;

	TextMesh text;

	PlayerMovement player;

	// Use this for initialization
	void Awake () {
		text = GetComponent<TextMesh>();
		player = GameObject.Find("Player").GetComponent<PlayerMovement>();
	}

	void Start () {
		lastSeconds = currentSeconds = (int)seconds;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 countScale = transform.localScale;
		// A new whole second sets the width to 1.5; after that it shrinks by 0.1 per frame and is
		// snapped back to 1 if it drops below.
		if (lastSeconds != currentSeconds) {
			lastSeconds = currentSeconds;
			countScale.x = 1.5f;
		}
		if (transform.localScale.x > 1) {
			countScale.x -= 0.1f;
		}
		if (transform.localScale.x < 1) {
			countScale.x = 1f;
		}
		transform.localScale = countScale;

		// Example: 75.4567 gives 1 and 15.457, shown as 1:15.457; 65.2 gives 1:05.2.
		minutes = (int)(player.secondsUntilCompletion/60);
		seconds = player.secondsUntilCompletion%60;
		seconds = Mathf.Round(seconds*1000)/1000;

		if (seconds >= 10) {
			text.text = minutes.ToString() + ":" + seconds.ToString();
		} else {
			text.text = minutes.ToString() + ":0" + seconds.ToString();
		}

		currentSeconds = (int)seconds;
	}
}
