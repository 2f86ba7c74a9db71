/*
 * Builds every scene in code. Register pairs each build name with a builder through
 * SceneManager.AddToBuild. A builder creates named and tagged objects for the scripts to look up,
 * adds components, fills script fields with Wire and ends by replacing Host.buttons with the
 * clicks that scene offers. Wire searches Engine.Objects by field name, so it must run only after
 * every object named by the script's fields exists. Panels that start inactive are switched on and
 * off by the button actions around the script calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The build list and a builder for each scene: each makes only what the scripts look up, fills
/// their serialized fields (objects are named after the fields) and sets the scene's buttons.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Parallel to LevelContainers: panel i holds container i, which is tagged with its own name,
	/// as GwadarLevelPanel holds GwadarLevels.
	/// </summary>
	static readonly string[] LevelPanels = { "GwadarLevelPanel", "AbbotabadLevelPanel", "CholistanLevelPanel", "JhalMagsiLevelPanel" };
	static readonly string[] LevelContainers = { "GwadarLevels", "AbbotabadLevels", "CholistanLevels", "JhalMagsiLevels" };

	public static List<string> Register()
	{
		// These four keep build indexes 0 to 3; Host loads index 0 when it is given no scene name.
		List<string> names = new List<string> { "MainMenu", "DemoCarController0", "PracticeMenu", "PracticeTrack" };
		SceneManager.AddToBuild(names[0], MainMenu);
		SceneManager.AddToBuild(names[1], FreeRoam);
		SceneManager.AddToBuild(names[2], PracticeMenu);
		SceneManager.AddToBuild(names[3], PracticeTrack);
		for (int location = 1; location <= CommonFunctionalities.maxLocationIndex; location++)
		{
			for (int level = 1; level <= CommonFunctionalities.finalLevel; level++)
			{
				// Level scenes follow location by location from index 4, each named as location
				// plus level; if finalLevel were 5, location 2's first level would be index 9. All
				// of them share the Level builder.
				names.Add(CommonFunctionalities.GetLocationName(location) + level);
				SceneManager.AddToBuild(names.Last(), Level);
			}
		}
		return names;
	}

	static void MainMenu()
	{
		new GameObject("GameControl").AddComponent<GameControl>();
		new GameObject("RuntimeAssetsManager").AddComponent<RuntimeAssetsManager>();

		GameObject canvas = Node(null, "MainMenuCanvas");
		GameObject mainPanel = Node(canvas, "MainMenuPanel");
		// Buttons are bare named objects: clicks come through Host.buttons, and Host only checks
		// that an active object of the name exists.
		Nodes(mainPanel, "Play", "FreeRoam", "MusicOff", "MusicOn", "Quit");

		GameObject vehiclePanel = Node(canvas, "VehicleSelectionPanel", active: false);
		// Tag searches return active objects only, so this tagged container is found by tag only
		// while its panel is active.
		GameObject racers = Node(vehiclePanel, "RacersVehicles", "RacersVehicles");
		for (int vehicle = 1; vehicle <= CommonFunctionalities.maxVehicleIndex; vehicle++)
			Nodes(Node(racers, CommonFunctionalities.GetVehicleAndDriverName(vehicle), "Vehicle"), "Locker", "Unlocker");
		Nodes(vehiclePanel, "VehicleLeftButton", "VehicleRightButton", "SelectVehicle", "VehicleBack");

		GameObject locationPanel = Node(canvas, "LocationSelectionPanel", active: false);
		GameObject locations = Node(locationPanel, "RaceLocations", "RaceLocations");
		for (int location = 1; location <= CommonFunctionalities.maxLocationIndex; location++)
			Nodes(Node(locations, CommonFunctionalities.GetLocationName(location), "Location"), "Locker", "Unlocker");
		Nodes(locationPanel, "LocationLeftButton", "LocationRightButton", "SelectLocation", "LocationBack");

		GameObject levelPanel = Node(canvas, "LevelSelectionPanel", active: false);
		for (int i = 0; i < LevelPanels.Length; i++)
		{
			// Each location gets an inactive panel that holds its tagged container, which holds
			// Level1 up to LevelN, each with Locker and Unlocker.
			GameObject levels = Node(Node(levelPanel, LevelPanels[i], active: false), LevelContainers[i], LevelContainers[i]);
			for (int level = 1; level <= CommonFunctionalities.finalLevel; level++)
				Nodes(Node(levels, "Level" + level), "Locker", "Unlocker");
		}
		Nodes(levelPanel, "LevelBack");

		GameObject unlockPanel = Node(canvas, "UnlockMessagePanel", active: false);
		Texts(unlockPanel, "UnlockAssetStatusText", "HowToUnlockAssetText");
		Nodes(unlockPanel, "UnlockOk");

		GameObject loading = Node(null, "LoadingCanvas");
		Nodes(loading, "LoadingPanel");
		Texts(loading, "loadingSliderText");
		// The Slider lets show print the slider's value.
		Node(loading, "loadingSlider").AddComponent<Slider>();

		GameObject menuObject = new GameObject("MainMenuScript");
		menuObject.AddComponent<AudioSource>();
		MainMenuScript menu = menuObject.AddComponent<MainMenuScript>();
		// Wire runs after both canvases exist. A component field named after no object takes the
		// component on MainMenuScript's own object, so an AudioSource field of that kind gets the
		// AudioSource added just above.
		Wire(menu);
		// Wire fills no array fields, so these are set here, in child creation order.
		menu.Vehicles = Children(racers);
		menu.Locations = Children(locations);

		// Panel switches happen here around the script calls: Play turns the vehicle panel on
		// before NewGame runs, so a tag search made during that call can find RacersVehicles.
		Host.buttons = new Dictionary<string, Action>
		{
			{ "Play", () => { mainPanel.SetActive(false); vehiclePanel.SetActive(true); menu.NewGame(); } },
			{ "VehicleLeftButton", () => menu.VehicleLeftButtonClick() },
			{ "VehicleRightButton", () => menu.VehicleRightButtonClick() },
			{ "VehicleBack", () => { menu.VehilceBackButtonClick(); vehiclePanel.SetActive(false); mainPanel.SetActive(true); } },
			{ "SelectVehicle", () => menu.SelectVehicleButton() },
			{ "LocationLeftButton", () => menu.LocationLeftButtonClick() },
			{ "LocationRightButton", () => menu.LocationRightButtonClick() },
			{ "LocationBack", () => { locationPanel.SetActive(false); vehiclePanel.SetActive(true); menu.LocationBackButtonClick(); } },
			{ "SelectLocation", () => menu.SelectLocationButton() },
			{ "LevelBack", () => { levelPanel.SetActive(false); locationPanel.SetActive(true); menu.LevelBackButtonClick(); } },
			{ "UnlockOk", () => { unlockPanel.SetActive(false); menu.PlayButtonSound(); } },
			{ "FreeRoam", () => menu.FreeRoamButton() },
			{ "MusicOff", () => { menu.StopBGMusic(); menu.PlayButtonSound(); } },
			{ "MusicOn", () => { menu.PlayButtonSound(); menu.PlayBGMusic(); } },
			{ "Quit", () => menu.QuitGame() },
		};
		for (int level = 1; level <= CommonFunctionalities.finalLevel; level++)
		{
			// A copy is made on each pass because the loop variable is one variable shared by
			// every lambda; without it each Level button would pass finalLevel + 1.
			int id = level;
			Host.buttons.Add("Level" + id, () => menu.LoadLevelButton(id));
		}
	}

	/// <summary>Every level: which one is RuntimeAssetsManager's selection.</summary>
	static void Level()
	{
		GameObject hud = Node(null, "RCCCanvas");
		Texts(hud, "LocationNameInput_TM", "DriverNameInput_TM", "TextTimeInput_TM", "TotalCheckPointsInput_TM", "RemCheckPointInput_TM", "GameMessage");
		Nodes(hud, "PauseButton_PM", "Steering");
		Nodes(Node(hud, "PauseMenuPanel"), "ResumeButton_PM", "Restart", "MainMenu", "ExitButton_PM");

		GameObject complete = Node(null, "LevelCompleteMenuCanvas");
		Texts(complete, "DriverNameInput_CP", "VehicleNameInput_CP", "LocationNameInput_CP", "CurrentLevelInput_CP", "LocationPointsInput_CP");
		GameObject success = Node(complete, "PanelSuccess", active: false);
		Texts(success, "TextYourTimeInput", "TextTotalTimeInput", "TextPointsInput", "InfoMessageText");
		Nodes(success, "Next");
		GameObject fail = Node(complete, "PanelFail", active: false);
		Texts(fail, "FailedMessageText");
		Nodes(fail, "Restart", "Back");
		GameObject achievements = Node(complete, "PanelAchievements", active: false);
		Texts(achievements, "TextUnlockAssetInput", "TextAchievementNameInput", "TextAchievementMessageInput");
		Nodes(achievements, "ImageAchievements", "Next");
		string[] locationNames = Enumerable.Range(1, CommonFunctionalities.maxLocationIndex).Select(CommonFunctionalities.GetLocationName).ToArray();
		// LevelsAchievement holds one child per location, then LevelNumber.
		Nodes(Node(achievements, "LevelsAchievement", "LevelsAchievement"), locationNames.Append("LevelNumber").ToArray());
		Nodes(Node(achievements, "VehiclesAchievement", "VehiclesAchievement"), Enumerable.Range(1, CommonFunctionalities.maxVehicleIndex).Select(CommonFunctionalities.GetVehicleName).ToArray());
		Nodes(Node(achievements, "LocationsAchievement", "LocationsAchievement"), locationNames);
		Nodes(Node(complete, "PanelCongratsScreens", active: false), "1", "2", "3", "4");
		// Picks LevelsAchievement, VehiclesAchievement and LocationsAchievement, not
		// PanelAchievements or ImageAchievements, whose names end in s, and turns every child of
		// theirs off.
		foreach (Transform image in achievements.GetComponentsInChildren<Transform>().Where(t => t.name.EndsWith("Achievement")).SelectMany(t => t.Cast<Transform>()))
			image.gameObject.SetActive(false);

		GameObject loading = Node(null, "LoadingCanvas");
		Texts(loading, "loadingSliderText");
		Node(loading, "loadingSlider").AddComponent<Slider>();

		// The three checkpoints share one array and one tag. Each CollisionScript gets the array
		// and the HUD's RemCheckPointInput_TM text before Wire, which leaves filled fields alone.
		GameObject[] checkpoints = { Node(null, "startCollider", "CheckPointCollider"), Node(null, "CheckPoint2", "CheckPointCollider"), Node(null, "CheckPoint3", "CheckPointCollider") };
		foreach (GameObject checkpoint in checkpoints)
		{
			checkpoint.AddComponent<AudioSource>();
			CollisionScript collision = checkpoint.AddComponent<CollisionScript>();
			collision.RemCheckPoint = hud.transform.Find("RemCheckPointInput_TM").GetComponent<Text>();
			collision.cpCollidersArray = checkpoints;
			Wire(collision);
		}

		Node(null, "VehicleSpawnPosition", "VehicleSpawnPosition").transform.position = new Vector3(0, 0, 10);
		Node(null, "Obstacle").AddComponent<VehicleCollisionScript>();
		Node(null, "RCC_Camera").AddComponent<RCC_Camera>();
		// The container is inactive, but its children are active themselves, so
		// GetComponentsInChildren below still finds every car controller.
		GameObject prefabs = Node(null, "Vehicles", active: false);
		for (int vehicle = 1; vehicle <= CommonFunctionalities.maxVehicleIndex; vehicle++)
			Node(prefabs, CommonFunctionalities.GetVehicleAndDriverName(vehicle)).AddComponent<RCC_CarControllerV3>();

		GameObject finish = Node(null, "LevelManager");
		finish.AddComponent<AudioSource>();
		LevelManager level = finish.AddComponent<LevelManager>();
		level.selectableVehicles = prefabs.GetComponentsInChildren<RCC_CarControllerV3>();
		Wire(level);

		// Read after Wire, which fills PauseMenuPanel with the first object of that name.
		GameObject pauseMenu = level.PauseMenuPanel;
		// Restart and Next each name two objects: Restart is on the pause and fail panels, and
		// Next is on the success and achievements panels. Either click works while either of its
		// objects is active.
		Host.buttons = new Dictionary<string, Action>
		{
			{ "PauseButton_PM", () => { pauseMenu.SetActive(true); level.PauseButton_PM.SetActive(false); level.PauseLevelButton(); } },
			{ "ResumeButton_PM", () => { level.ResumeButton(); pauseMenu.SetActive(false); level.PauseButton_PM.SetActive(true); } },
			{ "Restart", () => level.RestartLevel() },
			{ "MainMenu", () => level.BackToMainMenuButton_OK() },
			{ "ExitButton_PM", () => level.ExitButton_OK() },
			{ "Steering", () => level.ToggleSteeringWheel() },
			{ "Next", () => level.NextButton() },
			{ "Back", () => level.BackButton() },
		};
	}

	/// <summary>Free roam: the scene reset, the car-AI containers and one object for each effect script.</summary>
	static void FreeRoam()
	{
		Node(null, "RCC_ResetScene").AddComponent<RCC_ResetScene>();

		GameObject waypoints = Node(null, "Waypoints");
		RCC_AIWaypointsContainer waypointsContainer = waypoints.AddComponent<RCC_AIWaypointsContainer>();
		// Corners of a 100 by 100 square in path order, which become Waypoint1 to Waypoint4.
		Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(0, 0, 100), new Vector3(100, 0, 100), new Vector3(100, 0, 0) };
		for (int i = 0; i < corners.Length; i++)
		{
			GameObject waypoint = Node(waypoints, "Waypoint" + (i + 1));
			waypoint.transform.position = corners[i];
			waypointsContainer.waypoints.Add(waypoint.transform);
		}

		GameObject zones = Node(null, "BrakeZones");
		RCC_AIBrakeZonesContainer zonesContainer = zones.AddComponent<RCC_AIBrakeZonesContainer>();
		for (int i = 0; i < 2; i++)
		{
			GameObject zone = Node(zones, "BrakeZone" + (i + 1));
			zone.AddComponent<RCC_AIBrakeZone>();
			// The first zone is 10 by 5 by 20 at (0, 0, 100); the second is 10 by 5 by 30 at (100,
			// 0, 100), turned 90 degrees about y.
			zone.AddComponent<BoxCollider>().size = new Vector3(10, 5, 20 + 10 * i);
			zone.transform.position = corners[i + 1];
			zone.transform.eulerAngles = new Vector3(0, 90 * i, 0);
			zonesContainer.brakeZones.Add(zone.transform);
		}

		Node(null, "AutoRotate").AddComponent<CFX2_AutoRotate>();

		GameObject effects = Node(null, "Effects");
		effects.AddComponent<CFX_AutodestructWhenNoChildren>();
		GameObject explosion = Node(effects, "Explosion");
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<CFX_AutoDestructShuriken>();
		// Once playing, both systems emit for 1 s, but Sparks' particles live 2 s, so Sparks stays
		// alive until about 3 s while Explosion's own particles end near 2 s.
		Node(explosion, "Sparks").AddComponent<ParticleSystem>().lifetime = 2;

		GameObject smoke = Node(null, "Smoke");
		smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;

		Node(null, "RandomDir").AddComponent<CFX_Demo_RandomDir>();

		GameObject camera = Node(null, "DemoCamera");
		camera.transform.position = new Vector3(0, 5, -10);
		camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Node(null, "CameraCenter").transform;

		GameObject fixedEffect = Node(null, "ThreadFix");
		fixedEffect.AddComponent<ParticleSystem>();
		Node(fixedEffect, "ThreadFixChild").AddComponent<ParticleSystem>();
		fixedEffect.AddComponent<CFX_ShurikenThreadFix>();

		// An empty table still replaces the old one, so Host reports the scene change.
		Host.buttons = new Dictionary<string, Action>();
	}

	static void PracticeMenu()
	{
		MainMenuPracticeScript practice = Node(null, "MainMenuPracticeScript").AddComponent<MainMenuPracticeScript>();
		// Play and Quit are roots here; they share their names with main-menu buttons but have
		// their own actions below.
		Nodes(null, "Play", "Quit");
		Host.buttons = new Dictionary<string, Action>
		{
			{ "Play", () => practice.PlayGame() },
			{ "Quit", () => practice.QuitGame() },
		};
	}

	static void PracticeTrack()
	{
		Text timer = Node(null, "Timer").AddComponent<Text>();
		Node(null, "StartCollider").AddComponent<TempScript>().timer = timer;
		// The start and finish colliders write to the same timer Text.
		Node(null, "FinishCollider").AddComponent<TempScript>().timer = timer;
		Host.buttons = new Dictionary<string, Action>();
	}

	/// <summary>
	/// Activity is set while the node is still a root, so parenting it under an inactive parent
	/// afterwards lowers activeInHierarchy without any SetActive call.
	/// </summary>
	static GameObject Node(GameObject parent, string name, string tag = "Untagged", bool active = true)
	{
		GameObject node = new GameObject(name) { tag = tag };
		node.SetActive(active);
		if (parent != null)
			node.transform.parent = parent.transform;
		return node;
	}

	static void Nodes(GameObject parent, params string[] names)
	{
		foreach (string name in names)
			Node(parent, name);
	}

	static void Texts(GameObject parent, params string[] names)
	{
		foreach (string name in names)
			Node(parent, name).AddComponent<Text>();
	}

	static GameObject[] Children(GameObject parent)
	{
		return parent.transform.Cast<Transform>().Select(child => child.gameObject).ToArray();
	}

	/// <summary>
	/// Fills the script's empty public fields as the scene file would: an AudioClip of the field's
	/// name, the object named after the field, or that object's component (the script's own object's
	/// when none is named so).
	/// </summary>
	static void Wire(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Fields that are already set are kept, so assignments made before Wire survive.
			if (field.GetValue(script) != null)
				continue;
			// The first object of that name in creation order, active or not, from any loaded
			// scene.
			GameObject named = Engine.Objects.FirstOrDefault(o => o.name == field.Name);
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip(field.Name));
			else if (field.FieldType == typeof(GameObject))
				field.SetValue(script, named);
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(script, typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(field.FieldType).Invoke(named ?? script.gameObject, null));
		}
	}
}
