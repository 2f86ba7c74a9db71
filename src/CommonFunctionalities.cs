/// <summary>
/// Static lookups for 1-based vehicle and location indices, their name strings and saved progress.
/// The name and key mappings are pure switches, with 0 or an empty string for anything
/// unrecognised. The status, points and timing getters read arrays and fields on the
/// GameControl.Control singleton, turning a 1-based index into an array slot by subtracting one.
/// The unlock calls log and then delegate to that singleton.
/// </summary>
public static class CommonFunctionalities
{
    #region Game Constants

    /// <summary>
    /// Upper bounds of the 1-based level, vehicle and location numbering used by the lookups below.
    /// </summary>
    public static int finalLevel = 5;
    public static int maxVehicleIndex = 5;
    public static int maxLocationIndex = 4;

    #endregion

    #region Vehicle
    
    /// <summary>
    /// Maps a combined driver-vehicle key to its 1-based index; any other string, null included,
    /// falls to the default and gives 0.
    /// </summary>
    public static int GetVehicleIndex(string vehicle)
    {
        switch (vehicle)
        {
            case "ImranQadir_ToyotaSurf":
                return 1;
            case "FaisalMehta_ToyotaRevo":
                return 2;
            case "ZaraKohli_ToyotaVigo":
                return 3;
            case "BilalRana_ToyotaTacoma":
                return 4;
            case "DanishHamid_ToyotaFJCuriser":
                return 5;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Display name for a 1-based vehicle index, empty outside 1..5; these strings differ from the
    /// keys GetVehicleIndex accepts, so they cannot be fed back into it.
    /// </summary>
    public static string GetVehicleName(int vehicleIndex)
    {
        switch (vehicleIndex)
        {
            case 1:
                return "Tovota Sarf";
            case 2:
                return "Tovota Rewo";
            case 3:
                return "Tovota Vago";
            case 4:
                return "Tovota Tacma";
            case 5:
                return "FJ Curiser";
            default:
                return string.Empty;
        }
    }
    public static string GetDriverName(int vehicleIndex)
    {
        switch (vehicleIndex)
        {
            case 1:
                return "Imran Qadir";
            case 2:
                return "Faisal Mehta";
            case 3:
                return "Zara Kohli";
            case 4:
                return "Bilal Rana";
            case 5:
                return "Danish Hamid";
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Inverse of GetVehicleIndex, returning exactly the keys that method recognises, so the round
    /// trip holds for 1 to 5.
    /// </summary>
    public static string GetVehicleAndDriverName(int index)
    {
        switch (index)
        {
            case 1:
                return "ImranQadir_ToyotaSurf";
            case 2:
                return "FaisalMehta_ToyotaRevo";
            case 3:
                return "ZaraKohli_ToyotaVigo";
            case 4:
                return "BilalRana_ToyotaTacoma";
            case 5:
                return "DanishHamid_ToyotaFJCuriser";
            default:
                return string.Empty;
        }
    }
    public static bool GetVehicleStatus(int vehicleIndex)
    {
        // Expects 1 to maxVehicleIndex; for example, vehicle 3 reads Vehicles[2].
        int id = vehicleIndex - 1;
        return GameControl.Control.objVehiclesData.Vehicles[id];
    }
    /// <summary>
    /// The log is written before delegating, whatever GameControl returns.
    /// </summary>
    public static bool UnlockNextVehicle(int vehicleIndex)
    {
        UnityEngine.Debug.Log("Vehicle has been unlocked");

        return GameControl.Control.UnlockNextVehicle(vehicleIndex);
    }
    #endregion

    #region Locations
    /// <summary>
    /// Location name to 1-based index, 0 if unknown; the same strings are the keys GetLevelStatus
    /// switches on.
    /// </summary>
    public static int GetLocationIndex(string location)
    {
        switch (location)
        {
            case "Gawdar":
                return 1;
            case "Abbtoabad":
                return 2;
            case "Chalistan":
                return 3;
            case "JholMagsi":
                return 4;
            default:
                return 0;
        }
    }
    public static string GetLocationName(int locationIndex)
    {
        switch (locationIndex)
        {
            case 1:
                return "Gawdar";
            case 2:
                return "Abbtoabad";
            case 3:
                return "Chalistan";
            case 4:
                return "JholMagsi";
            default:
                return string.Empty;
        }
    }
    public static bool GetLocationStatus(int locationIndex)
    {
        // For example, location 4 reads Locations[3].
        int id = locationIndex - 1;
        return GameControl.Control.objLocationsData.Locations[id];
    }
    /// <summary>
    /// Reads the saved points field for each location; indices outside 1..4 fall through to 0
    /// points.
    /// </summary>
    public static int GetLocationPoints(int locationIndex)
    {
        switch (locationIndex)
        {
            case 1:
                return GameControl.Control.objLevelsData.GwadarPoints;
            case 2:
                return GameControl.Control.objLevelsData.AbbotabadPoints;
            case 3:
                return GameControl.Control.objLevelsData.CholistanPoints;
            case 4:
                return GameControl.Control.objLevelsData.JhalMagsiPoints;
        }
        return 0;
    }
    public static bool UnlockNextLocation(int locationIndex)
    {
        UnityEngine.Debug.Log("Location has been Unlocked");

        return GameControl.Control.UnlockNextLocation(locationIndex);
    }

    #endregion

    #region Levels
    /// <summary>
    /// Takes the location by name and a 1-based level id; for example, ("Chalistan", 2) reads
    /// CholistanLevels[1]. An unknown name returns false.
    /// </summary>
    public static bool GetLevelStatus(string location, int levelId)
    {
        int id = levelId - 1;
        switch (location)
        {
            case "Gawdar":
                return GameControl.Control.objLevelsData.GwadarLevels[id];
            case "Abbtoabad":
                return GameControl.Control.objLevelsData.AbbotabadLevels[id];
            case "Chalistan":
                return GameControl.Control.objLevelsData.CholistanLevels[id];
            case "JholMagsi":
                return GameControl.Control.objLevelsData.JhalMagsiLevels[id];
        }
        return false;
    }
    public static bool UnlockNextLevel(string location, int nextLevelId)
    {
        // arrayIndex is used only for the log; GameControl receives the 1-based nextLevelId
        // unchanged.
        int arrayIndex = nextLevelId - 1;

        UnityEngine.Debug.Log("Next Level Id : " + nextLevelId + " , Array Index : " + arrayIndex + " for unlocking next level.");

        return GameControl.Control.UnlockNextLevel(location, nextLevelId);
    }

    #endregion

    /// <summary>
    /// True only when the location is one past the vehicle, so vehicles 1..3 pair with locations
    /// 2..4. Location 1 matches only vehicle 0, and vehicles 4 and 5 match no location in 1..4.
    /// </summary>
    public static bool CheckLocationWithVehicle(int locationIndex, int vehicleIndex)
    {
        if (locationIndex == vehicleIndex + 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Takes the location by 1-based index, unlike GetLevelStatus, which takes a name; unknown
    /// indices give 0.
    /// </summary>
    public static int GetLevelTimming(int locationIndex, int levelId)
    {
        int id = levelId - 1;
        switch (locationIndex)
        {
            case 1:
                return GameControl.Control.objLevelsTimmings.GwadarLevelsTimming[id];
            case 2:
                return GameControl.Control.objLevelsTimmings.AbbotabadLevelsTimming[id];
            case 3:
                return GameControl.Control.objLevelsTimmings.CholistanLevelsTimming[id];
            case 4:
                return GameControl.Control.objLevelsTimmings.JhalMagsiLevelsTimming[id];
        }
        return 0;
    }
}
