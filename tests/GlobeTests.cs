/*
 * Plays the globe scene at several saved progress values and checks it through the engine's lists
 * of button labels, sounds and log lines. The radio briefing types each line letter by letter, a
 * click shows the line whole and the next click advances. The speaker skin changes at progress 7,
 * the last briefing fades slowly to the credits, and clicks on level markers turn the camera and
 * load an opening.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GlobeTests : Game
{
	[Fact]
	public void RadioTypesLetterByLetterAClickShowsTheLineAndTheNextAdvancesToTheFirstLevel()
	{
		Start(0, "Level_Select");
		Run(0.05f);
		// After 0.05 s only two letters of the first line show, with one voice sound each; a label
		// is the skin name, a colon, then the text.
		Assert.Equal("Main Skin: He", Engine.Buttons.Single());
		Assert.Equal(2, Engine.Sounds.Count(s => s.StartsWith("Voice")));
		Click(Obj("Radio"));
		Engine.Frame();
		Assert.Equal("Main Skin: Hello?", Engine.Buttons.Single());
		Engine.ClickNextButton();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("Main Skin: A", Engine.Buttons.Single());
		Assert.Null(Obj("Level Marker(Clone)"));
		// The first line is done and the second is typing, so 21 more lines make 22, the count
		// MenuTests clicks through from the start.
		ClickThroughBriefing(21);
		Engine.Frame();
		Assert.Null(Obj("Radio"));
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("exception"));
		Assert.Equal(1, Manager.levelProgress);
		Assert.Equal(1, Get<LevelSelect>("Level Marker(Clone)").levelNumber);
	}

	[Fact]
	public void TheAlternateSkinMarksTheOtherSpeakerAtProgressSevenOnly()
	{
		foreach (int progress in new[] { 7, 6 }) {
			Start(progress, "Level_Select");
			// Per line, the first click shows it whole, the frame updates the label, and the
			// second click advances.
			string[] skins = new string[progress == 7 ? 6 : 2];
			for (int line = 0; line < skins.Length; line++) {
				Click(Obj("Radio"));
				Engine.Frame();
				skins[line] = Engine.Buttons.Single().Split(':')[0];
				Click(Obj("Radio"));
			}
			string[] expected = progress == 7
				? new[] { "Main Skin", "Alt Skin", "Main Skin", "Main Skin", "Main Skin", "Alt Skin" }
				: new[] { "Main Skin", "Main Skin" };
			Assert.Equal(expected, skins);
		}
	}

	[Fact]
	public void TheEndingBriefingStaysAndFadesSlowlyToTheCredits()
	{
		Start(11, "Level_Select");
		Run(2);
		ClickThroughBriefing(22);
		Click(Obj("Radio"));
		Engine.ClickNextButton();
		Engine.Frame();
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("exception"));
		Assert.NotNull(Obj("Radio"));
		Assert.Equal(0.25f, Get<SceneFadeInOut>("Screen Fader").fadeOutSpeed);
		Run(8);
		Assert.Equal("Level_Select", Engine.Scene);
		Run(6);
		Assert.Equal("Credits_Roll", Engine.Scene);
	}

	[Fact]
	public void GlobeMarksEachUnlockedLevelAndTwoClicksOnOneLoadItsOpening()
	{
		Start(3, "Level_Select");
		Run(2);
		GameObject[] markers = All("Level Marker(Clone)");
		Assert.Equal(new[] { 1, 2, 3 }, markers.Select(m => m.GetComponent<LevelSelect>().levelNumber));
		Assert.Equal(new Vector3(-1, 0.3f, 0), markers[1].transform.position);
		Assert.Equal(new Color(0.1f, 0.1f, 0.1f), markers[1].transform.GetChild(0).renderer.material.color);
		Assert.Equal(Color.white, markers[2].transform.GetChild(0).renderer.material.color);
		Assert.Equal(Color.red, Obj("Test Marker").transform.GetChild(0).renderer.material.color);

		Transform cam = Camera.main.transform;
		Quaternion start = cam.rotation;
		Click(markers[1]);
		Run(3);
		// Clicking the level-2 marker turns the camera onto it and adds a label child, which a
		// click on the grid removes again.
		Assert.True(cam.rotation == Quaternion.LookRotation(markers[1].transform.position - cam.position));
		Assert.Equal("Entertainment Plaza\nTime Until Getaway: 1:15", markers[1].transform.GetChild(1).GetComponent<TextMesh>().text);
		Assert.True(markers[1].transform.GetChild(0).GetComponent<Animator>().GetBool("isSelected_anim"));

		Click(Obj("Level Grid"));
		Run(3);
		Assert.True(cam.rotation == start);
		Assert.Equal(1, markers[1].transform.childCount);

		Click(markers[1]);
		Run(3);
		Click(markers[1]);
		Run(3);
		Assert.Equal("Level_opening2", Engine.Scene);
		Assert.Equal(2, Manager.currentLevel);
	}
}
