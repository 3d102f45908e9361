/*
 * Handles a title-screen GUIText button: hovering turns it yellow, and releasing the mouse starts
 * the fade to level select or credits, or erases saved progress.
 */
using UnityEngine;

public class TitleScreenButton : MonoBehaviour {

	public ButtonType type;

	SceneFadeInOut fader;

	public enum ButtonType {
		play,
		erase,
		credits
	};

	void Awake () {
		GetComponent<GUIText>().color = Color.white;
		fader = GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>();
	}

	void Update () {
		// Checked every frame, so the erase button disappears whenever progress is 0, including
		// right after an erase.
		if (type == ButtonType.erase && GameObject.Find("Game Manager").GetComponent<GameManagement>().levelProgress == 0) {
			Destroy(gameObject);
		}
	}

	void OnMouseUp () {
		switch (type) {
		case ButtonType.play:
			fader.sceneToLoad = "Level_Select";
			fader.sceneEnding = true;
			break;
		case ButtonType.erase:
			// Clears both the saved key and the live progress value.
			PlayerPrefs.DeleteKey("Progress");
			GameObject.Find("Game Manager").GetComponent<GameManagement>().levelProgress = 0;
			break;
		case ButtonType.credits:
			fader.sceneToLoad = "Credits_Roll";
			fader.sceneEnding = true;
			break;
		default:
			fader.sceneToLoad = "Level_Select";
			fader.sceneEnding = true;
			break;
		}
	}

	void OnMouseEnter () {
		GetComponent<GUIText>().color = Color.yellow;
	}

	void OnMouseExit () {
		GetComponent<GUIText>().color = Color.white;
	}
}
