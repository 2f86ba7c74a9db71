/*
 * Drives a Unity main menu that takes the player from a main panel through vehicle, location and
 * level selection, then loads the chosen level scene asynchronously behind a loading canvas. The
 * indexes vehicleCount and locationCount decide which single entry of Vehicles or Locations is
 * active. The select buttons read that active entry back by tag, check its unlock status through
 * CommonFunctionalities, and store the choice in RuntimeAssetsManager.objRAManagerControl, calling
 * UpdateFile after each change. Awake can reopen level selection directly when a level id is
 * already stored. Lock and unlock icons under tagged scene objects are refreshed from the same
 * status calls as panels change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
	/// <summary>
	/// Only one of these two canvases is meant to be visible; LoadingScene_Co hides the menu panels
	/// and shows LoadingCanvas.
	/// </summary>
	public GameObject MainMenuCanvas, LoadingCanvas;

	public GameObject MainMenuPanel, VehicleSelectionPanel, LocationSelectionPanel, LoadingPanel, LevelSelectionPanel;

	public GameObject UnlockMessagePanel;

	/// <summary>
	/// The two unlock texts are filled in by the select and load handlers whenever the chosen asset
	/// is locked.
	/// </summary>
	public Text UnlockAssetStatusText, HowToUnlockAssetText, loadingSliderText;

	public Slider loadingSlider;

	/// <summary>
	/// SelectedVehicle and SelectedLocation are found by tag when their select button is pressed,
	/// not taken from the carousel index.
	/// </summary>
	GameObject SelectedVehicle, SelectedLocation, SelectedLevel;

	/// <summary>
	/// Index into Vehicles of the one entry shown; the arrow handlers keep it within 0 to Length -
	/// 1 by hiding the arrow at each end.
	/// </summary>
	int vehicleCount;
	public GameObject[] Vehicles;
	public GameObject VehicleRightButton, VehicleLeftButton;

	int locationCount;
	public GameObject[] Locations;
	public GameObject LocationRightButton, LocationLeftButton;

	/// <summary>
	/// One panel per location index, 1 to 4 in the order Gwadar, Abbotabad, Cholistan, JhalMagsi,
	/// as the switch statements below map them.
	/// </summary>
	public GameObject GwadarLevelPanel, AbbotabadLevelPanel, CholistanLevelPanel, JhalMagsiLevelPanel;

	public AudioSource objAudioSource;

	public AudioClip ACBGMusic;        //BGMusic audio clip assigned
	public AudioClip ACButtonMusic;    //Button audio clip assigned
	public AudioClip ACLevelSelectMusic;
	public AudioClip ACLockedAssetsMusic;

	/// <summary>
	/// Guards PlayBGMusic and Start so the background clip is not started again while this flag is
	/// set; StopBGMusic clears it.
	/// </summary>
	bool isBGMusicPlaying;




	private void Awake()
	{
		isBGMusicPlaying = false;

		// Read up front because, in the new-location branch below, ResetLevelLockImages overwrites
		// the stored location index before isNewLocationUnlocked is cleared.
		int selectedLocationIndex = RuntimeAssetsManager.objRAManagerControl.selectedLocationIndex;

		MainMenuCanvas.SetActive (true);
		LoadingCanvas.SetActive (false);

		ResetMainMenuCanvas (1);

		vehicleCount = 0;
		VehicleLeftButton.SetActive(false);
		// Shows only Vehicles[0]; the left arrow is hidden because there is nothing before the
		// first entry.
		VehicleSwap ();



		locationCount = 0;
		LocationLeftButton.SetActive (false);
		LocationSwap ();

		// A stored level id above zero means a level has already been chosen, so the menu opens on
		// level selection instead of the main panel.
		if (RuntimeAssetsManager.objRAManagerControl.selectedlevelId > 0) {
			
			if (RuntimeAssetsManager.objRAManagerControl.isNewLocationUnlocked) {
				// Example: after location 2 with the unlock flag set, newLocationIndex is 3 and
				// its level panel opens if 3 does not exceed maxLocationIndex; otherwise the main
				// panel stays.
				int newLocationIndex = selectedLocationIndex + 1;

				if(newLocationIndex <= CommonFunctionalities.maxLocationIndex) {
					ResetLevelSelectionPanel (newLocationIndex);
				}

				// Cleared only after ResetLevelSelectionPanel, so ResetLevelLockImages still sees
				// the flag and saves the new location as the selection.
				RuntimeAssetsManager.objRAManagerControl.isNewLocationUnlocked = false;

			} else {

				ResetLevelSelectionPanel (selectedLocationIndex);
			}

		}

		objAudioSource.playOnAwake = false;

	}



    // Start is called before the first frame update
    public void Start()
    {
		if (!isBGMusicPlaying) {
			// The 0.5f argument is a volume scale for this clip only; button clicks use 0.7f and
			// locked-asset sounds 1.0f.
			objAudioSource.PlayOneShot (ACBGMusic, 0.5f);
			isBGMusicPlaying = true;
		}
    }
		
	public void FreeRoamButton()
	{
		Debug.Log("Starting Free Roam");
		// LoadingScene_Co appends the level id to the name, so this loads the scene named
		// "DemoCarController0".
		StartCoroutine(LoadingScene_Co("DemoCarController", 0));
	}

	/// <summary>
	/// Puts both carousels back on their first entry and refreshes the vehicle lock icons before
	/// vehicle selection.
	/// </summary>
	public void NewGame()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		ResetVehicle();
		ResetLocation ();
		ResetVehicleLockImages ();
	}


	public void QuitGame()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		Application.Quit ();
	}

	public void PlayButtonSound()
	{
		objAudioSource.PlayOneShot (ACButtonMusic, 0.7f);
	}

	public void StopBGMusic()
	{
		if (isBGMusicPlaying) {
			objAudioSource.Stop ();
			isBGMusicPlaying = false;
		}
	}


	public void PlayBGMusic()
	{
		if (!isBGMusicPlaying) {
			objAudioSource.PlayOneShot (ACBGMusic, 0.5f);
			isBGMusicPlaying = true;
		}
	}



	//====================================================================
	//	Vehicle Selection Methods
	//====================================================================
	public void VehicleRightButtonClick()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		vehicleCount++;
		VehicleSwap ();

		if (vehicleCount > 0) {
			VehicleLeftButton.SetActive (true);
		}
		// With four vehicles the right arrow hides when vehicleCount reaches 3, so a further click
		// cannot step past the array.
		if (vehicleCount == Vehicles.Length - 1) {
			VehicleRightButton.SetActive (false);
		}
	}

	public void VehicleLeftButtonClick()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		vehicleCount--;
		VehicleSwap ();

		// Stepping left from the last entry brings the right arrow back; reaching index 0 hides
		// the left arrow.
		if (vehicleCount < Vehicles.Length - 1) {
			VehicleRightButton.SetActive (true);
		}
		if (vehicleCount == 0) {
			VehicleLeftButton.SetActive (false);
		}
	}

	public void VehilceBackButtonClick()
	{
	}

	public void SelectVehicleButton()
	{
		// FindGameObjectWithTag only returns active objects, so this depends on VehicleSwap having
		// left just the shown vehicle active.
		SelectedVehicle = GameObject.FindGameObjectWithTag ("Vehicle");

		// The name is mapped to the shared vehicle index, which is used both for the unlock check
		// and for what gets saved.
		int selectedVehicleIndex = CommonFunctionalities.GetVehicleIndex (SelectedVehicle.name);
		bool status = CommonFunctionalities.GetVehicleStatus (selectedVehicleIndex);

		if (status) {
			objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
			RuntimeAssetsManager.objRAManagerControl.selectedVehicleName = SelectedVehicle.name;
			RuntimeAssetsManager.objRAManagerControl.selectedVehicleIndex = selectedVehicleIndex;
			// Saves once both the name and the index have been set.
			RuntimeAssetsManager.objRAManagerControl.UpdateFile ();
			VehicleSelectionPanel.SetActive (false);
			LocationSelectionPanel.SetActive (true);

			Debug.Log ("Vehicle : " + SelectedVehicle.name + " is UNLOCK and Selected.");
		} else {
			objAudioSource.PlayOneShot(ACLockedAssetsMusic, 1.0f);
			UnlockMessagePanel.SetActive (true);

			// The hint assumes vehicle N unlocks by completing location N - 2 with vehicle N - 1;
			// for vehicle index 3 it names vehicle 2 and location 1.
			int prevVehicleIndex = selectedVehicleIndex - 1;
			int prevLocationIndex = selectedVehicleIndex - 2;
			string preVehicleName = CommonFunctionalities.GetVehicleName (prevVehicleIndex);
			string preLocationName = CommonFunctionalities.GetLocationName (prevLocationIndex);

			UnlockAssetStatusText.text = "Vehicle is LOCKED";
			HowToUnlockAssetText.text = "Complete all \"" + preLocationName.ToUpper () + "\" levels with \"" + preVehicleName.ToUpper () + "\" to UNLOCK this VEHICLE.";

			Debug.Log ("Vehicle is LOCKED: " + SelectedVehicle.name + " is LOCKED");
		}
		// Location lock icons are refreshed in both branches so the location panel shows current
		// status when it is opened.
		ResetLocationLockImages ();
	}

	/// <summary>
	/// Activates the current entry first, then deactivates every other one, leaving exactly one
	/// entry active; a vehicleCount outside the array throws IndexOutOfRangeException.
	/// </summary>
	void VehicleSwap()
	{
		Vehicles [vehicleCount].SetActive (true);
		for (int i = 0; i < Vehicles.Length; i++) {
			if (i != vehicleCount) {
				Vehicles [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Also shows the right arrow again, which earlier navigation may have hidden at the last
	/// entry.
	/// </summary>
	void ResetVehicle()
	{
		vehicleCount = 0;
		VehicleSwap ();
		VehicleLeftButton.SetActive (false);
		VehicleRightButton.SetActive (true);

	}

	//====================================================================
	//	Location Selection Methods
	//====================================================================

	public void LocationLeftButtonClick()
	{
		// Mirrors VehicleLeftButtonClick for the Locations array and its arrows.
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		locationCount--;
		LocationSwap ();
		if (locationCount < Locations.Length - 1) {
			LocationRightButton.SetActive (true);
		}
		if (locationCount == 0) {
			LocationLeftButton.SetActive (false);
		}
	}

	public void LocationRightButtonClick()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		locationCount++;
		LocationSwap ();
		if (locationCount > 0) {
			LocationLeftButton.SetActive (true);
		}
		if (locationCount == Locations.Length - 1) {
			LocationRightButton.SetActive (false);
		}
	}
	
	public void LocationBackButtonClick()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		// Going back to vehicle selection refreshes the vehicle lock icons; the panel switch
		// itself is not done here.
		ResetVehicleLockImages ();
	}

	public void SelectLocationButton()
	{
		// Same tag lookup as for vehicles, so only the location left active by LocationSwap is
		// found.
		SelectedLocation = GameObject.FindGameObjectWithTag ("Location");

		int selectedLocationIndex = CommonFunctionalities.GetLocationIndex (SelectedLocation.name);
		bool status = CommonFunctionalities.GetLocationStatus (selectedLocationIndex);

		if (status) {
			objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
			RuntimeAssetsManager.objRAManagerControl.selectedLocationName = SelectedLocation.name;
			RuntimeAssetsManager.objRAManagerControl.selectedLocationIndex = selectedLocationIndex;
			RuntimeAssetsManager.objRAManagerControl.UpdateFile ();
			Debug.Log ("Location : " + SelectedLocation.name + " is UNLOCK and Selected.");
			LocationSelectionPanel.SetActive (false);
			LevelSelectionPanel.SetActive (true);


			// All four level panels are hidden first so that only the one matching the index is
			// shown; any index outside 1 to 4 returns to location selection.
			GwadarLevelPanel.SetActive (false);
			AbbotabadLevelPanel.SetActive (false);
			CholistanLevelPanel.SetActive (false);
			JhalMagsiLevelPanel.SetActive (false);

			switch (selectedLocationIndex) {
			case 1:
				GwadarLevelPanel.SetActive (true);
				break;
			case 2:
				AbbotabadLevelPanel.SetActive (true);
				break;
			case 3:
				CholistanLevelPanel.SetActive (true);
				break;
			case 4:
				JhalMagsiLevelPanel.SetActive (true);	
				break;
			default:
				LevelSelectionPanel.SetActive (false);
				LocationSelectionPanel.SetActive (true);
				break;
			}

			// The level panel is already active at this point, which lets ResetLevelLockImages
			// find its tagged container.
			ResetLevelLockImages (selectedLocationIndex);

		} else {
			objAudioSource.PlayOneShot(ACLockedAssetsMusic, 1.0f);
			UnlockMessagePanel.SetActive (true);

			// The hint for location N names vehicle N and location N - 1; for location 3 it asks
			// to complete location 2 with vehicle 3.
			int selectedVehicleIndex = selectedLocationIndex;
			int prevLocationIndex = selectedLocationIndex - 1;
			string preVehicleName = CommonFunctionalities.GetVehicleName (selectedVehicleIndex);
			string preLocationName = CommonFunctionalities.GetLocationName (prevLocationIndex);

			UnlockAssetStatusText.text = "Location is LOCKED";
			HowToUnlockAssetText.text = "Complete all \"" + preLocationName.ToUpper () + "\" levels with \"" + preVehicleName.ToUpper () + "\" to UNLOCK this LOCATION.";

			Debug.Log ("Location : " + SelectedLocation.name + " is LOCKED");
		}
	}

	void LocationSwap()
	{
		Locations[locationCount].SetActive(true);
		for (int i = 0; i < Locations.Length; i++) {
			if (i != locationCount) {
				Locations [i].SetActive (false);
			}
		}
	}

	void ResetLocation()
	{
		locationCount = 0;
		LocationSwap ();
		LocationLeftButton.SetActive (false);
		LocationRightButton.SetActive (true);
	}


	//====================================================================
	//	Level Selection Methods
	//====================================================================
	public void LevelBackButtonClick()
	{
		objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
		// Going back to location selection refreshes the location lock icons.
		ResetLocationLockImages ();
	}

	public	void LoadLevelButton(int levelId)
	{
		string selectedLocationName = RuntimeAssetsManager.objRAManagerControl.selectedLocationName;
		int selectedLocationIndex = RuntimeAssetsManager.objRAManagerControl.selectedLocationIndex;
		string selectedVehicleName = RuntimeAssetsManager.objRAManagerControl.selectedVehicleName;
		int selectedVehicleIndex = RuntimeAssetsManager.objRAManagerControl.selectedVehicleIndex;


		// Stored indexes start at 1, so zero means no vehicle or location has been saved yet, and
		// the click then does nothing at all.
		if (selectedVehicleIndex > 0 && selectedLocationIndex > 0) {

			// Level status is looked up by the saved location name together with the level id.
			bool status = CommonFunctionalities.GetLevelStatus (selectedLocationName, levelId);

			if (status) {
				objAudioSource.PlayOneShot(ACButtonMusic, 0.7f);
				Debug.Log ("Starting Coroutine, Level status : " + status);
				// Saving the level id means the next Awake of this menu sees a value above zero
				// and reopens level selection.
				RuntimeAssetsManager.objRAManagerControl.selectedlevelId = levelId;
				RuntimeAssetsManager.objRAManagerControl.UpdateFile ();

				if (isBGMusicPlaying) {
					// Stop halts everything on this AudioSource, including the button click
					// started just above.
					objAudioSource.Stop ();
				}

				StartCoroutine (LoadingScene_Co (selectedLocationName, levelId));
			} 
			else {
				objAudioSource.PlayOneShot(ACLockedAssetsMusic, 1.0f);
				UnlockMessagePanel.SetActive (true);
				UnlockAssetStatusText.text = "Level is LOCKED";
				HowToUnlockAssetText.text = "Complete previous levels to unlock this level.";
				Debug.Log ("LevelId " + levelId + " is locked , status is : " + false);
			}
		}


	}

	IEnumerator LoadingScene_Co(string location, int levelId)
	{
		// The scene name is the location name with the level id appended, for example "Gwadar" and
		// 2 give "Gwadar2".
		AsyncOperation operation = SceneManager.LoadSceneAsync (location +  levelId);
		// Panel number 0 falls into the default case, which hides all four menu panels.
		ResetMainMenuCanvas (0);
		LoadingCanvas.SetActive (true);

		while (!operation.isDone) {

			// Load progress reaches 0.9 once loading is finished and the rest is scene activation,
			// so dividing by 0.9 and clamping maps it to 0..1; 0.45 becomes 0.5 and shows "50%".
			float progress = Mathf.Clamp01 (operation.progress / 0.9f);
			loadingSlider.value = progress;
			loadingSliderText.text = System.Math.Round (progress * 100f) + "%";

			Debug.Log (operation.progress);
			yield return null;
		}
	}


	/// <summary>
	/// Numbers 1 to 4 show the main, vehicle, location or level panel; any other number leaves all
	/// four hidden. LoadingPanel is not touched.
	/// </summary>
	void ResetMainMenuCanvas(int panelNumber)
	{
		MainMenuPanel.SetActive (false);
		VehicleSelectionPanel.SetActive (false);
		LocationSelectionPanel.SetActive (false);
		LevelSelectionPanel.SetActive (false);

		switch (panelNumber) {
		case 1:
			MainMenuPanel.SetActive (true);
			break;
		case 2:
			VehicleSelectionPanel.SetActive (true);
			break;
		case 3:
			LocationSelectionPanel.SetActive (true);
			break;
		case 4:
			LevelSelectionPanel.SetActive (true);
			break;
		default:
			MainMenuPanel.SetActive (false);
			VehicleSelectionPanel.SetActive (false);
			LocationSelectionPanel.SetActive (false);
			LevelSelectionPanel.SetActive (false);
			break;
		}
	}




	/// <summary>
	/// Shows the level panel for a location index; for an index outside 1 to 4 the default case
	/// switches to location selection instead, and ResetLevelLockImages is still called.
	/// </summary>
	public void ResetLevelSelectionPanel(int locationIndex)
	{
		LoadingCanvas.SetActive (false);
		ResetMainMenuCanvas (4);

		GwadarLevelPanel.SetActive (false);
		AbbotabadLevelPanel.SetActive (false);
		CholistanLevelPanel.SetActive (false);
		JhalMagsiLevelPanel.SetActive (false);

		switch (locationIndex) {
		case 1:
			GwadarLevelPanel.SetActive (true);
			break;
		case 2:
			AbbotabadLevelPanel.SetActive (true);
			break;
		case 3:
			CholistanLevelPanel.SetActive (true);
			break;
		case 4:
			JhalMagsiLevelPanel.SetActive (true);	
			break;
		default:
			ResetMainMenuCanvas (3);
			break;
		}

		ResetLevelLockImages (locationIndex);
	}


	void ResetLevelLockImages(int locationIndex)
	{
		GameObject locker = null;
		GameObject unlocker = null;

		// Per-level status below is read by selectedLocationName, so while a new location is
		// flagged as unlocked it is first recorded and saved as the selected one.
		if (RuntimeAssetsManager.objRAManagerControl.isNewLocationUnlocked) {
			RuntimeAssetsManager.objRAManagerControl.selectedLocationName = CommonFunctionalities.GetLocationName (locationIndex);
			RuntimeAssetsManager.objRAManagerControl.selectedLocationIndex = locationIndex;
			RuntimeAssetsManager.objRAManagerControl.UpdateFile ();
		}


		// For a locked location no icons are changed.
		if (CommonFunctionalities.GetLocationStatus (locationIndex)) {

			switch (locationIndex) {
			case 1:
				// The tag search finds only active objects, so the matching level panel must be
				// active before this runs.
				GameObject gwadarLevels = GameObject.FindGameObjectWithTag ("GwadarLevels");
				if (gwadarLevels != null) {

					for (int levelIndex = 1; levelIndex <= CommonFunctionalities.finalLevel; levelIndex++) {
						// Children are expected to be named "Level1" up to "Level" plus
						// finalLevel, each holding a "Locker" and an "Unlocker" child, of which
						// exactly one is shown.
						GameObject level = gwadarLevels.transform.Find ("Level" + levelIndex).gameObject;

						if (level != null) {
							locker = level.transform.Find ("Locker").gameObject;
							unlocker = level.transform.Find ("Unlocker").gameObject;


							if (CommonFunctionalities.GetLevelStatus (RuntimeAssetsManager.objRAManagerControl.selectedLocationName, levelIndex)) {
								if (unlocker != null) {
									unlocker.SetActive (true);
									locker.SetActive (false);
								}
							} else {
								if (locker != null) {
									locker.SetActive (true);
									unlocker.SetActive (false);
								}
							}
						}
					}
				}
				break;
			
			case 2:
				// Same per-level refresh as case 1 under the AbbotabadLevels tag; cases 3 and 4
				// repeat it for their own tags.
				GameObject abbotabadLevels = GameObject.FindGameObjectWithTag ("AbbotabadLevels");
				if (abbotabadLevels != null) {

					for (int levelIndex = 1; levelIndex <= CommonFunctionalities.finalLevel; levelIndex++) {
						GameObject level = abbotabadLevels.transform.Find ("Level" + levelIndex).gameObject;

						if (level != null) {
							locker = level.transform.Find ("Locker").gameObject;
							unlocker = level.transform.Find ("Unlocker").gameObject;


							if (CommonFunctionalities.GetLevelStatus (RuntimeAssetsManager.objRAManagerControl.selectedLocationName, levelIndex)) {
								if (unlocker != null) {
									unlocker.SetActive (true);
									locker.SetActive (false);
								}
							} else {
								if (locker != null) {
									locker.SetActive (true);
									unlocker.SetActive (false);
								}
							}
						}
					}
				}
				break;

			case 3:
				GameObject cholistanLevels = GameObject.FindGameObjectWithTag ("CholistanLevels");
				if (cholistanLevels != null) {

					for (int levelIndex = 1; levelIndex <= CommonFunctionalities.finalLevel; levelIndex++) {
						GameObject level = cholistanLevels.transform.Find ("Level" + levelIndex).gameObject;

						if (level != null) {
							locker = level.transform.Find ("Locker").gameObject;
							unlocker = level.transform.Find ("Unlocker").gameObject;


							if (CommonFunctionalities.GetLevelStatus (RuntimeAssetsManager.objRAManagerControl.selectedLocationName, levelIndex)) {
								if (unlocker != null) {
									unlocker.SetActive (true);
									locker.SetActive (false);
								}
							} else {
								if (locker != null) {
									locker.SetActive (true);
									unlocker.SetActive (false);
								}
							}
						}
					}
				}
				break;

			case 4:
				GameObject jhalMagsiLevels = GameObject.FindGameObjectWithTag ("JhalMagsiLevels");
				if (jhalMagsiLevels != null) {

					for (int levelIndex = 1; levelIndex <= CommonFunctionalities.finalLevel; levelIndex++) {
						GameObject level = jhalMagsiLevels.transform.Find ("Level" + levelIndex).gameObject;

						if (level != null) {
							locker = level.transform.Find ("Locker").gameObject;
							unlocker = level.transform.Find ("Unlocker").gameObject;


							if (CommonFunctionalities.GetLevelStatus (RuntimeAssetsManager.objRAManagerControl.selectedLocationName, levelIndex)) {
								if (unlocker != null) {
									unlocker.SetActive (true);
									locker.SetActive (false);
								}
							} else {
								if (locker != null) {
									locker.SetActive (true);
									unlocker.SetActive (false);
								}
							}
						}


					}
				}
				break;
				}

		}
	}


	/// <summary>
	/// Walks vehicle indexes 1 to maxVehicleIndex and finds each child of the RacersVehicles object
	/// by GetVehicleAndDriverName, showing Unlocker for unlocked vehicles and Locker otherwise. If
	/// the container is inactive the tag search finds nothing and only a log line is written.
	/// </summary>
	public void ResetVehicleLockImages()
	{
		GameObject locker = null;
		GameObject unlocker = null;

		GameObject racersVehicles = GameObject.FindGameObjectWithTag ("RacersVehicles");
		if (racersVehicles != null) {

			for (int vehicleIndex = 1; vehicleIndex <= CommonFunctionalities.maxVehicleIndex; vehicleIndex++) {

				string vehicleName = CommonFunctionalities.GetVehicleAndDriverName (vehicleIndex);
				GameObject vehicle = racersVehicles.transform.Find (vehicleName).gameObject;

				if (vehicle != null) {
					locker = vehicle.transform.Find ("Locker").gameObject;
					unlocker = vehicle.transform.Find ("Unlocker").gameObject;

					if (CommonFunctionalities.GetVehicleStatus (vehicleIndex)) {
						unlocker.SetActive (true);
						locker.SetActive (false);
					} else {
						locker.SetActive (true);
						unlocker.SetActive (false);
					}
				} else {
					Debug.Log ("Current Vehicle not found.");
				}
			}
		} else {
			Debug.Log ("Racers Vehicles not found");
		}
	}


	/// <summary>
	/// Same refresh as ResetVehicleLockImages for location indexes 1 to maxLocationIndex under the
	/// RaceLocations object, with children named by GetLocationName.
	/// </summary>
	public void ResetLocationLockImages()
	{
		GameObject locker = null;
		GameObject unlocker = null;

		GameObject raceLocations = GameObject.FindGameObjectWithTag ("RaceLocations");
		if (raceLocations != null) {

			for (int locationIndex = 1; locationIndex <= CommonFunctionalities.maxLocationIndex; locationIndex++) {

				string locationName = CommonFunctionalities.GetLocationName (locationIndex);
				GameObject location = raceLocations.transform.Find (locationName).gameObject;

				if (location != null) {
					locker = location.transform.Find ("Locker").gameObject;
					unlocker = location.transform.Find ("Unlocker").gameObject;

					if (CommonFunctionalities.GetLocationStatus (locationIndex)) {
						unlocker.SetActive (true);
						locker.SetActive (false);
					} else {
						locker.SetActive (true);
						unlocker.SetActive (false);
					}
				} else {
					Debug.Log ("Current Location not found");
				}
			}
		} else {
			Debug.Log ("Race Location not found.");
		}
	}
}
