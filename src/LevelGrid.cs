/*
 * Drives a level-select grid object: when another script sets doCreateCubes, it builds one level
 * cube per completed level, and clicking it turns the main camera back to its starting angle. The
 * camera turn is shared with LevelSelect through LevelSelect_Camera's selectedLevel and doTurn
 * flags.
 */
using UnityEngine;

public class LevelGrid : MonoBehaviour {

	public bool levelCubesCreated;
	public bool doCreateCubes;
	public bool isSelected;

	LevelSelect_Camera cameraControl;

	Quaternion neededRotation;
	Quaternion interpolatedRotation;

	public GameObject levelPrefab;
	GameManagement gameManager;
	int levelProgress;

	void Awake () {
		cameraControl = Camera.main.GetComponent<LevelSelect_Camera>();
		gameManager = GameObject.Find("Game Manager").GetComponent<GameManagement>();
	}

	// Update is called once per frame
	void Update () {
		// Runs at most once, since levelCubesCreated blocks any later request.
		if (doCreateCubes && !levelCubesCreated) {
			CreateLevelCubes ();
			levelCubesCreated = true;
			doCreateCubes = false;
		}

		if (cameraControl.selectedLevel == gameObject) {
			isSelected = true;
		} else {
			isSelected = false;
		}


		if (isSelected && cameraControl.doTurn) {
			// Each frame closes a deltaTime times 3 share of the remaining angle, so the turn
			// slows near the target and ends once the rotations compare equal.
			interpolatedRotation = Quaternion.Slerp (Camera.main.transform.rotation, neededRotation, Time.deltaTime*3f);
			Camera.main.transform.rotation = interpolatedRotation;
			if (Camera.main.transform.rotation == neededRotation) {
				cameraControl.doTurn = false;
			}
		}
	}

	void OnMouseDown() {
		// A new turn can't begin while another is running.
		if (!cameraControl.doTurn) {
			cameraControl.selectedLevel = gameObject;
			cameraControl.doTurn = true;
			neededRotation = cameraControl.defaultAngle;
		}
	}

	void CreateLevelCubes () {
		levelProgress = gameManager.levelProgress;
		// Example: progress 3 gives cubes numbered 1, 2 and 3, all under the first child.
		for (int i = 0; i < levelProgress; i += 1) {
			//Instantiate prefab
			GameObject newLevel = (GameObject)Instantiate(levelPrefab, Vector3.zero, levelPrefab.transform.rotation);
			//Parent prefab to sphere
			newLevel.transform.parent = transform.GetChild(0);
			//Set the level number
			newLevel.GetComponent<LevelSelect>().levelNumber = i+1;
		}
	}
}
