/*
 * Plays a radio briefing chosen by the game manager's levelProgress: Start fills messageSet with
 * that case's lines, saves the progress, may ask LevelGrid for its level cubes, and starts
 * TypeText on the first line. A click on the object or on the on-screen button goes through
 * AdvanceText, which either finishes the line being typed or moves to the next, and then through
 * CheckIfEnd. These methods share messageNumber, typeMessage and stopTyping. Past the last line
 * the object is destroyed, or at progress 11 the scene fades to the credits.
 */
using UnityEngine;
using System.Collections;

public class CutsceneControl : MonoBehaviour {

	public GUISkin mainSkin;
	public GUISkin altSkin;
	/// <summary>
	/// Used by index: radio[0] at start, radio[0] or radio[1] between lines, radio[3] at the end,
	/// and voice[0] to voice[2] per letter.
	/// </summary>
	public AudioClip[] radio = new AudioClip[4];
	public AudioClip[] voice = new AudioClip[4];

	string[] messageSet;

	/// <summary>
	/// Index of the line on show, from 0 up to messageSet.Length; reaching Length means every line
	/// has been passed.
	/// </summary>
	public int messageNumber;
	/// <summary>
	/// Set when a click reveals a line early; TypeText reads it only before it starts typing, and
	/// AdvanceText clears it before the next line.
	/// </summary>
	bool stopTyping;

	LevelGrid levelGrid;
	GameManagement gameManager;

	public float letterPause = 0.01f;
	/// <summary>
	/// Text typed so far; AdvanceText compares its length with the full line to tell a finished
	/// line from one still typing.
	/// </summary>
	string typeMessage = string.Empty;

	void Awake () {
		levelGrid = GameObject.Find("Level Grid").GetComponent<LevelGrid>();
		gameManager = GameObject.Find("Game Manager").GetComponent<GameManagement>();
	}

	// Use this for initialization
	void Start () {
		audio.PlayOneShot(radio[0]);
		// Stores the progress under the Progress key as soon as the briefing opens.
		SaveProgress(gameManager.levelProgress);
		// After at least one level is done, the cubes are built while the briefing plays; at
		// progress 0 they wait for CheckIfEnd, by which time progress is 1, so one cube is made.
		if (gameManager.levelProgress > 0) {
			if (!levelGrid.doCreateCubes) {
				levelGrid.doCreateCubes = true;
			}
		}

		int progress = gameManager.levelProgress;

		switch (progress) {
		case 0:
			messageSet = new string[22];
			messageSet[0] = "Hello?";
			messageSet[1] = "Ah, there's someone there!";
			messageSet[2] = "Wonderful! I'm glad someone decided to help.";
			messageSet[3] = "I know there wasn't much detail, but allow me to explain:";
			messageSet[4] = "As you know, the authorities have gone out of control with power.";
			messageSet[5] = "They got that way using the power of 10 crystals.";
			messageSet[6] = "The crystals are pure corruption: the knowledge of good and evil and eternal life all rolled up into one.";
			messageSet[7] = "I should know.";
			messageSet[8] = "I created them.";
			messageSet[9] = "They were an experiment to test the extent of a data crystal's capability—\nthey were never meant to be used!";
			messageSet[10] = "But the government discovered my research and took it from me by force.";
			messageSet[11] = "The crystals are now locked in the highest buildings in the ten districts.";
			messageSet[12] = "I need you to get those crystals so we can break free from the corrupted officials and restore sanity!";
			messageSet[13] = "I can beam you into the buildings, but I can't beam you out—they'll be tracking me, and it is imperative they do not find me.";
			messageSet[14] = "You will have to escape through a window and free fall until I can track your position and send a getaway car to catch you.";
			messageSet[15] = "Pretty simple.";
			messageSet[16] = "Just stay in the extraction zone, and you won't have to worry about a thing.";
			messageSet[17] = "So to review:";
			messageSet[18] = "Steal the crystal, jump out the window, survive until the getaway car comes, and repeat.";
			messageSet[19] = "You can do this. I'll be here every step of the way.";
			messageSet[20] = "...";
			messageSet[21] = "You must succeed. For all of us.";
			break;
		case 1:
			messageSet = new string[3];
			messageSet[0] = "Are you ready?";
			messageSet[1] = "Don't worry. You can do this, I believe in you!";
			messageSet[2] = "The fate of our lives is in your hands.";
			break;
		case 2:
			messageSet = new string[3];
			messageSet[0] = "Great work! You're definitely cut out for this job!";
			messageSet[1] = "But it will only get harder from here. Be prepared!";
			messageSet[2] = "This next district is a little bit more busy—people stay up much later driving around here, so watch out for cars.";
			break;
		case 3:
			messageSet = new string[3];
			messageSet[0] = "Hey, I just heard on the police scanners that they found out about the first theft.";
			messageSet[1] = "They might send some trooper robots after you in the next district, and they shoot to kill.";
			messageSet[2] = "Be careful!";
			break;
		case 4:
			messageSet = new string[3];
			messageSet[0] = "This district should be a piece of cake for you. But the buildings are a little bit more dense so it'll take longer to find you.";
			messageSet[1] = "Just stay alive long enough for the getaway car to get to you.";
			messageSet[2] = "You can do it.";
			break;
		case 5:
			messageSet = new string[6];
			messageSet[0] = "Oh no...";
			messageSet[1] = "They're on to us.";
			messageSet[2] = "They're ramping up the security, so watch out in this district!";
			messageSet[3] = "The rest of the crystals are going to be a bit harder with more troopers warping in.";
			messageSet[4] = "I'll do my best to get the car to you as soon as possible, but I don't know how much longer I can hide from them.";
			messageSet[5] = "Just keep going!";
			break;
		case 6:
			messageSet = new string[2];
			messageSet[0] = "Good news—I think I threw them off my path for now.";
			messageSet[1] = "This next district should just be more of the same... Just keep doing what you've been doing and you'll be fine.";
			break;
		case 7:
			messageSet = new string[6];
			messageSet[0] = "Oh no, they found me! You've got to keep going, I—";
			messageSet[1] = "Open up! We know you're in there!";
			messageSet[2] = "Oh God! Keep going! I've programmed the getaway car to find you automatically.";
			messageSet[3] = "It takes a little bit longer, but I think they're gonna take me away!";
			messageSet[4] = "Get moving! Now!";
			messageSet[5] = "You! Stop!!--";
			break;
		case 8:
			messageSet = new string[1];
			messageSet[0] = "......";
			break;
		case 9:
			messageSet = new string[2];
			messageSet[0] = "We know you're there! We're going to catch you, thief!";
			messageSet[1] = "We will find you!";
			break;
		case 10:
			messageSet = new string[6];
			messageSet[0] = "Hey, are you still there?";
			messageSet[1] = "Good.";
			messageSet[2] = "I escaped, but they know where I am!";
			messageSet[3] = "Keep going! This is the last one! It's in the Capitol and they're on high security, so be careful!";
			messageSet[4] = "This is going to be dangerous, but you've made it this far...";
			messageSet[5] = "You can do this!";
			break;
		// Set 11 repeats the cube request; LevelGrid ignores it once its cubes exist.
		case 11:
			gameManager.levelProgress = 11;
			levelGrid.doCreateCubes = true;
			messageSet = new string[22];
			messageSet[0] = "You did it...";
			messageSet[1] = "YOU DID IT!!!";
			messageSet[2] = "This is excellent! The leaders are already starting to snap out of their power craze!";
			messageSet[3] = "Unfortunately, the trooper robots cannot be stopped...";
			messageSet[4] = "In order to thwart hacking attempts, they are programmed to never abort a command, and an existing command can never be overridden.";
			messageSet[5] = "You can blame that on my inventive side being overprotective...";
			messageSet[6] = "Yes, I created the robots as well.";
			messageSet[7] = "It is too bad that I will never get to meet you face to face...";
			messageSet[8] = "Thank you for what you have done.";
			messageSet[9] = "You have truly saved the city and the world!";
			messageSet[10] = "Ah, don't get any ideas. You can't use the crystals now.";
			messageSet[11] = "I set up a disruption field that wiped the data crystal each time you entered the grid room with one. They're useless now.";
			messageSet[12] = "Just my overly cautious side at work again—In my life, I have learned that nobody can be trusted.";
			messageSet[13] = "At any rate, thank you for doing this for the world.";
			messageSet[14] = "I will now go and sacrifice myself to the trooper robots so their command may be completed and all of this will be taken care of.";
			messageSet[15] = "You will be free to go and do whatever you wish with your life.";
			messageSet[16] = "If you tell anyone of what you have done here, please...";
			messageSet[17] = "Just remember my name...";
			messageSet[18] = "Doctor Robert Tallevik.";
			messageSet[19] = "Thank you again.";
			messageSet[20] = "Goodbye.";
			messageSet[21] = ".....";
			break;
		}

		// Started by name so AdvanceText can stop it by the same name.
		StartCoroutine("TypeText");
	}

	void OnMouseDown () {
		// Past the last line the briefing is ending, so a click does nothing.
		if (messageNumber < messageSet.Length) {
			AdvanceText();
			CheckIfEnd();
		}
	}

	void OnGUI () {

		if (gameManager.levelProgress == 8 || (gameManager.levelProgress == 7 && (messageNumber == 1 || messageNumber == 5))) {
			GUI.skin = altSkin;
		} else {
			GUI.skin = mainSkin;
		}
		// The button spans the bottom 80 pixels of the screen and shows typeMessage; since the
		// index check comes after GUI.Button, the button is still drawn after the last line, but
		// clicks on it then do nothing.
		if(GUI.Button(new Rect(10, Screen.height - 90, Screen.width - 10, 80), typeMessage) && messageNumber < messageSet.Length) {
			AdvanceText();
			CheckIfEnd();
		}

	}

	/// <summary>
	/// A click on a line still typing shows it whole; only a click on a finished line moves on.
	/// Example: a 40-letter line with 12 letters typed gets all 40 shown, and the next click plays
	/// radio clip 0 or 1, clears the text and types line messageNumber + 1.
	/// </summary>
	void AdvanceText () {
		if (typeMessage.Length == messageSet[messageNumber].Length) {
			int talkingRadio = Random.Range(0,2);
			audio.PlayOneShot(radio[talkingRadio]);

			typeMessage = string.Empty;
			// messageNumber can reach messageSet.Length here; TypeText then types nothing, and
			// CheckIfEnd, called right after, ends the briefing.
			messageNumber += 1;
			stopTyping = false;
			StartCoroutine("TypeText");
		} else {
			stopTyping = true;
			// Stopping first keeps the coroutine from adding letters after the full line is set,
			// which would push typeMessage past the line's length so the test above could never
			// match again.
			StopCoroutine("TypeText");
			typeMessage = messageSet[messageNumber];
		}
	}

	void CheckIfEnd () {
		if (messageNumber >= messageSet.Length) {
			audio.PlayOneShot(radio[3]);
			// Only the first briefing raises progress, from 0 to 1, and saves it.
			if (gameManager.levelProgress == 0) {
				gameManager.levelProgress = 1;
				SaveProgress(gameManager.levelProgress);
			}
			if (!levelGrid.doCreateCubes) {
				levelGrid.doCreateCubes = true;
			}
			// At progress 11 the briefing stays up while the fader darkens at 0.25 instead of the
			// field's initial 1.5: at 60 fps each frame closes about 0.4% of the gap, so from
			// clear the alpha needs roughly 700 frames, near 12 seconds, to reach the 0.95 that
			// loads Credits_Roll.
			if (gameManager.levelProgress != 11) {
				Destroy(gameObject);
			} else {
				SceneFadeInOut fader = GameObject.Find("Screen Fader").GetComponent<SceneFadeInOut>();
				fader.sceneToLoad = "Credits_Roll";
				fader.fadeOutSpeed = 0.25f;
				fader.sceneEnding = true;
			}
		}
	}

	/// <summary>
	/// Each letter plays a random voice clip, then waits one frame and letterPause seconds. Because
	/// it only appends, typeMessage must be emptied before a new line starts, which AdvanceText
	/// does.
	/// </summary>
	IEnumerator TypeText () {
		// Does nothing when started past the last line, where messageNumber equals
		// messageSet.Length.
		if (!stopTyping && messageNumber < messageSet.Length) {
			foreach(char letter in messageSet[messageNumber].ToCharArray()) {
				typeMessage += letter;

				int talkingVoice = Random.Range(0,3);
				audio.PlayOneShot(voice[talkingVoice]);

				yield return 0;
				yield return new WaitForSeconds(letterPause);
			}
		}
	}

	/// <summary>
	/// The title screen's erase button deletes this same Progress key.
	/// </summary>
	void SaveProgress (int progress) {
		PlayerPrefs.SetInt("Progress", progress);
	}
}
