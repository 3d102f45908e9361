using UnityEngine;

public class LevelSelect_Camera : MonoBehaviour {
	
	public bool doTurn;

	public Quaternion defaultAngle;
	public GameObject selectedLevel;

	void Awake () {
		// The starting rotation is stored as the angle the globe click returns to.
		defaultAngle = transform.rotation;
		// Frees the cursor, which gameplay scenes may have locked.
		Screen.lockCursor = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
