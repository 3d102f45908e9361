/*
 * Each level cube places itself by levelNumber, shows a floating info label while selected, and
 * keeps its animation on while hovered or selected. Selection and camera turning are shared with
 * LevelGrid through LevelSelect_Camera: the first click selects the cube and slerps the camera to
 * look at it, and a click on the already selected cube starts the fade to that level's opening
 * scene.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

	public GameObject levelInfo;

	public int levelNumber;
	public bool isSelected;
	public bool mouseIsOver;

	/// <summary>
	/// True while this cube owns an info label as its second child.
	/// </summary>
	public bool showingInfo;

	public string thisLevelInfo;

	LevelSelect_Camera cameraControl;
	GameManagement gameManager;

	Quaternion neededRotation;
	Quaternion interpolatedRotation;

	Animator animator;

	void Awake () {
		// The first child holds the model: its Animator here and, in Start, its material colour.
		animator = transform.GetChild(0).GetComponent<Animator>();
		cameraControl = Camera.main.GetComponent<LevelSelect_Camera>();
		gameManager = GameObject.Find("Game Manager").GetComponent<GameManagement>();
		animator.SetBool("isSelected_anim", false);

	}

	void Start ()  {
		// Cubes below the current progress are recoloured, number 0 red and the rest dark grey;
		// example: at progress 3, cubes 1 and 2 turn grey and cube 3 keeps its prefab colour.
		if (levelNumber < gameManager.levelProgress) {
			if (levelNumber == 0) {
				transform.GetChild(0).renderer.material.color = Color.red;
			} else {
				transform.GetChild(0).renderer.material.color = new Color(0.1f, 0.1f, 0.1f);
			}
		}

		//Set its position based on which number it is
		Vector3 sphereSurfacePosition = new Vector3(0,0.3f,0);
		// Every case keeps y at 0.3 above the parent; a number above 10 gets no position or info
		// text here.
		switch (levelNumber) {
		case 0:
			transform.localPosition = sphereSurfacePosition;
			break;
		case 1:
			sphereSurfacePosition.x = -2.5f;
			sphereSurfacePosition.z = -3.5f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Business Square\nTime Until Getaway: 1:00";
			break;
		case 2:
			sphereSurfacePosition.x = -1f;
			sphereSurfacePosition.z = 0f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Entertainment Plaza\nTime Until Getaway: 1:15";
			break;
		case 3:
			sphereSurfacePosition.x = -3f;
			sphereSurfacePosition.z = 2f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Bay Street\nTime Until Getaway: 1:30";
			break;
		case 4:
			sphereSurfacePosition.x = 1f;
			sphereSurfacePosition.z = 1.4f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Grandview\nTime Until Getaway: 1:45";
			break;
		case 5:
			sphereSurfacePosition.x = 3.32f;
			sphereSurfacePosition.z = -0.2f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Roderfield\nTime Until Getaway: 2:00";
			break;
		case 6:
			sphereSurfacePosition.x = 0.37f;
			sphereSurfacePosition.z = -2.75f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Parchment Villas\nTime Until Getaway: 2:15";
			break;
		case 7:
			sphereSurfacePosition.x = 2.44f;
			sphereSurfacePosition.z = -3.85f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Government Center\nTime Until Getaway: 2:30";
			break;
		case 8:
			sphereSurfacePosition.x = 2.33f;
			sphereSurfacePosition.z = -1.86f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Birchwood Heights\nTime Until Getaway: 2:45";
			break;
		case 9:
			sphereSurfacePosition.x = 0.17f;
			sphereSurfacePosition.z = -1.06f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Westmoreland\nTime Until Getaway: 3:10";
			break;
		case 10:
			sphereSurfacePosition.x = -1.87f;
			sphereSurfacePosition.z = -1.64f;
			transform.localPosition = sphereSurfacePosition;
			thisLevelInfo = "Capitol\nTime Until Getaway: 3:30";
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

		//show or hide the level info
		if (cameraControl.selectedLevel == gameObject) {
			isSelected = true;
			if (!showingInfo) {
				// Made once per selection at the cube's position and parented so the Destroy below
				// finds it as child 1.
				GameObject newInfo = (GameObject)Instantiate (levelInfo, transform.position, levelInfo.transform.rotation);
				newInfo.transform.parent = transform;
				// Zeroing x and z leaves only the height difference, so the LookAt target is the
				// camera's position moved to the label's height; the label turns toward the camera
				// only about its vertical axis and is then flipped 180 degrees.
				Vector3 lookDirection = Camera.main.transform.position - newInfo.transform.position;
				lookDirection.x = lookDirection.z = 0;
				newInfo.transform.LookAt(Camera.main.transform.position - lookDirection);
				newInfo.transform.Rotate(0, 180f, 0);
				newInfo.GetComponent<TextMesh>().text = thisLevelInfo;
				showingInfo = true;
			}
		} else {
			isSelected = false;
			if (showingInfo) {
				// Relies on the label being child 1, after the model at child 0.
				Destroy (transform.GetChild(1).gameObject);
				showingInfo = false;
			}
		}

		//animate if necessary
		if (isSelected || mouseIsOver) {
			animator.SetBool("isSelected_anim", true);
		} else {
			animator.SetBool("isSelected_anim", false);
		}

		//rotate if necessary
		if (isSelected && cameraControl.doTurn) {
			// Same turn as in LevelGrid: each frame closes a deltaTime times 3 share of the
			// remaining rotation until the rotations compare equal and doTurn is cleared.
			interpolatedRotation = Quaternion.Slerp (Camera.main.transform.rotation, neededRotation, Time.deltaTime*3);
			Camera.main.transform.rotation = interpolatedRotation;
			if (Camera.main.transform.rotation == neededRotation) {
				cameraControl.doTurn = false;
			}
		}
	}

	void OnMouseEnter () {
		mouseIsOver = true;
	}

	void OnMouseExit () {
		mouseIsOver = false;
	}

	void OnMouseDown() {
		// isSelected was set in the previous Update, so the click that selects a cube does not
		// also load it; only a later click on the selected cube does.
		if (isSelected) {
			SceneFadeInOut fader = GameObject.Find ("Screen Fader").GetComponent<SceneFadeInOut>();
			gameManager.currentLevel = levelNumber;
			switch (levelNumber) {
			case 0:
				fader.sceneToLoad = "freefall_test";
				break;
			case 1:
				fader.sceneToLoad = "Level_opening1";
				break;
			case 2:
				fader.sceneToLoad = "Level_opening2";
				break;
			case 3:
				fader.sceneToLoad = "Level_opening3";
				break;
			case 4:
				fader.sceneToLoad = "Level_opening4";
				break;
			case 5:
				fader.sceneToLoad = "Level_opening5";
				break;
			case 6:
				fader.sceneToLoad = "Level_opening6";
				break;
			case 7:
				fader.sceneToLoad = "Level_opening7";
				break;
			case 8:
				fader.sceneToLoad = "Level_opening8";
				break;
			case 9:
				fader.sceneToLoad = "Level_opening9";
				break;
			case 10:
				fader.sceneToLoad = "Level_opening10";
				break;
			// Number 0 and any number outside 1 to 10 load the same scene.
			default:
				fader.sceneToLoad = "freefall_test";
				break;
			}
			fader.sceneEnding = true;
		}

		// Turns the camera toward this cube unless a turn is already running; during a turn,
		// clicks on unselected cubes do nothing.
		if (!cameraControl.doTurn) {
			cameraControl.selectedLevel = gameObject;
			cameraControl.doTurn = true;
			neededRotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
		}
	}
}
