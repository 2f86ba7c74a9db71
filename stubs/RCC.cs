// Stand-in for the car-controller asset (not available here): the car's control and engine flags,
// the shared settings (the steering mode printed when set) and the camera that follows the player's car.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl;
	public bool engineRunning;
}

public class RCC_Settings
{
	static RCC_Settings settings;
	bool steeringWheel;

	/// <summary>The steering mode; each setting is printed, as the asset's UI would show it.</summary>
	public bool useSteeringWheelForSteering
	{
		get { return steeringWheel; }
		set
		{
			steeringWheel = value;
			Debug.Log("steering wheel: " + (value ? "on" : "off"));
		}
	}

	public static RCC_Settings instance
	{
		get
		{
			if (settings == null)
				settings = new RCC_Settings();
			return settings;
		}
	}
}

public class RCC_Camera : MonoBehaviour
{
	public GameObject playerCar;

	public void SetPlayerCar(GameObject player)
	{
		playerCar = player;
		Debug.Log("camera follows " + player.name);
	}
}
