/*
 * Drives the main menu through the host's click commands. It checks the panels at start, the
 * vehicle and location carousels with their lock marks, selection with locked-item messages, level
 * loading, back buttons, music and quit. It also checks the lookups of CommonFunctionalities and
 * the unlocks of GameControl. A fresh save, as the assertions show, unlocks vehicles 1 and 2,
 * location 1 and level 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static bool Unlocked(string item)
	{
		GameObject shown = Game.Object(item);
		// An item counts as unlocked only when both marks agree: Unlocker active and Locker
		// inactive.
		return shown.transform.Find("Unlocker").gameObject.activeSelf && !shown.transform.Find("Locker").gameObject.activeSelf;
	}

	static string[] ShownOf(string parent)
	{
		// This uses activeSelf, so an item is listed even while its panel is hidden. A carousel
		// should list exactly one.
		return Game.Object(parent).transform.Cast<Transform>().Where(child => child.gameObject.activeSelf).Select(child => child.name).ToArray();
	}

	[Fact]
	public void StartShowsTheMainPanelPlaysMusicAndWritesTheRunState()
	{
		using Game game = new Game();
		Assert.True(Game.Shown("MainMenuPanel"));
		Assert.False(Game.Shown("VehicleSelectionPanel") || Game.Shown("LoadingCanvas"));
		// Starting writes the run-state file PORJR_RAM.dat into the save folder, and starting
		// again prints the ACBGMusic sound.
		Assert.True(File.Exists(Path.Combine(game.Folder, "PORJR_RAM.dat")));
		Assert.Contains("sound: ACBGMusic", game.Start());
	}

	[Fact]
	public void PlayShowsTheFirstVehicleWithLocksFromTheSave()
	{
		using Game game = new Game();
		// Browsing right, going back and pressing Play again resets the carousel to the first
		// vehicle.
		game.Run("click Play", "click VehicleRightButton", "click VehicleBack", "click Play");
		Assert.True(Game.Shown("VehicleSelectionPanel"));
		Assert.False(Game.Shown("MainMenuPanel"));
		Assert.Equal(new[] { "ImranQadir_ToyotaSurf" }, ShownOf("RacersVehicles"));
		Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(i => Unlocked(CommonFunctionalities.GetVehicleAndDriverName(i))));
	}

	[Theory]
	[InlineData("Vehicle", "RacersVehicles", 5, "DanishHamid_ToyotaFJCuriser")]
	[InlineData("Location", "RaceLocations", 4, "JholMagsi")]
	public void BrowsingShowsOneItemAndHidesTheArrowsAtTheEnds(string item, string carousel, int count, string last)
	{
		using Game game = new Game();
		// The vehicle case stays on the vehicle panel, while the location case first selects
		// vehicle 1 to reach the locations.
		game.Run("click Play", item == "Location" ? "click SelectVehicle" : "show");
		Assert.False(Game.Shown(item + "LeftButton"));
		// A hidden button can't be clicked; the host lists the buttons on screen, here starting
		// with the right arrow.
		Assert.StartsWith(item + "LeftButton is not on the screen; buttons: " + item + "RightButton", game.Run("click " + item + "LeftButton"));
		// count - 1 right clicks reach the last item, where the right arrow hides.
		for (int i = 1; i < count; i++)
			game.Run("click " + item + "RightButton");
		Assert.Equal(new[] { last }, ShownOf(carousel));
		Assert.False(Game.Shown(item + "RightButton"));
		// One step back shows both arrows, and count - 2 further left clicks reach the first item,
		// hiding the left arrow again.
		game.Run("click " + item + "LeftButton");
		Assert.True(Game.Shown(item + "RightButton") && Game.Shown(item + "LeftButton"));
		for (int i = 2; i < count; i++)
			game.Run("click " + item + "LeftButton");
		Assert.False(Game.Shown(item + "LeftButton"));
	}

	[Fact]
	public void SelectingAVehicleKeepsItOrSaysHowToUnlockIt()
	{
		using Game game = new Game();
		// Two right clicks land on vehicle 3, which is locked. Selecting it shows how to unlock it
		// and keeps the vehicle panel.
		game.Run("click Play", "click VehicleRightButton", "click VehicleRightButton", "click SelectVehicle");
		Assert.Equal("Vehicle is LOCKED", Game.Text("UnlockAssetStatusText"));
		Assert.Equal("Complete all \"GAWDAR\" levels with \"TOVOTA REWO\" to UNLOCK this VEHICLE.", Game.Text("HowToUnlockAssetText"));
		Assert.True(Game.Shown("VehicleSelectionPanel"));

		game.Run("click UnlockOk", "click VehicleLeftButton", "click SelectVehicle");
		Assert.False(Game.Shown("UnlockMessagePanel"));
		Assert.Equal(2, RuntimeAssetsManager.objRAManagerControl.selectedVehicleIndex);
		// The run-state file is read with BinaryReader; its second string and int hold the
		// selected vehicle's name and index.
		using (BinaryReader file = new BinaryReader(File.OpenRead(Path.Combine(game.Folder, "PORJR_RAM.dat"))))
		{
			file.ReadString();
			file.ReadInt32();
			Assert.Equal("FaisalMehta_ToyotaRevo", file.ReadString());
			Assert.Equal(2, file.ReadInt32());
		}
		Assert.True(Game.Shown("LocationSelectionPanel"));
		Assert.True(Unlocked("Gawdar"));
		Assert.False(Unlocked("Abbtoabad"));
	}

	[Fact]
	public void SelectingALocationOpensItsLevelsOrSaysHowToUnlockIt()
	{
		using Game game = new Game();
		// Location 2 is locked. Location 1 opens GwadarLevelPanel and selects "Gawdar", with only
		// level 1 unlocked.
		game.Run("click Play", "click SelectVehicle", "click LocationRightButton", "click SelectLocation");
		Assert.Equal("Location is LOCKED", Game.Text("UnlockAssetStatusText"));
		Assert.Equal("Complete all \"GAWDAR\" levels with \"TOVOTA REWO\" to UNLOCK this LOCATION.", Game.Text("HowToUnlockAssetText"));

		game.Run("click UnlockOk", "click LocationLeftButton", "click SelectLocation");
		Assert.True(Game.Shown("GwadarLevelPanel"));
		Assert.False(Game.Shown("LocationSelectionPanel") || Game.Shown("AbbotabadLevelPanel"));
		Assert.Equal("Gawdar", RuntimeAssetsManager.objRAManagerControl.selectedLocationName);
		Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(1, 5).Select(i => Game.Object("GwadarLevels").transform.Find("Level" + i).Find("Unlocker").gameObject.activeSelf));
	}

	[Fact]
	public void LoadingALevelNeedsASelectionAndAnUnlockedLevel()
	{
		using Game game = new Game();
		// With nothing selected, LoadLevelButton loads nothing, and after a frame MainMenu is
		// still active.
		Object.FindObjectOfType<MainMenuScript>().LoadLevelButton(1);
		game.Run("frames 1");
		Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		game.Run("click Play", "click SelectVehicle", "click SelectLocation");
		// The level panel has no Level9, so the host refuses the click.
		Assert.StartsWith("Level9 is not on the screen", game.Run("click Level 9"));
		game.Run("click Level 2");
		Assert.Equal("Level is LOCKED", Game.Text("UnlockAssetStatusText"));

		// Level 1 sets the level id and shows the loading canvas at 0% until the next frame
		// completes the load.
		game.Run("click UnlockOk", "click Level 1");
		Assert.Equal(1, RuntimeAssetsManager.objRAManagerControl.selectedlevelId);
		Assert.True(Game.Shown("LoadingCanvas"));
		Assert.Equal("0%", Game.Text("loadingSliderText"));
		Assert.Contains("scene: Gawdar1", game.Run("frames 1"));
		Assert.Equal("Gawdar-1", Game.Text("LocationNameInput_TM"));
	}

	[Fact]
	public void BackButtonsReturnToThePreviousPanel()
	{
		using Game game = new Game();
		game.Run("click Play", "click SelectVehicle", "click SelectLocation", "click LevelBack");
		Assert.True(Game.Shown("LocationSelectionPanel"));
		Assert.False(Game.Shown("LevelSelectionPanel"));
		game.Run("click LocationBack");
		Assert.True(Game.Shown("VehicleSelectionPanel"));
		// After going back, vehicle 2 still shows as unlocked.
		Assert.True(Unlocked("FaisalMehta_ToyotaRevo"));
		game.Run("click VehicleBack");
		Assert.True(Game.Shown("MainMenuPanel"));
		Assert.False(Game.Shown("VehicleSelectionPanel"));
	}

	[Fact]
	public void BackFromALevelOpensThePlayedLocationsLevels()
	{
		using Game game = new Game();
		// Failing level 1 on an obstacle and pressing Back reopens Gawdar's level panel instead of
		// the main panel.
		game.Run("click Play", "click SelectVehicle", "click SelectLocation", "click Level 1", "frames 67", "hit Obstacle VehicleCollider", "frames 35", "click Back", "frames 1");
		Assert.True(Game.Shown("GwadarLevelPanel"));
		Assert.False(Game.Shown("MainMenuPanel"));
	}

	[Fact]
	public void MusicTurnsOffAndOnAndQuitEndsTheGame()
	{
		using Game game = new Game();
		string output = game.Run("click MusicOff", "click MusicOff", "click MusicOn");
		// A second MusicOff prints no further stop. MusicOn plays the button sound and finally
		// ACBGMusic at volume 0.5.
		Assert.Equal(1, output.Split('\n').Count(line => line.Contains("MainMenuScript stops")));
		Assert.Contains("sound: ACButtonMusic", output);
		Assert.EndsWith("sound: ACBGMusic at volume 0.5", output.Trim());
		game.Run("click Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LookupsPairUpAndUnlocksOutsideTheRangeAreRefused()
	{
		using Game game = new Game();
		// Name and index lookups invert each other for vehicles 1 to 5 and locations 1 to 4.
		for (int i = 1; i <= 5; i++)
			Assert.Equal(i, CommonFunctionalities.GetVehicleIndex(CommonFunctionalities.GetVehicleAndDriverName(i)));
		for (int i = 1; i <= 4; i++)
			Assert.Equal(i, CommonFunctionalities.GetLocationIndex(CommonFunctionalities.GetLocationName(i)));
		// The names "Tovota Sarf" and "Gwadar" are not in the lists, and their indexes sum to 0.
		Assert.Equal(0, CommonFunctionalities.GetVehicleIndex("Tovota Sarf") + CommonFunctionalities.GetLocationIndex("Gwadar"));
		// Unlocks are refused for level 0 or 6, an empty location name, vehicle 0 or 6 and
		// location 0 or 5. Location 4, the last one, unlocks and reads back as unlocked.
		Assert.False(GameControl.Control.UnlockNextLevel("Gawdar", 0) || GameControl.Control.UnlockNextLevel("Gawdar", 6) || GameControl.Control.UnlockNextLevel("", 2));
		Assert.False(GameControl.Control.UnlockNextVehicle(0) || GameControl.Control.UnlockNextVehicle(6));
		Assert.False(GameControl.Control.UnlockNextLocation(0) || GameControl.Control.UnlockNextLocation(5));
		Assert.True(GameControl.Control.UnlockNextLocation(4) && CommonFunctionalities.GetLocationStatus(4));
	}
}
