/*
 * Drives a main menu with vehicle and location carousels and one level panel per location, and
 * loads a level by build index with no unlock checks and no audio. VehicleSwap records the shown
 * vehicle in SelectedVehicle, and LoadLocationLevel finds the active location by tag and stores
 * the matching panel in SelectedLevel. LoadSelectedLevel logs the names of all three selections
 * before loading, so it expects LoadLocationLevel to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript_Copy : MonoBehaviour
{
	public GameObject MainMenuPanel, VehicleSelectionPanel, LocationSelectionPanel, LoadingPanel, LevelSelectionPanel;

	public Text loadingSliderText;

	public Slider loadingSlider;

	GameObject SelectedVehicle, SelectedLocation, SelectedLevel;

	int vehicleCount;
	public GameObject[] Vehicles;
	public GameObject VehicleRightButton, VehicleLeftButton;

	int locationCount;
	public GameObject[] Locations;
	public GameObject LocationRightButton, LocationLeftButton;

	public GameObject GwadarLevelPanel, CholistanLevelPanel, AbbotabadLevelPanel, JhalMagsiLevelPanel;


    // Start is called before the first frame update
    void Start()
    {
		// Starts with only the main panel visible, and the loading panel hidden until a level is
		// loaded.
		MainMenuPanel.SetActive (true);
		VehicleSelectionPanel.SetActive (false);
		LocationSelectionPanel.SetActive (false);
		LevelSelectionPanel.SetActive (false);
		LoadingPanel.SetActive (false);


		vehicleCount = 0;
		VehicleLeftButton.SetActive(false);
		VehicleSwap ();

		locationCount = 0;
		LocationLeftButton.SetActive (false);
		LocationSwap ();
    }
		
	public void FreeRoamButton()
	{
		Debug.Log("Starting Free Roam");
	}

	public void NewGame()
	{
		ResetVehicle();
		ResetLocation ();
	}


	public void LocationSelected()
	{
		Debug.Log ("Loading Level Menu");
	}


	/// <summary>
	/// The argument is a scene build index; the level panel is swapped for the loading panel before
	/// the coroutine starts.
	/// </summary>
	public void LoadSelectedLevel(int levelSceneValue)
	{

		Debug.Log (SelectedVehicle.name);
		Debug.Log (SelectedLocation.name);
		Debug.Log (SelectedLevel.name);
		LevelSelectionPanel.SetActive (false);
		LoadingPanel.SetActive (true);

		Debug.Log ("Starting Coroutine. ");
		StartCoroutine (LoadingScene_Co (levelSceneValue));
	}

	public void QuitGame()
	{
		Application.Quit ();
	}


	public void VehicleRightButtonClick()
	{
		vehicleCount++;
		VehicleSwap ();

		if (vehicleCount > 0) {
			VehicleLeftButton.SetActive (true);
		}
		if (vehicleCount == Vehicles.Length - 1) {
			VehicleRightButton.SetActive (false);
		}
	}


	public void VehicleLeftButtonClick()
	{
		vehicleCount--;
		VehicleSwap ();

		if (vehicleCount < Vehicles.Length - 1) {
			VehicleRightButton.SetActive (true);
		}
		if (vehicleCount == 0) {
			VehicleLeftButton.SetActive (false);
		}
	}


	public void VehilceBackButtonClick()
	{
		// Going back puts the carousel on the first vehicle, with only the right arrow showing.
		vehicleCount = 0;
		VehicleLeftButton.SetActive (false);
		VehicleRightButton.SetActive (true);
		VehicleSwap ();
	}


	void VehicleSwap()
	{
		Vehicles [vehicleCount].SetActive (true);
		// The shown vehicle is recorded directly from the index, so no tag lookup is needed later.
		SelectedVehicle = Vehicles [vehicleCount];
		for (int i = 0; i < Vehicles.Length; i++) {
			if (i != vehicleCount) {
				Vehicles [i].SetActive (false);
			}
		}



	}

	void ResetVehicle()
	{
		vehicleCount = 0;
		VehicleSwap ();
		VehicleLeftButton.SetActive (false);
		VehicleRightButton.SetActive (true);

	}

	public void LocationRightButtonClick()
	{
		locationCount++;
		LocationSwap ();
		if (locationCount > 0) {
			LocationLeftButton.SetActive (true);
		}
		if (locationCount == Locations.Length - 1) {
			LocationRightButton.SetActive (false);
		}
	}


	public void LocationLeftButtonClick()
	{
		locationCount--;
		LocationSwap ();
		// The right arrow returns whenever the index is below the last entry; at index 0 the left
		// arrow is hidden.
		if (locationCount < Locations.Length - 1) {
			LocationRightButton.SetActive (true);
		}
		if (locationCount == 0) {
			LocationLeftButton.SetActive (false);
		}
	}

	
	public void LocationBackButtonClick()
	{
		locationCount = 0;
		LocationLeftButton.SetActive (false);
		LocationRightButton.SetActive (true);
		LocationSwap ();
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



	public	void LoadLocationLevel()
	{

		// The tag search only finds active objects, so this returns the location LocationSwap left
		// shown; if none is found nothing changes.
		SelectedLocation = GameObject.FindGameObjectWithTag ("Location");

		if (SelectedLocation != null) {
			LevelSelectionPanel.SetActive (true);
			GwadarLevelPanel.SetActive (false);
			CholistanLevelPanel.SetActive (false);
			AbbotabadLevelPanel.SetActive (false);
			JhalMagsiLevelPanel.SetActive (false);

			// Panels are chosen by the location object's name; an unmatched name returns to
			// location selection and leaves SelectedLevel as it was.
			switch (SelectedLocation.name) {
			case "Gwadar":
				GwadarLevelPanel.SetActive (true);	
				SelectedLevel = GwadarLevelPanel;
				break;
			case "Cholistan" :
				CholistanLevelPanel.SetActive (true);	
				SelectedLevel = CholistanLevelPanel;
				break;
			case "Abbotabad":
				AbbotabadLevelPanel.SetActive (true);
				SelectedLevel = AbbotabadLevelPanel;
				break;
			case "JhalMagsi" :
				JhalMagsiLevelPanel.SetActive (true);	
				SelectedLevel = JhalMagsiLevelPanel;
				break;
			default:
				LevelSelectionPanel.SetActive (false);
				LocationSelectionPanel.SetActive (true);
				break;
			}
		}
	}

	IEnumerator LoadingScene_Co(int levelSceneValue)
	{

		// Loads by build index rather than by scene name.
		AsyncOperation operation = SceneManager.LoadSceneAsync (levelSceneValue);
		LoadingPanel.SetActive (true);

		while (!operation.isDone) {

			float progress = Mathf.Clamp01 (operation.progress / 0.9f);
			loadingSlider.value = progress;
			// The int cast truncates, so a progress of 0.999 shows "99%".
			loadingSliderText.text = (int)(progress * 100) + "%";

			Debug.Log (operation.progress);
			yield return null;
		}
	}


}
