/*
 * Plays levels end to end through the menu. Race first unlocks the chosen vehicle, location and
 * level through GameControl. It then clicks through the vehicle and location carousels, picks the
 * level and runs frames past the countdown. Drive fires the start collider, both checkpoints and
 * the finish in course order. The tests read texts, panels, printed sounds and the saved unlock
 * status to check the countdown, checkpoint order, scoring, fails, pause, restart and which
 * vehicle unlocks what.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// The trigger commands name the cloned collider of the spawned car; Instantiate appends
	/// "(Clone)".
	/// </summary>
	const string Car = "Vehicle_Body_Collider(Clone)";

	/// <summary>Vehicle, location and level unlocked, picked in the menu, then the level runs some frames.</summary>
	static Game Race(int vehicle, int location, int level, int frames = 66)
	{
		Game game = new Game();
		// The unlocks are written before the menu reads them, so the chosen items are selectable.
		// Indexes are 1-based, and each right-arrow click moves one item past the first.
		GameControl.Control.UnlockNextVehicle(vehicle);
		GameControl.Control.UnlockNextLocation(location);
		GameControl.Control.UnlockNextLevel(CommonFunctionalities.GetLocationName(location), level);
		game.Run("click Play");
		for (int i = 1; i < vehicle; i++)
			game.Run("click VehicleRightButton");
		game.Run("click SelectVehicle");
		for (int i = 1; i < location; i++)
			game.Run("click LocationRightButton");
		// The default of 66 frames covers the countdown: the first test sees control come on
		// within 2 + 64 frames.
		game.Run("click SelectLocation", "click Level " + level, "frames " + frames);
		return game;
	}

	static string Drive(Game game)
	{
		// A frame after each trigger lets each pass be handled before the next. The final 35
		// frames outlast the delay before a result panel shows, which tests put between 25 and 35
		// frames.
		return game.Run("enter startCollider " + Car, "frames 1", "enter CheckPoint2 " + Car, "frames 1", "enter CheckPoint3 " + Car, "frames 1", "enter LevelManager " + Car, "frames 35");
	}

	static bool Exists(string name)
	{
		return Engine.Objects.Any(o => o.name == name);
	}

	[Fact]
	public void LevelStartSpawnsTheCarCountsDownAndRunsTheClock()
	{
		using Game game = Race(1, 1, 1, frames: 2);
		Assert.Equal("Gawdar-1", Game.Text("LocationNameInput_TM"));
		Assert.Equal("Imran Qadir", Game.Text("DriverNameInput_TM"));
		Assert.Equal("3", Game.Text("TotalCheckPointsInput_TM"));
		GameObject car = Game.Object("ImranQadir_ToyotaSurf(Clone)");
		// The car spawns at (0, 1, 10), becomes the camera's target and stays uncontrollable
		// during the countdown.
		Assert.Equal("(0.00, 1.00, 10.00)", car.transform.position.ToString());
		Assert.Same(car, Game.Object("RCC_Camera").GetComponent<RCC_Camera>().playerCar);
		Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);

		List<string> clock = new List<string>();
		for (int i = 0; i < 64; i++)
		{
			game.Run("frames 1");
			clock.Add(Game.Text("TextTimeInput_TM"));
		}
		// Distinct keeps first-seen order. The clock is blank, then counts 3, 2, 1, then shows
		// "000", then 43, the time at the race start.
		Assert.Equal(new[] { "", "3", "2", "1", "000", "43" }, clock.Distinct());
		Assert.True(car.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.Equal(Color.green, Game.Object("TextTimeInput_TM").GetComponent<Text>().color);
		// AC10SecRemMusic stays silent for 260 frames after the countdown but plays within the
		// next 15.
		Assert.DoesNotContain("AC10SecRemMusic", game.Run("frames 260"));
		Assert.Contains("sound: AC10SecRemMusic", game.Run("frames 15"));
	}

	[Fact]
	public void CheckpointsPassInOrderAndOneOutOfOrderFails()
	{
		using Game game = Race(1, 1, 1);
		game.Run("enter startCollider " + Car, "frames 1", "enter CheckPoint2 " + Car, "frames 1");
		// Passed checkpoints are removed and one remains. CheckPoint3 is still there, and skipping
		// nothing has not failed the level.
		Assert.False(Exists("startCollider") || Exists("CheckPoint2"));
		Assert.Equal("1", Game.Text("RemCheckPointInput_TM"));
		Assert.True(Exists("CheckPoint3") && !RuntimeAssetsManager.objRAManagerControl.isLevelFail);

		using Game again = Race(1, 1, 1);
		// Entering CheckPoint3 without CheckPoint2 fails the level with the missed-checkpoint
		// message.
		again.Run("enter startCollider " + Car, "frames 1", "enter CheckPoint3 " + Car, "frames 35");
		Assert.True(Game.Shown("PanelFail"));
		Assert.Equal("You have missed the previous checkpoint.Try to follow the Race Track.", Game.Text("FailedMessageText"));
	}

	[Fact]
	public void FinishSavesPointsUnlocksTheNextLevelAndShowsIt()
	{
		using Game game = Race(1, 1, 1, frames: 30);
		// A finish entry by the car during the countdown and one by a Rock come first. The full
		// lap afterwards must still succeed.
		game.Run("enter LevelManager " + Car, "enter LevelManager Rock", "frames 36");
		game.Run("enter startCollider " + Car, "frames 1", "enter CheckPoint2 " + Car, "frames 1", "enter CheckPoint3 " + Car, "frames 1", "enter LevelManager " + Car, "frames 25");
		Assert.False(Game.Shown("PanelSuccess"));
		game.Run("frames 10");
		Assert.True(Game.Shown("PanelSuccess"));
		Assert.Equal("0", Game.Text("RemCheckPointInput_TM"));
		// The lap took 1 second of the 43 total and scored 420, which also becomes the location's
		// points.
		Assert.Equal("00:00:01", Game.Text("TextYourTimeInput"));
		Assert.Equal("00:00:43", Game.Text("TextTotalTimeInput"));
		Assert.Equal("420", Game.Text("TextPointsInput"));
		Assert.Equal("420", Game.Text("LocationPointsInput_CP"));

		game.Run("click Next");
		// Next reports the unlocked level and shows the Gawdar entry under LevelsAchievement.
		Assert.Equal("NEW LEVEL UNLOCKED : LEVEL 2", Game.Text("TextUnlockAssetInput"));
		Assert.True(Game.Shown("LevelNumber") && Game.Object("LevelsAchievement").transform.Find("Gawdar").gameObject.activeSelf);

		// Restarting on the same folder reloads the save, proving the points and the level 2
		// unlock were written to disk.
		game.Start();
		Assert.Equal(420, CommonFunctionalities.GetLocationPoints(1));
		Assert.True(CommonFunctionalities.GetLevelStatus("Gawdar", 2));
	}

	[Fact]
	public void FinishWithTheWrongVehicleNamesTheOneNeeded()
	{
		using Game game = Race(3, 1, 1);
		Drive(game);
		Text info = Game.Object("InfoMessageText").GetComponent<Text>();
		Assert.True(info.enabled);
		Assert.Equal("Complete this level with \"TOVOTA REWO\" to unlock next level.", info.text);
		Assert.False(CommonFunctionalities.GetLevelStatus("Gawdar", 2));

		using Game last = Race(3, 1, 5);
		Drive(last);
		// On level 5 the same refusal speaks of the next location instead.
		Assert.Equal("Complete this level with \"TOVOTA REWO\" to unlock next Location.", Game.Text("InfoMessageText"));
	}

	[Fact]
	public void LastLevelUnlocksLocationAndVehicleThenNextWalksTheAchievementsToTheMenu()
	{
		using Game game = Race(1, 1, 5);
		Drive(game);
		// Finishing Gawdar's last level unlocks location 2 and vehicle 3, and only the congrats
		// screen named "1" is active.
		Assert.True(CommonFunctionalities.GetLocationStatus(2) && CommonFunctionalities.GetVehicleStatus(3));
		Assert.Equal(new[] { "1" }, Game.Object("PanelCongratsScreens").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.True(Game.Shown("PanelCongratsScreens"));

		// Each Next steps through the achievements: first the location, then the vehicle, then the
		// main menu on the next frame. There the new location's level panel is open and that
		// location is selected.
		game.Run("click Next");
		Assert.Equal("NEW LOCATION UNLOCKED : ABBTOABAD", Game.Text("TextUnlockAssetInput"));
		Assert.True(Game.Object("LocationsAchievement").transform.Find("Abbtoabad").gameObject.activeInHierarchy);
		game.Run("click Next");
		Assert.Equal("NEW VEHICLE UNLOCKED : Tovota Vago", Game.Text("TextUnlockAssetInput"));
		Assert.True(Game.Shown("Tovota Vago"));
		Assert.Contains("scene: MainMenu", game.Run("click Next", "frames 1"));
		Assert.True(Game.Shown("AbbotabadLevelPanel"));
		Assert.Equal("Abbtoabad", RuntimeAssetsManager.objRAManagerControl.selectedLocationName);
	}

	[Theory]
	[InlineData("enter LevelManager " + Car, "You have missed the previous checkpoint.Try to follow the Race Track.")]
	[InlineData("frames 420", "TIME OUT - Complete level in the given time to unlock next level.")]
	[InlineData("hit Obstacle VehicleCollider", "Vehicle Destroyed.")]
	public void FailsShowTheirMessageAfterThreeSeconds(string command, string message)
	{
		using Game game = Race(1, 1, 1);
		game.Run(command, "frames 25");
		Assert.False(Game.Shown("PanelFail"));
		game.Run("frames 10");
		Assert.True(Game.Shown("PanelFail"));
		Assert.False(Game.Shown("PanelSuccess") || Game.Shown("RCCCanvas"));
		Assert.Equal(message, Game.Text("FailedMessageText"));
		Assert.False(CommonFunctionalities.GetLevelStatus("Gawdar", 2));
	}

	[Fact]
	public void PauseStopsTheClockAndMutesUntilResume()
	{
		using Game game = Race(1, 1, 1, frames: 80);
		// Pausing sets timeScale and volume to 0 and freezes the clock.
		game.Run("click PauseButton_PM", "frames 1");
		string paused = Game.Text("TextTimeInput_TM");
		game.Run("frames 30");
		Assert.Equal(paused, Game.Text("TextTimeInput_TM"));
		Assert.True(Time.timeScale == 0 && AudioListener.volume == 0 && Game.Shown("PauseMenuPanel"));
		game.Run("click ResumeButton_PM", "frames 30");
		Assert.True(Time.timeScale == 1 && AudioListener.volume == 1 && !Game.Shown("PauseMenuPanel"));
		// Thirty frames after resuming, the clock is down by 3, so it counts down one unit per ten
		// frames at normal time scale.
		Assert.Equal(int.Parse(paused) - 3, int.Parse(Game.Text("TextTimeInput_TM")));
	}

	[Fact]
	public void RestartMenuExitAndSteeringButtons()
	{
		using Game game = Race(1, 1, 1);
		// Kept so the test can see, after the restart, that the old LevelManager was destroyed and
		// a new one built.
		GameObject finish = Game.Object("LevelManager");
		Assert.Contains("steering wheel: on", game.Run("click Steering"));
		Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
		// Restart is only clickable from the pause menu; before pausing, the host refuses the
		// click.
		Assert.StartsWith("Restart is not on the screen", game.Run("click Restart"));
		game.Run("click PauseButton_PM", "click Restart");
		// The slider reads 0% until the next frame completes the load.
		Assert.Equal("0%", Game.Text("loadingSliderText"));
		Assert.Contains("scene: Gawdar1", game.Run("frames 1"));
		Assert.True(finish == null && Exists("LevelManager"));
		Assert.Equal("Gawdar-1", Game.Text("LocationNameInput_TM"));
		game.Run("frames 5");
		// A few frames into the reloaded level, the steering-wheel setting reads off again.
		Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);

		Assert.Contains("scene: MainMenu", game.Run("click PauseButton_PM", "click MainMenu", "frames 1"));
		// Level 1 can be clicked straight away in the menu, and ExitButton_PM ends with
		// Engine.quit set, as Application.Quit does.
		game.Run("click Level 1", "frames 1", "click PauseButton_PM", "click ExitButton_PM");
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// The unlocking runs pair vehicle 2 with location 1 and vehicle 3 with location 2; vehicle 2
	/// on location 2 unlocks nothing. Level 5 cases check the next location and the next vehicle,
	/// which is 3 for location 1 and vehicle + 1 otherwise.
	/// </summary>
	[Theory]
	[InlineData(3, 2, 1, true)]
	[InlineData(2, 2, 1, false)]
	[InlineData(2, 1, 5, true)]
	[InlineData(3, 2, 5, true)]
	[InlineData(2, 2, 5, false)]
	public void UnlocksFollowTheVehicleLocationRule(int vehicle, int location, int level, bool unlocks)
	{
		using Game game = Race(vehicle, location, level);
		Drive(game);
		if (level < 5)
		{
			Assert.Equal(unlocks, CommonFunctionalities.GetLevelStatus(CommonFunctionalities.GetLocationName(location), level + 1));
		}
		else
		{
			Assert.Equal(unlocks, CommonFunctionalities.GetLocationStatus(location + 1));
			Assert.Equal(unlocks, CommonFunctionalities.GetVehicleStatus(location == 1 ? 3 : vehicle + 1));
		}
	}
}
