/*
 * Checks the save files that a fresh Game writes into its folder and how a later start reads them
 * back. Read deserializes four objects from PORJR_MainFile.dat in the order the assertions index
 * them: levels, vehicles, locations, timings. The second test deletes the procedures file and
 * writes an older, shorter main file, then checks that start carries its unlocks over, pads
 * vehicles to five and recreates the procedures file.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SaveTests
{
	[Fact]
	public void FirstStartWritesTheSaveAndTheNextStartLoadsIt()
	{
		using Game game = new Game();
		object[] save = Read(game.Folder);
		VehiclesData vehicles = (VehiclesData)save[1];
		// A fresh save unlocks the first two of five vehicles and only the first of four
		// locations.
		Assert.Equal(new[] { true, true, false, false, false }, vehicles.Vehicles);
		Assert.Equal(new[] { true, false, false, false }, ((LocationsData)save[2]).Locations);
		LevelsData levels = (LevelsData)save[0];
		foreach (bool[] location in new[] { levels.GwadarLevels, levels.AbbotabadLevels, levels.CholistanLevels, levels.JhalMagsiLevels })
			Assert.Equal(new[] { true, false, false, false, false }, location);
		Assert.Equal(0, levels.GwadarPoints + levels.AbbotabadPoints + levels.CholistanPoints + levels.JhalMagsiPoints);
		Assert.Equal(new[] { 43, 190, 200, 290, 420 }, ((LevelsTimming)save[3]).GwadarLevelsTimming);
		Assert.True(File.Exists(Path.Combine(game.Folder, "PORJR_RAM.dat")));

		// Restarting after unlocking vehicle 3 shows the change was saved and reloaded, and timing
		// (1, 1) reads back as 43, the first Gwadar entry.
		Assert.True(GameControl.Control.UnlockNextVehicle(3));
		game.Start();
		Assert.True(CommonFunctionalities.GetVehicleStatus(3));
		Assert.Equal(43, CommonFunctionalities.GetLevelTimming(1, 1));
	}

	[Fact]
	public void OldSaveWithoutProceduresFileIsCarriedOver()
	{
		using Game game = new Game();
		File.Delete(Path.Combine(game.Folder, "PORJR_GameProcedures.dat"));
		LevelsData levels = new LevelsData();
		levels.GwadarLevels[1] = true;
		// JhalMagsi gets four entries, one fewer than a fresh save has, so loading must cope with
		// shorter arrays.
		levels.JhalMagsiLevels = new[] { true, true, false, false };
		VehiclesData vehicles = new VehiclesData { Vehicles = new[] { true, true, true, false } };
		using (FileStream file = File.Create(Path.Combine(game.Folder, "PORJR_MainFile.dat")))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			foreach (object part in new object[] { levels, vehicles, new LocationsData(), new LevelsTimming() })
				formatter.Serialize(file, part);
		}

		game.Start();

		Assert.True(CommonFunctionalities.GetLevelStatus("Gawdar", 2) && CommonFunctionalities.GetLevelStatus("JholMagsi", 2));
		Assert.True(CommonFunctionalities.GetVehicleStatus(4));
		Assert.False(CommonFunctionalities.GetVehicleStatus(3));
		Assert.Equal(5, ((VehiclesData)Read(game.Folder)[1]).Vehicles.Length);
		Assert.True(File.Exists(Path.Combine(game.Folder, "PORJR_GameProcedures.dat")));
	}

	static object[] Read(string folder)
	{
		using FileStream file = File.OpenRead(Path.Combine(folder, "PORJR_MainFile.dat"));
		BinaryFormatter formatter = new BinaryFormatter();
		return new[] { formatter.Deserialize(file), formatter.Deserialize(file), formatter.Deserialize(file), formatter.Deserialize(file) };
	}
}
