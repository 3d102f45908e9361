/*
 * Covers the menus: the splash that types its logo and fades to the title, the title buttons with
 * hover colours, Erase and Credits, the scrolling credits, and saved progress read again after a
 * new game. Progress is passed to Start and read back through the Saved file text or the game
 * manager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void SplashTypesItsLogoPlaysItsClipAndFadesToTheTitleAfterThreeSeconds()
	{
		Start();
		Run(0.5f);
		string early = Get<GUIText>("Logo").text;
		// Halfway through, the logo shows a proper prefix of the name: more than one letter, fewer
		// than all 15.
		Assert.True(early.Length > 1 && early.Length < 15 && "Elvodor GameDev".StartsWith(early), early);
		Run(2.3f);
		Assert.Equal("Elvodor GameDev", Get<GUIText>("Logo").text);
		// One typewriter sound per character, and "Elvodor GameDev" has 15.
		Assert.Equal(15, Engine.Sounds.Count(s => s == "Typewriter Key"));
		Assert.Contains("Elvodor Jingle", Engine.Sounds);
		Assert.False(Get<SceneFadeInOut>("Screen Fader").sceneEnding);
		Run(0.25f);
		Assert.True(Get<SceneFadeInOut>("Screen Fader").sceneEnding);
		Run(3);
		Assert.Equal("Title_Screen", Engine.Scene);
	}

	[Fact]
	public void TitleButtonsLightUpUnderTheMouseAndPlayLeadsToTheGlobe()
	{
		Start(0, "Title_Screen");
		Run(2);
		Assert.Equal("©2014 Elvodor GameDev\nCreated for the 2014 Cyberpunk Jam", Get<GUIText>("Footer").text);
		// The Erase button is absent at progress 0.
		Assert.Null(Obj("Erase"));
		Obj("Play").SendMessage("OnMouseEnter");
		Assert.Equal(Color.yellow, Get<GUIText>("Play").color);
		Obj("Play").SendMessage("OnMouseExit");
		Assert.Equal(Color.white, Get<GUIText>("Play").color);
		Click(Obj("Play"));
		Run(3);
		Assert.Equal("Level_Select", Engine.Scene);
		// A click while the title still fades in
		Start(0, "Title_Screen");
		// A click while the title still fades in must also reach the globe.
		Run(0.5f);
		Click(Obj("Play"));
		Run(3);
		Assert.Equal("Level_Select", Engine.Scene);
	}

	[Fact]
	public void EraseDeletesTheSavedProgressThenGoesAndCreditsLeadsToTheRoll()
	{
		Start(3, "Title_Screen");
		Run(2);
		Click(Obj("Erase"));
		Engine.Frame();
		Assert.Null(Obj("Erase"));
		Assert.Equal(0, Manager.levelProgress);
		// Erase empties the prefs file and resets the progress to 0.
		Assert.Equal("", Saved);
		Click(Obj("Credits"));
		Run(3);
		Assert.Equal("Credits_Roll", Engine.Scene);
	}

	[Fact]
	public void CreditsScrollUpAndLeadBackToTheTitle()
	{
		Start(1, "Credits_Roll");
		Assert.StartsWith("Credits\n", Get<GUIText>("Roll").text);
		Run(10);
		// After ten seconds the roll has scrolled up to a height of 2; after 20.1 s the title is
		// back.
		Assert.Equal(2, Obj("Roll").transform.position.y, 2);
		Run(10.1f);
		Assert.Equal("Title_Screen", Engine.Scene);
	}

	[Fact]
	public void SavedProgressOutlastsARestartOfTheGame()
	{
		Start(0, "Level_Select");
		ClickThroughBriefing(22);
		Assert.Equal("Progress=1", Saved);
		Engine.NewGame("Splash_Screen");
		// A new game reads the saved progress of 1 from the file, so the globe shows marker 1.
		Assert.Equal(1, Manager.levelProgress);
		Application.LoadLevel("Level_Select");
		Run(0.1f);
		Assert.Equal(1, Get<LevelSelect>("Level Marker(Clone)").levelNumber);
	}
}
