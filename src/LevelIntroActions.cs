/*
 * Moves the intro camera once CrystalActions sets hasClicked: it turns to a yaw of 180 degrees,
 * runs along negative z with a view bob, rises while inside a trigger, and after leaving it plays
 * the glass effects, falls and pitches down to 90 degrees. Three seconds after reaching 90 it
 * tells the screen fader to end the scene.
 */
using UnityEngine;

public class LevelIntroActions : MonoBehaviour {

	public bool hasClicked;
	bool sequenceStarted;
	
	public float runSpeed = 5f;

	public Bob bobVert = Bob.down;
	public Bob bobHor = Bob.right;
	public float bobPosVert = -0.08f;
	public float bobPosHor;

	bool isJumping;
	bool hasJumped;


	float timeUntilFadeOut = 3;

	public AudioClip glassShatterSound;

	public GameObject glassShatterParticle;

	public enum Bob {
		up,
		down,
		left,
		right
	};

	// Use this for initialization
	void Awake () {
	
	}

	// Update is called once per frame
	void Update () {

		if (hasClicked && !sequenceStarted) {
			sequenceStarted = true;
		}

		if (sequenceStarted) {
			Vector3 camEye = transform.localEulerAngles;
			// Turns 5 degrees per frame, so from 0 it takes 36 frames to reach 180, where the yaw
			// is then pinned.
			if (transform.eulerAngles.y < 180) {
				camEye.y += 5;
				transform.eulerAngles = camEye;
			} else {
				camEye.y = 180;
				transform.eulerAngles = camEye;
				if (!hasJumped) {
					if (!isJumping) {
						ViewBob();
					}
					transform.position += -Vector3.forward * runSpeed * Time.deltaTime;
				} else {
					transform.position += -Vector3.forward * (runSpeed/3) * Time.deltaTime;
				}
			}

			if (hasJumped) {
				transform.position += Vector3.down * 3f * Time.deltaTime;
				// Pitch rises 2 degrees per frame; the fade countdown starts only once it reaches
				// 90.
				if (transform.eulerAngles.x < 90) {
					camEye.x += 2f;
					transform.eulerAngles = camEye;
				} else {
					camEye.x = 90;
					transform.eulerAngles = camEye;
					timeUntilFadeOut -= Time.deltaTime;
				}
			}

			if (timeUntilFadeOut <= 0) {
				timeUntilFadeOut = 0;
				GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>().sceneEnding = true;
			}
		}
	}

	void OnTriggerEnter () {
		isJumping = true;
		Jump();
	}

	void OnTriggerStay () {
		Jump();
	}

	void OnTriggerExit () {
		AudioSource.PlayClipAtPoint(glassShatterSound, GameObject.Find("Jump Trigger").transform.position);
		Instantiate(glassShatterParticle, GameObject.Find("Jump Trigger").transform.position, glassShatterParticle.transform.rotation);

		Destroy(rigidbody);
		hasJumped = true;
	}

	/// <summary>
	/// bobPosVert is added to the height every frame, so it acts as a step that swings between
	/// -0.06 and 0.06, down in steps of 0.02 and up in steps of 0.01. From the initial -0.08, the
	/// first call only flips the direction to up.
	/// </summary>
	void ViewBob () {
		Vector3 camEye = transform.position;
		if (bobVert == Bob.down) {
			if (bobPosVert > -0.06f) {
				bobPosVert -= 0.02f;
			}
			if (bobPosVert <= -0.06f) {
				bobVert = Bob.up;
			}
		} else {
			if (bobPosVert < 0.06f) {
				bobPosVert += 0.01f;
			}
			if (bobPosVert >= 0.06f) {
				bobVert = Bob.down;
			}
		}
		if (bobHor == Bob.left) {
			bobPosHor -= 0.01f;
		}
		if (bobHor == Bob.right) {
			bobPosHor += 0.01f;
		}
		
		camEye.y += bobPosVert;
		transform.position = camEye;
	}

	void Jump () {
		transform.position += Vector3.up * runSpeed * 2f * Time.deltaTime;
	}
}
