// The engine's part, not the game's: builds each scene that the scripts load from named objects
// carrying the project's components and the public fields an editor would set. Art and sound are
// blank placeholders: a clip or a skin is only its name, a renderer only its material's colour.
using System;
using UnityEngine;

/// <summary>
/// Each builder runs inside Engine.Load, so components added here wake only after the whole scene
/// stands. Objects passed to Engine.Prefab leave the live list and never wake.
/// </summary>
public static class Scenes
{
	/// <summary>Levels 1 to 10: each district's "Time Until Getaway" in LevelSelect, in seconds.</summary>
	static readonly int[] getawaySeconds = { 60, 75, 90, 105, 120, 135, 150, 165, 190, 210 };

	/// <summary>
	/// Registers 25 names: four screens, the test level, and an opening and a freefall scene for
	/// each of levels 1 to 10.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Splash_Screen", Splash);
		Engine.AddScene("Title_Screen", Title);
		Engine.AddScene("Level_Select", Globe);
		Engine.AddScene("Credits_Roll", Credits);
		// The test marker's level 0 plays as level 1 does.
		Engine.AddScene("freefall_test", () => Freefall(0));
		for (int i = 1; i <= 10; i++) {
			// A for loop shares one i across iterations. Without this copy every lambda would see
			// 11, and Freefall(11) would index past getawaySeconds' ten entries.
			int level = i;
			Engine.AddScene("Level_opening" + level, () => Opening(level));
			Engine.AddScene("Level" + level, () => Freefall(level));
		}
	}

	/// <summary>
	/// Every object starts at a world position; Child parents it afterwards.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the child so parenting can be chained into Looks or AddComponent.
	/// </summary>
	static GameObject Child(GameObject parent, GameObject child)
	{
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// x 0.5 centres the text; Unity's GUIText places itself in viewport terms, so y runs from 0 at
	/// the bottom to 1 at the top.
	/// </summary>
	static GameObject Text(string name, float y, string text)
	{
		GameObject go = Obj(name, 0.5f, y);
		go.AddComponent<GUIText>().text = text;
		return go;
	}

	static GameObject Looks(GameObject go)
	{
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Camera.main searches for this tag, so each scene's camera must carry it for Camera.main to
	/// find it.
	/// </summary>
	static GameObject MainCamera(float x, float y, float z)
	{
		GameObject cam = Obj("Main Camera", x, y, z);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>
	/// The GUITexture starts black, and sceneToLoad is the scene that SceneFadeInOut is given.
	/// </summary>
	static void Fader(string next)
	{
		GameObject fader = Obj("Screen Fader");
		fader.AddComponent<GUITexture>().color = Color.black;
		fader.AddComponent<SceneFadeInOut>().sceneToLoad = next;
	}

	/// <summary>
	/// Play records the clip in Engine.Sounds during the build, so a scene's music shows up in
	/// sounds right after it loads.
	/// </summary>
	static void Music(string clip)
	{
		AudioSource music = Obj("Music Controller").AddComponent<AudioSource>();
		music.clip = new AudioClip(clip);
		music.Play();
	}

	/// <summary>
	/// The logo carries its own AudioSource for AutoType's key clip and ElvodorScreen's jingle; the
	/// fader leads to Title_Screen.
	/// </summary>
	static void Splash()
	{
		Obj("Game Manager").AddComponent<GameManagement>();
		GameObject logo = Text("Logo", 0.5f, "Elvodor GameDev");
		logo.AddComponent<AudioSource>();
		logo.AddComponent<AutoType>().sound = new AudioClip("Typewriter Key");
		logo.AddComponent<ElvodorScreen>().Elvodor = new AudioClip("Elvodor Jingle");
		Fader("Title_Screen");
		MainCamera(0, 1, -10);
	}

	/// <summary>
	/// Three objects share one script, told apart by type, and are stacked at y 0.5, 0.4 and 0.3;
	/// the footer starts with empty text.
	/// </summary>
	static void Title()
	{
		Text("Play", 0.5f, "Play").AddComponent<TitleScreenButton>().type = TitleScreenButton.ButtonType.play;
		Text("Erase", 0.4f, "Erase Progress").AddComponent<TitleScreenButton>().type = TitleScreenButton.ButtonType.erase;
		Text("Credits", 0.3f, "Credits").AddComponent<TitleScreenButton>().type = TitleScreenButton.ButtonType.credits;
		Text("Footer", 0.05f, "").AddComponent<CreditsText>();
		Fader("Level_Select");
		Music("Title Music");
		MainCamera(0, 1, -10);
	}

	static void Globe()
	{
		// Placed above and behind the origin, then turned with LookAt to face the globe's centre.
		GameObject cam = MainCamera(0, 6, -9);
		cam.transform.LookAt(Vector3.zero);
		cam.AddComponent<LevelSelect_Camera>();
		GameObject grid = Obj("Level Grid");
		GameObject surface = Looks(Child(grid, Obj("Globe Surface")));
		// The Level Marker becomes a prefab for LevelGrid to copy, while the Test Marker stays
		// live under the globe surface.
		grid.AddComponent<LevelGrid>().levelPrefab = Engine.Prefab(Marker("Level Marker"));
		Child(surface, Marker("Test Marker"));
		GameObject radio = Obj("Radio");
		radio.AddComponent<AudioSource>();
		CutsceneControl cutscene = radio.AddComponent<CutsceneControl>();
		cutscene.mainSkin = new GUISkin("Main Skin");
		cutscene.altSkin = new GUISkin("Alt Skin");
		// Writes into radio and voice by index, so CutsceneControl must already hold arrays of at
		// least four slots.
		for (int i = 0; i < 4; i++) {
			cutscene.radio[i] = new AudioClip("Radio " + i);
			cutscene.voice[i] = new AudioClip("Voice " + i);
		}
		// The marker clicked names the scene to load.
		Fader(null);
		Music("Globe Music");
	}

	/// <summary>
	/// Each call makes its own Level Info prefab, so the two markers don't share one. The returned
	/// marker itself is still live.
	/// </summary>
	static GameObject Marker(string name)
	{
		GameObject marker = Obj(name);
		Looks(Child(marker, Obj("Marker Model"))).AddComponent<Animator>();
		GameObject label = Obj("Level Info");
		label.AddComponent<TextMesh>();
		marker.AddComponent<LevelSelect>().levelInfo = Engine.Prefab(label);
		return marker;
	}

	/// <summary>
	/// The camera rides as a child of the mover, which has a Rigidbody. The crystal sits 4 units
	/// ahead at the same height, and the Jump Trigger, 10 behind, carries no component.
	/// </summary>
	static void Opening(int level)
	{
		GameObject mover = Obj("Opener_Camera Mover", 0, 1.5f, 0);
		mover.AddComponent<Rigidbody>();
		LevelIntroActions intro = mover.AddComponent<LevelIntroActions>();
		intro.glassShatterSound = new AudioClip("Glass Shatter");
		intro.glassShatterParticle = Engine.Prefab(Obj("Glass Shards"));
		Child(mover, MainCamera(0, 1.5f, 0));
		Looks(Obj("Crystal", 0, 1.5f, 4)).AddComponent<CrystalActions>();
		Obj("Jump Trigger", 0, 1.5f, -10);
		Fader("Level" + level);
		Music("Opening Music");
	}

	static void Freefall(int level)
	{
		GameObject player = Obj("Player");
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		// Level 3 reads index 2 and gets 90 seconds. Level 0 is raised to 1, so the test scene
		// gets 60.
		movement.secondsUntilCompletion = getawaySeconds[Math.Max(level, 1) - 1];
		// The getaway car is handed over as a prefab, not placed in the scene.
		movement.getawayCar = GetawayCar();
		// The camera is a child of the player, with the death clips attached.
		FreefallCamera view = Child(player, MainCamera(0, 0, 0)).AddComponent<FreefallCamera>();
		view.deathSound = new AudioClip("Death Glitch");
		view.deathMusic = new AudioClip("Death Music");

		RandomObjectCreation city = Obj("City").AddComponent<RandomObjectCreation>();
		city.buildingCount = 8;
		city.carCount = 5;
		city.building1x2 = Building("Building 1x2");
		city.building2x2 = Building("Building 2x2");
		city.car1 = Car("Sports Car");
		// Added after Car made it a prefab, so ChooseRandomColor sits on the prefab, is copied to
		// each instance and never wakes on the prefab itself.
		city.car1.AddComponent<ChooseRandomColor>();
		city.limo = Car("Limo");
		// The trooper stays live while its script and bullet are attached and becomes a prefab
		// only at the end. Wake-ups wait for the build to finish, so none of its scripts wake.
		city.trooper = Looks(Obj("Trooper"));
		TrooperActions trooper = city.trooper.AddComponent<TrooperActions>();
		trooper.bulletSound = new AudioClip("Trooper Shot");
		trooper.bullet = Engine.Prefab(Looks(Obj("Bullet")));
		trooper.bullet.AddComponent<BulletMovement>();
		Engine.Prefab(city.trooper);
		// As the briefings tell: more cars from level 2, troopers from 3, denser buildings from 4,
		// more troopers from 5.
		city.carCreationMultiplier = level >= 2 ? 2 : 1;
		// Levels 0 and 1 get multipliers of 1 and no troopers. Level 3 gets twice the cars and 1
		// trooper. Level 5 and above get twice the cars, 2 troopers and twice the buildings.
		city.numTroopersPerCreation = level >= 5 ? 2 : level >= 3 ? 1 : 0;
		city.buildingCreationMultiplier = level >= 4 ? 2 : 1;
		city.timeUntilTrooperFall = 5;

		// Placed 3 units below the player's starting point.
		GameObject countdown = Obj("Countdown", 0, -3, 0);
		countdown.AddComponent<TextMesh>();
		countdown.AddComponent<CountDown>();
		Fader("Level_Select");
		Music("Freefall Music");
	}

	/// <summary>
	/// SetColorRGB is given 0.4, 0.4 and 0.5, and the building goes back as a prefab for the city
	/// to copy.
	/// </summary>
	static GameObject Building(string name)
	{
		GameObject building = Looks(Obj(name));
		building.AddComponent<FallingMovement>();
		SetColorRGB color = building.AddComponent<SetColorRGB>();
		color.R = color.G = 0.4f;
		color.B = 0.5f;
		return Engine.Prefab(building);
	}

	static GameObject Car(string name)
	{
		GameObject car = Looks(Obj(name));
		car.AddComponent<CarMovement>();
		return Engine.Prefab(car);
	}

	/// <summary>
	/// The body and the animated driver sit under the tagged root, so a lookup by the tag "Getaway
	/// Car" gives the whole car. Its landing marker is a separate prefab with a texture sheet of 4
	/// columns by 1 row.
	/// </summary>
	static GameObject GetawayCar()
	{
		GameObject car = Obj("Getaway Car");
		car.tag = "Getaway Car";
		GameObject body = Looks(Child(car, Obj("Car")));
		Child(body, Obj("Driver")).AddComponent<Animator>();
		GetawayCarActions actions = car.AddComponent<GetawayCarActions>();
		actions.getawayHonk = new AudioClip("Getaway Honk");
		GameObject marker = Looks(Obj("Landing Marker"));
		AnimatedTextureExtendedUV arrow = marker.AddComponent<AnimatedTextureExtendedUV>();
		arrow.colCount = 4;
		arrow.rowCount = 1;
		actions.marker = Engine.Prefab(marker);
		return Engine.Prefab(car);
	}

	/// <summary>
	/// The credits scene holds one GUIText at the bottom edge, y 0, with empty text.
	/// </summary>
	static void Credits()
	{
		Text("Roll", 0, "").AddComponent<CreditRoll>();
	}
}
