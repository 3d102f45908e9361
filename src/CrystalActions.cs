/*
 * Clicking this object tells LevelIntroActions to begin its intro run, then destroys the object.
 */
using UnityEngine;

public class CrystalActions : MonoBehaviour {

	LevelIntroActions cameraMover;
	// Use this for initialization
	void Awake () {
		cameraMover = GameObject.Find("Opener_Camera Mover").GetComponent<LevelIntroActions>();
	}

	void OnMouseDown () {
		cameraMover.hasClicked = true;
		Destroy(gameObject);
	}
}
