/*
 * Runs one race level. When the scene starts it reads the chosen location, vehicle and level from
 * RuntimeAssetsManager, then each frame StartLevel moves through a spawn delay, a start countdown,
 * the timed race and a fail or success ending. The race ends when the vehicle body collider enters
 * this object's trigger, and the CheckPointCollider-tagged objects still present decide the
 * outcome: any left means a missed checkpoint, none means success with points and possible unlocks
 * through CommonFunctionalities. The outcome is passed through flags on
 * RuntimeAssetsManager.objRAManagerControl, which both StartLevel and the trigger read and write.
 * Unlock messages queue in a list that NextButton pages through before it returns to the main
 * menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class LevelManager : MonoBehaviour
{

	/// <summary>
	/// Selected location and vehicle indices are 1-based: SpawnVehicle subtracts one to index
	/// selectableVehicles, and the unlock rules treat location 1 as a special case.
	/// </summary>
	private int selectedVehicleIndex;
	private string selectedLocationName, selectedVehicleName = string.Empty;
	private int selectedLocationIndex;
	private int selectedLocationPoints;
	private int selectedLevelId;
	private int totalPoints;

	public List<GameObject> totalAchievements = new List<GameObject>();

	public GameObject LevelCompleteMenuCanvas, LoadingCanvas, ImageAchievements;

	public GameObject PanelSuccess;
	public Text TextTotalTimeInput, TextYourTimeInput, TextPointsInput;

	public GameObject PanelFail;

	public GameObject PanelAchievements;

	public GameObject PanelCongratsScreens;

	public Text TextAchievementNameInput, TextAchievementMessageInput;

	public Text TextUnlockAssetInput;


	public Text GameMessage, FailedMessageText, InfoMessageText;

	public GameObject PauseButton_PM;
	public GameObject PauseMenuPanel;
	public GameObject ResumeButton_PM, ExitButton_PM;

	public Text loadingSliderText;
	public Slider loadingSlider;

	public Text TextTimeInput_TM, TotalCheckPointsInput_TM, RemCheckPointInput_TM,
	LocationNameInput_TM, DriverNameInput_TM;
	

	public Text DriverNameInput_CP, VehicleNameInput_CP, LocationNameInput_CP, CurrentLevelInput_CP, LocationPointsInput_CP;

	public RCC_CarControllerV3 [] selectableVehicles;
	private GameObject newVehicle;

	private bool isNextLevel, isNextVehicle, isNextLocation;
	private bool isSuccess, isFail, isAchievement;
	public int achievementsCount;

	private bool isSpawn;
	/// <summary>
	/// Copy of the starting level time, kept for the results panel while levelTime counts down.
	/// </summary>
	private float totalTime;
	/// <summary>
	/// Seconds spent in the race phase, added to only while the race clock runs.
	/// </summary>
	private float playerTime;
	private float levelTime;
	/// <summary>
	/// Phase timers that StartLevel reads in order: spawnTime first, then startTime, both set in
	/// Awake.
	/// </summary>
	private float spawnTime;
	private float startTime;

	public GameObject RCCCanvas;

	/// <summary>
	/// Three-second delays, set in Awake, between the end of the race and showing the result
	/// panels.
	/// </summary>
	private float successCountdownTimer;
	private float failureCountdownTimer;

	private bool isFinished;
	private int collisionCount;
	private int points;

	private bool isGamePaused;

	/// <summary>
	/// Unlock messages in the order earned; NextButton shows one per press, with tempAchCount as
	/// the cursor, and picks a display by finding LEVEL, VEHICLE or LOCATION in the text.
	/// </summary>
	private List<string> achievements = new List<string>();
	private string levelAchievement, locationAchievement, vehicleAchievement;
	private GameObject[] cpColliders;

	public AudioSource objAudioSource;
	public AudioClip ACStartTimeCountdown, ACButtonMusic, ACLevelFailMusic, ACLevelSuccessMusic, AC10SecRemMusic;

	/// <summary>
	/// Shared by the fail and success endings so that each plays its music only once.
	/// </summary>
	private bool isSoundPlaying;
	private bool is10SecRemSoundPlaying;
	private bool isStartTimeSoundPlaying;

	private bool isTimeUp;
	private bool isFinalLevelUnlocked;
	/// <summary>
	/// Index of the next achievement message NextButton will show.
	/// </summary>
	private int tempAchCount;

	public void Awake()
	{
		// Clears failure flags left on the shared manager by an earlier level, because StartLevel
		// enters its failure branch as soon as isLevelFail is true.
		RuntimeAssetsManager.objRAManagerControl.isLevelFail = false;
		RuntimeAssetsManager.objRAManagerControl.isVehicleDestroyed = false; 
		RuntimeAssetsManager.objRAManagerControl.isCpMissed = false;

		selectedLocationName = RuntimeAssetsManager.objRAManagerControl.selectedLocationName;
		selectedLocationIndex = RuntimeAssetsManager.objRAManagerControl.selectedLocationIndex;
		selectedVehicleName = RuntimeAssetsManager.objRAManagerControl.selectedVehicleName;
		selectedVehicleIndex = RuntimeAssetsManager.objRAManagerControl.selectedVehicleIndex;
		selectedLevelId = RuntimeAssetsManager.objRAManagerControl.selectedlevelId;
		selectedLocationPoints = CommonFunctionalities.GetLocationPoints(selectedLocationIndex);
		levelTime = CommonFunctionalities.GetLevelTimming(selectedLocationIndex, selectedLevelId);

		// A second time is looked up with the vehicle index in the location slot. When the vehicle
		// index is below the location index and that time is longer, it replaces levelTime.
		// Example: location 3, vehicle 2, times 60 and 75 give levelTime 75.
		int tempLevelTime = CommonFunctionalities.GetLevelTimming(selectedVehicleIndex, selectedLevelId);

        if (selectedVehicleIndex < selectedLocationIndex && tempLevelTime > levelTime)
        {
            levelTime = tempLevelTime;
        }



		
		isTimeUp = false;

		objAudioSource.playOnAwake = false;

		RCCCanvas.SetActive(true);

		LevelCompleteMenuCanvas.SetActive(false);
		LoadingCanvas.SetActive(false);
		PauseMenuPanel.SetActive(false);

		achievementsCount = 0;

		// Two seconds of spawning, then a countdown from 3 down to -1, so the race clock starts
		// about five seconds after the scene loads.
		spawnTime = 2f;
		startTime = 3f;
		failureCountdownTimer = 3f;
		successCountdownTimer = 3f;

		// Stored before levelTime begins counting down, for the total time on the success panel.
		totalTime = levelTime;
		isFinished = false;
		achievementsCount = 0;
		collisionCount = 0;

		isGamePaused = false;
		isSoundPlaying = false;
		is10SecRemSoundPlaying = false;
		isStartTimeSoundPlaying = false;

		LocationNameInput_TM.text = CommonFunctionalities.GetLocationName(selectedLocationIndex) + "-" + selectedLevelId;
		DriverNameInput_TM.text = CommonFunctionalities.GetDriverName(selectedVehicleIndex);

		// Only the starting checkpoint count is shown here; the trigger handler looks the
		// colliders up again when the level ends.
		GameObject[] tempCPColliders = GameObject.FindGameObjectsWithTag ("CheckPointCollider");
		TotalCheckPointsInput_TM.text = tempCPColliders.Length.ToString();

	}

	public void Update()
	{
		// While paused, the time scale and global volume are forced to zero every frame; only
		// ResumeButton restores them.
		if (isGamePaused == true)
		{
			isGamePaused = true;
			AudioListener.volume = 0;
			Time.timeScale = 0;
		}

		// StartLevel still runs while paused, but with Time.timeScale at zero Time.deltaTime is
		// zero, so no timer advances.
		StartLevel();
		
	}

	/// <summary>
	/// Per-frame state machine in which the first matching branch wins: spawn while spawnTime is
	/// positive, count down while startTime is above -1, run the race until isFinished, then play
	/// the success sequence if isLevelSuccess was set.
	/// </summary>
	private void StartLevel()
	{
		// Running out of time is caught here, before the phase branches. It sets the shared fail
		// flag and isTimeUp so the failure message can report a timeout. The check also fires at
		// once if the time read in Awake is below one.
		if (levelTime < 1 && RuntimeAssetsManager.objRAManagerControl.isLevelFail == false)
		{
			RuntimeAssetsManager.objRAManagerControl.isLevelFail = true;
			isTimeUp = true;
		}

		if (spawnTime > 0)
		{
			// SpawnVehicle is called on every frame of the spawn phase, but it only instantiates
			// while isSpawn is still false.
			SpawnVehicle();
			spawnTime -= Time.deltaTime;
		}
		else if (startTime > -1)
		{
			// The engine starts, but canControl stays false until the race branch, so the car
			// cannot be driven during the countdown.
			newVehicle.GetComponent<RCC_CarControllerV3>().engineRunning = true;

			if (!isStartTimeSoundPlaying)
			{
				objAudioSource.PlayOneShot(ACStartTimeCountdown, 0.7f);
				isStartTimeSoundPlaying = true;
			}

			startTime -= Time.deltaTime;
			TextTimeInput_TM.color = Color.white;
			TextTimeInput_TM.fontSize = 65;

			// Whole seconds show while startTime is at least 1, so 2.4 shows 2. Between 0 and 1
			// the last digit stays on screen, and below 0 the clock shows 000 until startTime
			// passes -1.
			if (startTime >= 1)
			{

				TextTimeInput_TM.text = Math.Round(startTime).ToString();
			}
			else if (startTime < 0)
			{
				TextTimeInput_TM.fontSize = 40;
				TextTimeInput_TM.text = "000";
			}
		}
		else if (!isFinished)
		{
			// The race runs only after a vehicle has spawned. Once the trigger or the timeout
			// check sets the shared fail flag, control moves to the failure branch instead.
			if (levelTime > 0 && isSpawn && !RuntimeAssetsManager.objRAManagerControl.isLevelFail)
			{
				newVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
				levelTime -= Time.deltaTime;

				TextTimeInput_TM.text = Math.Round(levelTime).ToString();
				TextTimeInput_TM.color = Color.green;
				playerTime += Time.deltaTime;

				// The warning sound plays once, when fewer than 16 seconds remain, tracked by
				// is10SecRemSoundPlaying.
				if (levelTime < 16f && levelTime>0)
				{
					if (!is10SecRemSoundPlaying)
					{
						objAudioSource.PlayOneShot(AC10SecRemMusic, 4f);
						is10SecRemSoundPlaying = true;
					}

					TextTimeInput_TM.color = Color.white;
					TextTimeInput_TM.fontSize = 55;
				}
			}
			else if (RuntimeAssetsManager.objRAManagerControl.isLevelFail)
			{
				newVehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
				newVehicle.GetComponent<RCC_CarControllerV3>().engineRunning = false;
				GameMessage.text = string.Empty;

				// During the first second of the three-second failure delay, any warning sound
				// still playing is stopped.
				if (failureCountdownTimer > 2f)
				{
					if (is10SecRemSoundPlaying)
					{
						objAudioSource.Stop();
						is10SecRemSoundPlaying = false;
					}
				}

				if (failureCountdownTimer > 0)
				{
					if (!isSoundPlaying)
					{
						objAudioSource.PlayOneShot(ACLevelFailMusic, 0.7f);
						isSoundPlaying = true;
					}

					failureCountdownTimer -= Time.deltaTime;
					TextTimeInput_TM.enabled = false;
				}
				else if (failureCountdownTimer < 0)
				{
					// Setting isFinished first means levelFail is reached only once. The message
					// depends on which flag caused the failure, checked in the order timeout,
					// missed checkpoint, destroyed vehicle.
					isFinished = true;
					if (RuntimeAssetsManager.objRAManagerControl.isLevelFail == true && isTimeUp)
					{
						FailedMessageText.text = "TIME OUT - Complete level in the given time to unlock next level.";
					}
					else if (RuntimeAssetsManager.objRAManagerControl.isLevelFail == true && RuntimeAssetsManager.objRAManagerControl.isCpMissed == true)
					{
						FailedMessageText.text = "You have missed the previous checkpoint.Try to follow the Race Track.";
					}
					else if (RuntimeAssetsManager.objRAManagerControl.isLevelFail == true && RuntimeAssetsManager.objRAManagerControl.isVehicleDestroyed == true)
					{
						FailedMessageText.text = "Vehicle Destroyed.";

						if (is10SecRemSoundPlaying)
						{
							objAudioSource.Stop();
							is10SecRemSoundPlaying = false;
						}
					}

					
					levelFail();
				}
			}
		}
		else if (RuntimeAssetsManager.objRAManagerControl.isLevelSuccess)
		{
			// isFinished is already true here because OnTriggerEnter set it, so this branch runs
			// after a success until the delay ends.
			if (successCountdownTimer > 0)
			{
				if (!isSoundPlaying)
				{
					objAudioSource.Stop();
					objAudioSource.PlayOneShot(ACLevelSuccessMusic, 0.7f);
					isSoundPlaying = true;
				}

				successCountdownTimer -= Time.deltaTime;
			}
			else
			{
				LevelCompleteMenuCanvas.SetActive(true);
				PanelSuccess.SetActive(true);

				if (isFinalLevelUnlocked == true)
				{
					PanelCongratsScreens.SetActive(true);
					CongratsScreens();
				}

				RCCCanvas.SetActive(false);
				PanelFail.SetActive(false);
				PanelAchievements.SetActive(false);
				isFinished = true;
				// Clearing the flag keeps this branch from running again on later frames.
				RuntimeAssetsManager.objRAManagerControl.isLevelSuccess = false;
			}


			newVehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
			newVehicle.GetComponent<RCC_CarControllerV3>().engineRunning = false;
		}
	}

	/// <summary>
	/// Instantiates the chosen vehicle prefab one unit above the object tagged
	/// VehicleSpawnPosition, but only when CommonFunctionalities reports the vehicle as available.
	/// Otherwise nothing spawns, isSpawn stays false and the spawn is tried again next frame. The
	/// new car starts without control, and the RCC camera is pointed at it when one exists.
	/// </summary>
	private void SpawnVehicle()
	{
		RCC_CarControllerV3 selectedVehicle = null;

		if (!isSpawn)
		{
			RCC_Settings.instance.useSteeringWheelForSteering = false;

			Vector3 tempSpawnPos = GameObject.FindGameObjectWithTag("VehicleSpawnPosition").transform.position;
			Quaternion tempSpawnRot = GameObject.FindGameObjectWithTag("VehicleSpawnPosition").transform.rotation;

			if (CommonFunctionalities.GetVehicleStatus(selectedVehicleIndex) == true)
			{
				// selectedVehicleIndex is 1-based, so vehicle 1 maps to element 0.
				int tempVehicleIndex = selectedVehicleIndex-1;
				selectedVehicle = selectableVehicles[tempVehicleIndex];
			}
			
			if (selectedVehicle != null)
			{
				isSpawn = true;

				newVehicle = (GameObject)Instantiate(selectedVehicle.gameObject, tempSpawnPos + Vector3.up, tempSpawnRot);
				newVehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
				newVehicle.GetComponent<RCC_CarControllerV3>().engineRunning = true;

				if (FindObjectOfType<RCC_Camera>())
				{
					FindObjectOfType<RCC_Camera>().SetPlayerCar(newVehicle);
				}
			}

		}
	}

	/// <summary>
	/// Ends the level when the vehicle body collider enters this object's trigger while the car is
	/// controllable. Only the entry that brings collisionCount to one acts, and entries made while
	/// control is off are not counted.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("TriggerEnter");
		Debug.Log("Collider Name : " + other.name);
		if (other.name == "Vehicle_Body_Collider(Clone)" && newVehicle.GetComponent<RCC_CarControllerV3>().canControl)
			collisionCount++;
		if (other.name == "Vehicle_Body_Collider(Clone)" && collisionCount == 1 && newVehicle.GetComponent<RCC_CarControllerV3>().canControl)
		{
			// Any object still tagged CheckPointCollider counts as a checkpoint not yet passed:
			// one or more means failure, none means success.
			cpColliders = GameObject.FindGameObjectsWithTag("CheckPointCollider");

			if (cpColliders.Length > 0)
			{
				Debug.Log("Message : You have missed a checkpoint.");
				RuntimeAssetsManager.objRAManagerControl.isLevelFail = true;
				RuntimeAssetsManager.objRAManagerControl.isCpMissed = true;
				// Resetting the count lets a later entry act again.
				collisionCount = 0;
			}
			else if (cpColliders.Length == 0)
			{
				RuntimeAssetsManager.objRAManagerControl.isLevelSuccess = true;
				RemCheckPointInput_TM.text = cpColliders.Length.ToString();
				Debug.Log("Check Points Colliders length: " + cpColliders.Length);
				newVehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
				newVehicle.GetComponent<RCC_CarControllerV3>().engineRunning = false;
				isFinished = true;

				totalAchievements.Clear();

				// Times are rounded to whole seconds and shown as TimeSpan text, so 83.6 seconds
				// becomes 00:01:24.
				int tempPlayerTime = (int)Math.Round(playerTime);
				TimeSpan playerTimeSpan = TimeSpan.FromSeconds(tempPlayerTime);
				TextYourTimeInput.text = playerTimeSpan.ToString();

				int tempTotalTime = (int)Math.Round(totalTime);
				TimeSpan timeSpan = TimeSpan.FromSeconds(tempTotalTime);
				TextTotalTimeInput.text = timeSpan.ToString();

				// Ten points per remaining second, rounded: 23.6 seconds left gives 24 × 10 = 240.
				points = (int)Math.Round(levelTime) * 10;
				TextPointsInput.text = points.ToString();

				GameControl.Control.UpdatePoints(selectedLocationIndex, points);
				PopulateCommonPanel();
				PanelFail.SetActive(false);
				PanelAchievements.SetActive(false);

				int currentLocationIndex = selectedLocationIndex;
				int nextLocationIndex = selectedLocationIndex+1;
				int currentVehicleIndex = selectedVehicleIndex;
				// Clamped so that vehicle 1 gives 1 rather than 0.
				int prevVehicleIndex = selectedVehicleIndex-1;
				if (prevVehicleIndex <= 0)
				{
					prevVehicleIndex = 1;
				}
				int nextVehicleIndex = selectedVehicleIndex+1;


				// Below the final level, a win can unlock the next level of this location. On the
				// final level it can unlock the next location and a new vehicle.
				if (selectedLevelId < CommonFunctionalities.finalLevel)
				{
					int nextLevel = selectedLevelId + 1;
					bool isNextLevelAllowed = false;

					if (CommonFunctionalities.GetLevelStatus(selectedLocationName, nextLevel) == false)
					{

						// Unlock rule: in location 1, vehicle 1 or 2 qualifies; elsewhere the
						// vehicle index must be one above the location index, so location 3 needs
						// vehicle 4. Otherwise the panel names the vehicle that would qualify.
						if (currentLocationIndex == 1)
						{
							if (currentVehicleIndex == 1 || currentVehicleIndex == 2)
							{
								isNextLevelAllowed = true;
							}
						}
						else
						{
							int tempCurrLIndex = (currentLocationIndex + 1);
							if (tempCurrLIndex == currentVehicleIndex)
							{
								isNextLevelAllowed = true;
							}
						}

						if (isNextLevelAllowed == true)
						{
							CommonFunctionalities.UnlockNextLevel(selectedLocationName, nextLevel);
							// The message contains the word LEVEL, which NextButton matches to
							// choose what to display.
							levelAchievement = "NEW LEVEL UNLOCKED : LEVEL " + nextLevel;
							TextAchievementNameInput.text = nextLevel.ToString();
							achievements.Add(levelAchievement);
							achievementsCount++;
							isNextLevel = true;
						}
						else
						{
							int tempCLIndex = (currentLocationIndex + 1);
							string tempVehicleReqdName = CommonFunctionalities.GetVehicleName(tempCLIndex);
							Debug.Log(tempVehicleReqdName + " Vehicle is required to unlock next level.");

							InfoMessageText.text = "Complete this level with \"" + tempVehicleReqdName.ToUpper() + "\" to unlock next level.";
							InfoMessageText.enabled = true;

						}
					}
				}
				else if (selectedLevelId == CommonFunctionalities.finalLevel)
				{
					bool isLocationAllowed = false;

					if (nextLocationIndex <= CommonFunctionalities.maxLocationIndex)
					{
						if (CommonFunctionalities.GetLocationStatus(nextLocationIndex) == false)
						{
							if (currentLocationIndex == 1)
							{
								if (currentVehicleIndex == 1 || currentVehicleIndex == 2)
								{
									isLocationAllowed = true;
								}
							}
							else if (currentLocationIndex != 1 && currentLocationIndex == prevVehicleIndex)
							{
								isLocationAllowed = true;
							}

							if (isLocationAllowed == true)
							{
								// isFinalLevelUnlocked makes the success branch show this
								// location's congratulations screen.
								RuntimeAssetsManager.objRAManagerControl.isNewLocationUnlocked = true;
								isFinalLevelUnlocked = true;
								CommonFunctionalities.UnlockNextLocation(nextLocationIndex);
								locationAchievement = "NEW LOCATION UNLOCKED : " + CommonFunctionalities.GetLocationName(nextLocationIndex).ToUpper();
								achievements.Add(locationAchievement);
								achievementsCount++;
								isNextLocation = true;
								isLocationAllowed = false;
							}
							else
							{
								string tempVehicleReqdName = CommonFunctionalities.GetVehicleName(currentLocationIndex + 1);
								Debug.Log(tempVehicleReqdName + " Vehicle is required to unlock next Location.");

								InfoMessageText.text = "Complete this level with \"" + tempVehicleReqdName.ToUpper() + "\" to unlock next Location.";
								InfoMessageText.enabled = true;
							}
						}

					}
					else if (selectedLocationIndex == CommonFunctionalities.maxLocationIndex)
					{
						isFinalLevelUnlocked = true;
					}
					else
					{
						Debug.Log("Congratulations : Your have unlocked all locations");
					}


					if (nextVehicleIndex <= CommonFunctionalities.maxVehicleIndex)
					{
						int tempNextVehicleIndex = 0;
						bool isVehicleUnlockingAllowed = false;

						// Vehicle rule: in location 1, vehicle 1 or 2 unlocks vehicle 3. Elsewhere
						// the qualifying vehicle unlocks the vehicle two above the location, so
						// location 2 with vehicle 3 unlocks vehicle 4.
						if (currentLocationIndex == 1)
						{
							if (currentVehicleIndex == 1)
							{
								tempNextVehicleIndex = (currentVehicleIndex + 2);
								isVehicleUnlockingAllowed = true;
							}
							else if (currentVehicleIndex == 2)
							{
								tempNextVehicleIndex = (currentVehicleIndex + 1);
								isVehicleUnlockingAllowed = true;
							}
						}
						else if (currentLocationIndex != 1 && currentLocationIndex == prevVehicleIndex)
						{
							tempNextVehicleIndex = (nextLocationIndex + 1);
							isVehicleUnlockingAllowed = true;
						}

						if (isVehicleUnlockingAllowed == true)
						{
							CommonFunctionalities.UnlockNextVehicle(tempNextVehicleIndex);
							vehicleAchievement = "NEW VEHICLE UNLOCKED : " + CommonFunctionalities.GetVehicleName(tempNextVehicleIndex);
							achievements.Add(vehicleAchievement);
							achievementsCount++;
							isNextVehicle = true;
						}
					}
					else
					{
						Debug.Log("Congratulations : Your have unlocked all Vehicles");
					}


				}
			}
		}
	}

	/// <summary>
	/// Hides every child of PanelCongratsScreens and shows the one named after the location index,
	/// such as child 2 for location 2. It then clears isFinalLevelUnlocked so the screen is
	/// requested only once.
	/// </summary>
	public void CongratsScreens()
	{

		if (PanelCongratsScreens != null)
		{
			foreach (Transform LocationChild in PanelCongratsScreens.transform)
			{
				LocationChild.gameObject.SetActive(false);
			}

			PanelCongratsScreens.transform.Find(selectedLocationIndex.ToString()).gameObject.SetActive(true);
		}
		else
		{
			Debug.Log("Cannot find Congrats Screens");
		}
	
		
		isFinalLevelUnlocked = false;
	}

	/// <summary>
	/// Stops the vehicle and replaces the race HUD with the fail panel and the common level
	/// details.
	/// </summary>
	public void levelFail()
	{
		newVehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
		newVehicle.GetComponent<RCC_CarControllerV3>().engineRunning = false;

		LevelCompleteMenuCanvas.SetActive(true);
		PanelFail.SetActive(true);
		PanelSuccess.SetActive(false);
		PanelAchievements.SetActive(false);
		RCCCanvas.SetActive(false);

		PopulateCommonPanel();
	}

	/// <summary>
	/// Only raises the flag; Update applies the pause on the next frame.
	/// </summary>
	public void PauseLevelButton()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		Debug.Log("Game paused");
		isGamePaused = true;


	}

	public void ResumeButton()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		Debug.Log("Resume Button");

		// Time scale and volume are restored only when the game is paused. Both are global and
		// carry over into scenes loaded afterwards.
		if (isGamePaused == true)
		{
			isGamePaused = false;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}
	}

	public void RestartLevel()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);

		// Loads the scene whose name is the location name followed by the level id. It then
		// resumes so the global time scale and volume are not left at zero.
		StartCoroutine(RestartLevel(selectedLocationName, selectedLevelId));
		ResumeButton();
	}

	public void BackToMainMenuButton_OK()
	{
		// Marking the level finished keeps the race and failure branches of StartLevel from
		// running while the menu loads.
		isFinished = true;
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		LevelCompleteMenuCanvas.SetActive(false);
		StartCoroutine(LoadMainMenu());
			ResumeButton();
	}

	public void ExitButton_OK()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		Debug.Log("Exit");
		Application.Quit();
	}


	public void ToggleSteeringWheel()
	{
		RCC_Settings.instance.useSteeringWheelForSteering = !RCC_Settings.instance.useSteeringWheelForSteering;
	}

	/// <summary>
	/// Each press shows the next queued unlock message and enables the matching achievement object
	/// found by tag. After every message has been shown, the next press loads the main menu.
	/// Example: with two achievements, presses one and two show them and press three leaves.
	/// </summary>
	public void NextButton()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		PanelSuccess.SetActive(false);
		InfoMessageText.enabled = false;

		if (achievementsCount > 0)
		{
			PanelAchievements.SetActive(true);
		}

		if ((tempAchCount <= achievementsCount-1) && (achievementsCount > 0))
		{
			string tempAchMessage = achievements[tempAchCount];

			if (tempAchMessage.Contains("LEVEL"))
			{
				GameObject levelObj = GameObject.FindGameObjectWithTag("LevelsAchievement");

				if (levelObj != null)
				{
					foreach (Transform LocationChild in levelObj.transform)
					{
						LocationChild.gameObject.SetActive(false);
					}

					string tempSelectedLocationName = CommonFunctionalities.GetLocationName(selectedLocationIndex);

					levelObj.transform.Find(tempSelectedLocationName).gameObject.SetActive(true);
					levelObj.transform.Find("LevelNumber").gameObject.SetActive(true);
				}
				else
				{
					Debug.Log("Cannot find level achievements");
				}

			}

			if (tempAchMessage.Contains("VEHICLE"))
			{
				GameObject vehicleObj = GameObject.FindGameObjectWithTag("VehiclesAchievement");

				if (vehicleObj != null)
				{
					foreach (Transform VehicleChild in vehicleObj.transform)
					{
						VehicleChild.gameObject.SetActive(false);
					}

					// Mirrors the location-1 vehicle rule: vehicle 1 shows vehicle 3, and any
					// other vehicle shows the next index.
					int selVehicleIndex = 0;
					if (selectedVehicleIndex == 1)
					{
						selVehicleIndex = selectedVehicleIndex + 2;
					}
					else
					{
						selVehicleIndex = selectedVehicleIndex + 1;
					}

					string tempSelVehicleName = CommonFunctionalities.GetVehicleName(selVehicleIndex);

					vehicleObj.transform.Find(tempSelVehicleName).gameObject.SetActive(true);

				}
				else
				{
					Debug.Log("Cannot find Vehicle achievements");
				}


			}

			if (tempAchMessage.Contains("LOCATION"))
			{
				GameObject locationObj = GameObject.FindGameObjectWithTag("LocationsAchievement");

                if (locationObj != null)
                {
                    RuntimeAssetsManager.objRAManagerControl.isNewLocationUnlocked = true;
                    foreach (Transform LocationChild in locationObj.transform)
					{
						LocationChild.gameObject.SetActive(false);
					}
					string tempSelLocationName = CommonFunctionalities.GetLocationName(selectedLocationIndex+=1);
					locationObj.transform.Find(tempSelLocationName).gameObject.SetActive(true);
				}
				else
				{
					Debug.Log("Cannot find Vehicle achievements");
				}
			}



			TextUnlockAssetInput.text = tempAchMessage;
			tempAchCount += 1;

		}
		else
		{
			LevelCompleteMenuCanvas.SetActive(false);
			StartCoroutine(LoadMainMenu());
		}
		
	}

	public void BackButton()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		LevelCompleteMenuCanvas.SetActive(false);
		StartCoroutine(LoadMainMenu());
	}

	public void PlayButtonSound()
	{

		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
	}

	/// <summary>
	/// Fills the shared result panel for both outcomes; on success it runs after UpdatePoints has
	/// been called with the new score.
	/// </summary>
	private void PopulateCommonPanel()
	{
		DriverNameInput_CP.text = CommonFunctionalities.GetDriverName(selectedVehicleIndex);
		VehicleNameInput_CP.text = CommonFunctionalities.GetVehicleName(selectedVehicleIndex);
		LocationNameInput_CP.text = selectedLocationName;
		CurrentLevelInput_CP.text = "Level " + selectedLevelId.ToString();
		LocationPointsInput_CP.text = CommonFunctionalities.GetLocationPoints(selectedLocationIndex).ToString();
	}

	/// <summary>
	/// Clears the shared fail flag, then loads MainMenu asynchronously and updates the loading bar
	/// each frame until the load is done.
	/// </summary>
	IEnumerator LoadMainMenu()
	{
		RuntimeAssetsManager.objRAManagerControl.isLevelFail = false; 
		AsyncOperation operation = SceneManager.LoadSceneAsync("MainMenu");

		LoadingCanvas.SetActive(true);

		while (!operation.isDone)
		{
			// Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
			// maps that to a full bar: 0.45 shows 50%.
			float progress = Mathf.Clamp01(operation.progress / 0.9f);
			loadingSlider.value = progress;
			loadingSliderText.text = (Math.Round(progress * 100f)).ToString() + "%";
			yield return null;
		}
	}

	/// <summary>
	/// Uses the same loading-bar loop as LoadMainMenu for the level scene but leaves the shared
	/// fail flag as it is.
	/// </summary>
	IEnumerator RestartLevel(string location, int levelId)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(location + levelId);

		LoadingCanvas.SetActive(true);

		while (!operation.isDone)
		{
			float progress = Mathf.Clamp01(operation.progress / 0.9f);
			loadingSlider.value = progress;
			loadingSliderText.text = (Math.Round(progress * 100f)).ToString() + "%";

			Debug.Log(operation.progress);

			yield return null;
		}
	}


}
