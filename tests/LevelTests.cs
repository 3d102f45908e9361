/*
 * Plays the opening and the levels, mostly by setting axes, sending trigger messages or shortening
 * the countdown, then running frames and reading positions, angles, sounds and scene names. The
 * checks cover the opening camera run, mouse pitch and movement, bounds and fall speed, the
 * countdown text, spawning of city objects and troopers, and the win and death sequences. A level
 * left by a win or a death returns to the globe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	[Fact]
	public void CrystalStartsTheTurnAndTheRunTheJumpBreaksTheGlassAndTheFallEndsInTheLevel()
	{
		Start(1, "Level_opening1");
		Run(2);
		Transform mover = Obj("Opener_Camera Mover").transform;
		Click(Obj("Crystal"));
		Engine.Frame();
		Assert.Null(Obj("Crystal"));
		Run(0.6f);
		Assert.Equal(180f, mover.eulerAngles.y);
		Vector3 before = mover.position;
		int turns = 0;
		float last = 0;
		// Counts sign changes of the per-frame height step; a zero step keeps the last sign, so
		// pauses in the bob don't count as turns.
		for (int frame = 0; frame < 60; frame++) {
			float y0 = mover.position.y;
			Engine.Frame();
			float step = mover.position.y - y0;
			if (step * last < 0) turns++;
			if (step != 0) last = step;
		}
		// Over these 60 frames the mover advances 5 units along negative z.
		Assert.Equal(before.z - 5, mover.position.z, 1);
		Assert.True(turns >= 4, turns + " turns of the head bob");

		float y = mover.position.y;
		// Entering the trigger lifts the mover at once; leaving it breaks the glass, spawns shards
		// and removes the mover's Rigidbody.
		mover.gameObject.SendMessage("OnTriggerEnter");
		Assert.True(mover.position.y > y);
		mover.gameObject.SendMessage("OnTriggerExit");
		Engine.Frame();
		Assert.Contains("Glass Shatter", Engine.Sounds);
		Assert.NotNull(Obj("Glass Shards(Clone)"));
		Assert.Null(mover.GetComponent<Rigidbody>());
		Run(1);
		Assert.Equal(90f, mover.eulerAngles.x);
		Assert.Equal("Level_opening1", Engine.Scene);
		Run(5);
		Assert.Equal("Level1", Engine.Scene);
	}

	[Fact]
	public void MousePitchIsHeldBetween60And120AndThePlayerMovesOnlyWhenTippedForwardsOrBackwards()
	{
		Start(1, "Level1");
		Transform player = Obj("Player").transform, cam = Camera.main.transform;
		Run(1);
		Assert.Equal(Vector3.zero, player.position);
		// Mouse Y of -100 for half a second drives the pitch to its lower bound of 60 degrees,
		// where the player moves forward 7.5 units a second.
		Engine.SetAxis("Mouse Y", -100);
		Run(0.5f);
		Engine.SetAxis("Mouse Y", 0);
		Assert.Equal(60f, cam.localEulerAngles.x);
		float z = player.position.z;
		Run(1);
		Assert.Equal(z + 7.5f, player.position.z, 1);
		Engine.SetAxis("Mouse Y", 100);
		Run(0.5f);
		Engine.SetAxis("Mouse Y", 0);
		// Pitch held at its upper bound of 120 reads back as Euler angles (60, 180, 180); the
		// player then moves backwards at the same speed.
		Assert.Equal(new Vector3(60, 180, 180), cam.localEulerAngles);
		z = player.position.z;
		Run(1);
		Assert.Equal(z - 7.5f, player.position.z, 1);
		Engine.SetAxis("Mouse X", 10);
		Engine.Frame();
		// One frame of Mouse X at 10 turns the yaw 14 degrees the negative way, from 0 to 346.
		Assert.Equal(346f, player.eulerAngles.y);
	}

	[Fact]
	public void PlayerStaysWithin40OfTheMiddleFallsFasterAfter10SecondsAndLockCameraLocksAFreedCursor()
	{
		Start(1, "Level1");
		Engine.SetAxis("Mouse Y", -100);
		Engine.SetAxis("Mouse X", -32);
		Engine.Frame();
		Engine.SetAxis("Mouse X", 0);
		Run(9.8f);
		Assert.Equal(1f, Player.fallSpeed);
		Run(1);
		Assert.True(Player.fallSpeed > 1);
		// After ten seconds of moving forward at an angle, the larger of |x| and |z| sits at the
		// bound of 40.
		Assert.Equal(40f, Math.Max(Math.Abs(Player.transform.position.x), Math.Abs(Player.transform.position.z)), 3);
		Screen.lockCursor = false;
		Engine.Frame();
		Assert.False(Screen.lockCursor);
		Engine.Press("Lock Camera");
		Engine.Frame();
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void CountdownShowsMinutesTwoDigitSecondsAndThousandthsAndPopsWiderOnEachNewSecond()
	{
		Start(1, "Level2");
		// The Level2 countdown starts at 75 s; one frame at 1/60 s leaves 74.983, shown as
		// 1:14.983.
		Assert.Equal("1:14.983", Get<TextMesh>("Countdown").text);
		Player.secondsUntilCompletion = 65.5f;
		Engine.Frame();
		Assert.Equal("1:05.483", Get<TextMesh>("Countdown").text);
		Transform countdown = Obj("Countdown").transform;
		Run(0.2f);
		Assert.Equal(1f, countdown.localScale.x);
		Player.secondsUntilCompletion = 65.01f;
		Engine.Frame();
		Engine.Frame();
		// From 65.01 the first frame crosses into second 64, which pops the text to 1.5 wide; 0.2
		// s later it is back to 1.
		Assert.Equal(1.5f, countdown.localScale.x);
		Run(0.2f);
		Assert.Equal(1f, countdown.localScale.x);
	}

	[Fact]
	public void CityRaisesBuildingsAndCarsFromTheFourSidesFacingInwardsAndRemovesThem30AboveThePlayer()
	{
		Start(2, "Level2");
		GameObject under = Engine.Objects.First(g => g.GetComponent<FallingMovement>() != null);
		Assert.Equal(new Vector3(0, -999, 0), under.transform.position);
		HashSet<GameObject> cars = new HashSet<GameObject>();
		HashSet<string> sides = new HashSet<string>();
		// Runs at least 20 s, and on to 150 s until cars have come from all four sides.
		for (int frame = 0; frame < 20 * 60 || sides.Count < 4 && frame < 150 * 60; frame++) {
			Engine.Frame();
			Assert.All(Engine.Objects.Where(g => g.GetComponent<FallingMovement>() != null || g.GetComponent<CarMovement>() != null), g => Assert.True(g.transform.position.y <= 30));
			// HashSet.Add is true only the first time, so each car is checked once, at its spawn.
			foreach (GameObject car in Engine.Objects.Where(g => g.GetComponent<CarMovement>() != null && cars.Add(g))) {
				Vector3 p = car.transform.position, f = car.transform.forward;
				Assert.True(Math.Abs(p.x) == 300 && Math.Abs(p.z) <= 40 || Math.Abs(p.z) == 300 && Math.Abs(p.x) <= 40, p.ToString());
				// Facing inwards makes the forward vector point at the middle: at (300, 0, 0),
				// facing (-1, 0, 0) gives 300, above the 299 threshold.
				Assert.True(-(f.x * p.x + f.z * p.z) > 299, f.ToString());
				sides.Add(Math.Abs(p.x) == 300 ? "x" + p.x : "z" + p.z);
			}
		}
		Assert.Equal(4, sides.Count);
		// The overloaded == makes a destroyed object equal null, while its transform still gives
		// its last position, which must lie above 30.
		Assert.True(under == null && under.transform.position.y > 30);
	}

	[Fact]
	public void TroopersFaceThePlayerShootThenFallWithTheCityWhileBulletsFlyAtThePlayerAndExpire()
	{
		Start(3, "Level3");
		RunUntil(() => Obj("Trooper(Clone)") != null, 31);
		Transform trooper = Obj("Trooper(Clone)").transform;
		float hang = trooper.position.y;
		Engine.Frame();
		// The player stays at the origin, so the trooper should face along the unit vector from it
		// to zero.
		Vector3 aim = (Vector3.zero - trooper.position).normalized;
		Assert.Equal(aim, trooper.forward);
		Assert.Contains("Trooper Shot", Engine.Sounds);
		Transform bullet = Obj("Bullet(Clone)").transform;
		float distance = bullet.position.magnitude;
		Engine.Frame();
		// Each frame the bullet moves 0.1 units nearer the origin.
		Assert.Equal(distance - 0.1f, bullet.position.magnitude, 3);
		Run(4.5f);
		Assert.Equal(hang, trooper.position.y);
		Run(2);
		Assert.True(trooper == null);
		Run(9);
		Assert.True(bullet == null);
	}

	[Fact]
	public void WhenTheCountdownEndsTheGetawayCarHonksCarriesItsMarkerAndCatchesThePlayerForANewLevel()
	{
		Start(1, "Level1");
		Manager.currentLevel = 1;
		Player.secondsUntilCompletion = 0.5f;
		Run(0.6f);
		Transform car = GameObject.FindGameObjectWithTag("Getaway Car").transform;
		Assert.Contains("Getaway Honk", Engine.Sounds);
		Vector3 marker = Obj("Landing Marker(Clone)").transform.position;
		// The landing marker rides 1.5 above the getaway car and stays within 2.6 of it.
		Assert.Equal(car.position.y + 1.5f, marker.y);
		Assert.True((marker - car.position).magnitude < 2.6f);
		RunUntil(() => Player.status == PlayerMovement.PlayerStatus.win, 10);
		Assert.Equal(1, Manager.levelProgress);
		Run(4.5f);
		// The progress goes up from 1 to 2 only some seconds after the win and holds through the
		// return to the globe.
		Assert.Equal(2, Manager.levelProgress);
		Run(3);
		Assert.Equal("Level_Select", Engine.Scene);
		Assert.Equal(2, Manager.levelProgress);
	}

	[Fact]
	public void ReplayingAnOldLevelAddsNoProgressAndEveryContactLeftAlsoKills()
	{
		Start(3, "Level1");
		Manager.currentLevel = 1;
		Player.secondsUntilCompletion = 0.1f;
		RunUntil(() => Player.status == PlayerMovement.PlayerStatus.win, 10);
		Run(7);
		Assert.Equal("Level_Select", Engine.Scene);
		// Winning level 1 at progress 3 leaves the progress at 3.
		Assert.Equal(3, Manager.levelProgress);

		Start(3, "Level1");
		Obj("Player").SendMessage("OnTriggerExit");
		Assert.Equal(PlayerMovement.PlayerStatus.dead, Player.status);
		Vector3 building = Engine.Objects.First(g => g.GetComponent<FallingMovement>() != null).transform.position;
		Run(1);
		// After a death the buildings stop falling, so the first one keeps its position.
		Assert.Equal(building, Engine.Objects.First(g => g.GetComponent<FallingMovement>() != null).transform.position);
	}

	[Fact]
	public void AContactKillsChangesTheMusicAndTheCameraRisesAndTurnsBeforeTheFadeToTheGlobe()
	{
		Start(1, "Level1");
		Run(0.1f);
		Obj("Player").SendMessage("OnTriggerEnter");
		Assert.Equal(PlayerMovement.PlayerStatus.dead, Player.status);
		Assert.Contains("log: You died", Engine.Log);
		Engine.Frame();
		AudioSource music = Get<AudioSource>("Music Controller");
		Assert.Equal("Death Music", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Contains("Death Glitch", Engine.Sounds);
		Transform cam = Camera.main.transform;
		Run(5);
		// Five seconds after the death the camera has risen to about 20.07 and turned to a yaw of
		// about 319.9.
		Assert.Equal(20.07f, cam.localPosition.y, 1);
		Assert.Equal(319.9f, cam.localEulerAngles.y, 1);
		Run(10);
		Assert.Equal("Level1", Engine.Scene);
		Run(5);
		Assert.Equal("Level_Select", Engine.Scene);
	}

	[Fact]
	public void LooksGiveCarsARandomColourBuildingsTheirSetColourAndTheMarkerItsCurrentCell()
	{
		Start(2, "Level2");
		Assert.Equal(new Color(0.4f, 0.4f, 0.5f), Engine.Objects.First(g => g.GetComponent<SetColorRGB>() != null).renderer.material.color);
		RunUntil(() => Obj("Sports Car(Clone)") != null, 60);
		Assert.NotEqual(Color.white, Get<Renderer>("Sports Car(Clone)").material.color);
		Player.secondsUntilCompletion = 0.1f;
		Run(0.2f);
		AnimatedTextureExtendedUV arrow = Get<AnimatedTextureExtendedUV>("Landing Marker(Clone)");
		arrow.colCount = arrow.rowCount = 2;
		Engine.Frame();
		// Two columns and two rows give four cells, changing ten times a second: at time 3.27 the
		// cell is 32 mod 4 = 0.
		int cell = (int)(Time.time * 10) % 4;
		Material material = arrow.renderer.material;
		// The column sets x to 0 or 0.5 and the row counts down from y = 0.5, so cell 3 gives
		// (0.5, 0).
		Assert.Equal(new Vector2(cell % 2 * 0.5f, 0.5f - cell / 2 * 0.5f), material.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.5f, 0.5f), material.GetTextureScale("_MainTex"));
	}
}
