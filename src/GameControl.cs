/*
 * Keeps the player's progress (unlocked levels, vehicles and locations, points per location and
 * per-level timings) in one persistent GameControl object. It saves that progress with
 * BinaryFormatter to a main file under Application.persistentDataPath, plus a small procedures
 * file that holds only the first-run flag. On Awake the first instance reads the procedures file.
 * While the flag is still true it migrates an older main file of four objects with no trailing
 * flag, deletes it and writes a fresh five-object file; otherwise it loads the existing file. Each
 * successful unlock and each points call rewrites the whole main file and reads it back, so every
 * reader and writer must keep the order levels, vehicles, locations, timings, flag.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Per-location progress: a running point total and five unlock flags per location, where index 0
/// is level 1. Marked Serializable so BinaryFormatter can write it into the main file.
/// </summary>
[Serializable]
public class LevelsData
{
    public int GwadarPoints;
    public int CholistanPoints;
    public int AbbotabadPoints;
    public int JhalMagsiPoints;

    public LevelsData()
    {
    }

    public bool[] GwadarLevels = new bool[5];
    public bool[] AbbotabadLevels = new bool[5];
    public bool[] CholistanLevels = new bool[5];
    public bool[] JhalMagsiLevels = new bool[5];
}

[Serializable]
public class VehiclesData
{
    /// <summary>
    /// Index 0 is vehicle 1; CreateMainFile always sets indices 0 and 1 to true.
    /// </summary>
    public bool[] Vehicles = new bool[5];
    public int PointsToUnlockVehicle = 20;
}

[Serializable]
public class LocationsData
{
    /// <summary>
    /// Index 0 is location 1, since UnlockNextLocation maps 1–4 to 0–3; CreateMainFile always
    /// unlocks index 0.
    /// </summary>
    public bool[] Locations = new bool[4];
}

[Serializable]
public class LevelsTimming
{
    /// <summary>
    /// Per-level time values for each location, with index 0 for level 1; CreateMainFile overwrites
    /// all twenty whenever it runs.
    /// </summary>
    public int[] GwadarLevelsTimming = new int[5];
    public int[] AbbotabadLevelsTimming = new int[5];
    public int[] CholistanLevelsTimming = new int[5];
    public int[] JhalMagsiLevelsTimming = new int[5];
}

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Static access point to the one kept instance, set by the first Awake.
    /// </summary>
    public static GameControl Control;
    public LevelsData objLevelsData;
    public VehiclesData objVehiclesData;
    public LocationsData objLocationsData;
    public LevelsTimming objLevelsTimmings;

    // Old Objects
    public LevelsData objLevelsData_Old;
    /// <summary>
    /// These four hold the objects read from an older-format main file during migration; only
    /// LoadOldMainFileData fills them.
    /// </summary>
    public VehiclesData objVehiclesData_Old;
    public LocationsData objLocationsData_Old;
    public LevelsTimming objLevelsTimmings_Old;

    /// <summary>
    /// Starts true, so a device with no procedures file is treated as a first run;
    /// LoadGameProceduresFile can overwrite it, and LoadOldMainFileData sets it false before
    /// writing both files.
    /// </summary>
    bool IsGameLoadedFirstTime = true;

    /// <summary>
    /// The first instance survives scene loads and loads the data, and any later copy destroys its
    /// own GameObject. The procedures file is read before a loader is chosen because its flag
    /// decides between migration and a normal load.
    /// </summary>
    void Awake()
    {
        if (Control == null)
        {
            DontDestroyOnLoad(gameObject);
            Control = this;
            LoadGameProceduresFile();
            if(IsGameLoadedFirstTime)
            {
                LoadOldMainFileData();
            }
            else
            {
                LoadNewMainFileData();
            }
        }
        else if (Control != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Reads the single bool stored in the procedures file; when the file is missing the field
    /// keeps its current value, which is true on a fresh start.
    /// </summary>
    void LoadGameProceduresFile()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_GameProcedures.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/PORJR_GameProcedures.dat", FileMode.Open);
            IsGameLoadedFirstTime = (bool)bf.Deserialize(file);
            file.Close();
        }
    }

    /// <summary>
    /// Writes the flag only when the file does not exist yet, so it never replaces a saved value;
    /// UpdateGameProceduresFile does the overwrite.
    /// </summary>
    void CreateGameProceduresFile()
    {
        if (!File.Exists(Application.persistentDataPath + "/PORJR_GameProcedures.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + "/PORJR_GameProcedures.dat");
            bf.Serialize(file, IsGameLoadedFirstTime);
            file.Close();
        }
    }

    void UpdateGameProceduresFile()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_GameProcedures.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // FileMode.Create truncates the existing file, so the old bool is replaced rather than
            // left ahead of the new one.
            FileStream file = File.Open(Application.persistentDataPath + "/PORJR_GameProcedures.dat", FileMode.Create);
            bf.Serialize(file, IsGameLoadedFirstTime);
            file.Close();
        }
    }

    void DeleteGameProceduresFile()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_GameProcedures.dat"))
        {
            File.Delete(Application.persistentDataPath + "/PORJR_GameProcedures.dat");
        }
    }

    /// <summary>
    /// Whether or not an old file exists, this ends by clearing the flag, writing the procedures
    /// file and building a new main file through CreateMainFile. That call adds the default
    /// unlocks, resets the timings and zeroes the points, so old point totals are not carried over.
    /// </summary>
    void LoadOldMainFileData()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_MainFile.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/PORJR_MainFile.dat", FileMode.Open);
            // The Deserialize calls must follow the order in which the four objects were written;
            // this layout has no trailing flag.
            objLevelsData_Old = (LevelsData)bf.Deserialize(file);
            objVehiclesData_Old = (VehiclesData)bf.Deserialize(file);
            objLocationsData_Old = (LocationsData)bf.Deserialize(file);
            objLevelsTimmings_Old = (LevelsTimming)bf.Deserialize(file);

            file.Close();
            // The old file is removed before its data is merged, and the merged state reaches disk
            // only when CreateMainFile runs below.
            File.Delete(Application.persistentDataPath + "/PORJR_MainFile.dat");

            // Level DATA

            int NewLengthGawadar = objLevelsData.GwadarLevels.Length;
            int OldLengthGawadar = objLevelsData_Old.GwadarLevels.Length;
            int NewLengthAbbotabad = objLevelsData.AbbotabadLevels.Length;
            int OldLengthAbbotabad = objLevelsData_Old.AbbotabadLevels.Length;
            int NewLengthCholistan = objLevelsData.CholistanLevels.Length;
            int OldLengthCholistan = objLevelsData_Old.CholistanLevels.Length;
            int NewLengthMagsi = objLevelsData.JhalMagsiLevels.Length;
            int OldLengthMagsi = objLevelsData_Old.JhalMagsiLevels.Length;

            // Vehicle DATA

            int NewLengthVehicle = objVehiclesData.Vehicles.Length;
            int OldLengthVehicle = objVehiclesData_Old.Vehicles.Length;

            //Location DATA

            int NewLengthLocation = objLocationsData.Locations.Length;
            int OldLengthLocation = objLocationsData_Old.Locations.Length;

            //Update Level Data

            for (int i = 0; i < OldLengthGawadar; i++)
            {
                // Copies each old flag by position up to the old array's length; slots past that
                // length keep their current values.
                objLevelsData.GwadarLevels[i] = objLevelsData_Old.GwadarLevels[i];
            }
            for (int i = 0; i < OldLengthAbbotabad; i++)
            {
                objLevelsData.AbbotabadLevels[i] = objLevelsData_Old.AbbotabadLevels[i];
            }
            for (int i = 0; i < OldLengthCholistan; i++)
            {
                objLevelsData.CholistanLevels[i] = objLevelsData_Old.CholistanLevels[i];
            }
            for (int i = 0; i < OldLengthMagsi; i++)
            {
                objLevelsData.JhalMagsiLevels[i] = objLevelsData_Old.JhalMagsiLevels[i];
            }

            //Update Vehicles Data

            if(NewLengthVehicle > OldLengthVehicle)
            {
                // When the current vehicle array is longer than the old one, the old flags at 2
                // and 3 move up to 3 and 4. For example, an old length of 4 with old[2] true and
                // old[3] false gives new[3] true and new[4] false. Old indices 0 and 1 are not
                // copied here, because CreateMainFile sets new[0] and new[1] true anyway.
                if (objVehiclesData_Old.Vehicles[2])
                {
                    objVehiclesData.Vehicles[3] = true;
                }
                else
                {
                    objVehiclesData.Vehicles[3] = false;
                }

                if (objVehiclesData_Old.Vehicles[3])
                {
                    objVehiclesData.Vehicles[4] = true;
                }
                else
                {
                    objVehiclesData.Vehicles[4] = false;
                }
            }
            else
            {
                // When the current array is the same length or shorter, flags are copied one to
                // one by index.
                for (int i = 0; i < OldLengthVehicle; i++)
                {
                    objVehiclesData.Vehicles[i] = objVehiclesData_Old.Vehicles[i];
                }
            }

            //Update Locations Data
            for (int i = 0; i < OldLengthLocation; i++)
            {
                objLocationsData.Locations[i] = objLocationsData_Old.Locations[i];
            }
        }
        // Set before both writes, so the procedures file and the new main file both record false
        // and later launches go to LoadNewMainFileData.
        IsGameLoadedFirstTime = false;
        CreateGameProceduresFile();
        CreateMainFile();
    }

    /// <summary>
    /// Reads five objects in the written order, ending with the flag. If the file is missing,
    /// CreateMainFile writes defaults and calls back here, which then finds the file, so the
    /// recursion stops after one round.
    /// </summary>
    void LoadNewMainFileData()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_MainFile.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/PORJR_MainFile.dat", FileMode.Open);
            objLevelsData = (LevelsData)bf.Deserialize(file);
            objVehiclesData = (VehiclesData)bf.Deserialize(file);
            objLocationsData = (LocationsData)bf.Deserialize(file);
            objLevelsTimmings = (LevelsTimming)bf.Deserialize(file);
            IsGameLoadedFirstTime = (bool)bf.Deserialize(file);

            file.Close();
        }
        else
        {
            CreateMainFile();
        }
    }

    /// <summary>
    /// Forces the starting unlocks (the first two vehicles, the first location and the first level
    /// of each location), zeroes all four point totals and sets every timing value; other unlock
    /// flags keep what the objects already hold. It ends by reading the file back, so the fields
    /// then refer to the deserialized copies.
    /// </summary>
    void CreateMainFile()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/PORJR_MainFile.dat");

        // Update Vehicles

        objVehiclesData.Vehicles[0] = true;
        objVehiclesData.Vehicles[1] = true;

        // Update Location

        objLocationsData.Locations[0] = true;

        //Update Levels

        objLevelsData.GwadarLevels[0] = true;
        objLevelsData.CholistanLevels[0] = true;
        objLevelsData.AbbotabadLevels[0] = true;
        objLevelsData.JhalMagsiLevels[0] = true;

        //Update Points to 0

        objLevelsData.GwadarPoints = 0;
        objLevelsData.AbbotabadPoints = 0;
        objLevelsData.CholistanPoints = 0;
        objLevelsData.JhalMagsiPoints = 0;

        // Update Timmings

        objLevelsTimmings.GwadarLevelsTimming[0] = 43;
        objLevelsTimmings.GwadarLevelsTimming[1] = 190;
        objLevelsTimmings.GwadarLevelsTimming[2] = 200;
        objLevelsTimmings.GwadarLevelsTimming[3] = 290;
        objLevelsTimmings.GwadarLevelsTimming[4] = 420;

        objLevelsTimmings.AbbotabadLevelsTimming[0] = 45;
        objLevelsTimmings.AbbotabadLevelsTimming[1] = 165;
        objLevelsTimmings.AbbotabadLevelsTimming[2] = 155;
        objLevelsTimmings.AbbotabadLevelsTimming[3] = 210;
        objLevelsTimmings.AbbotabadLevelsTimming[4] = 330;

        objLevelsTimmings.CholistanLevelsTimming[0] = 40;
        objLevelsTimmings.CholistanLevelsTimming[1] = 155;
        objLevelsTimmings.CholistanLevelsTimming[2] = 150;
        objLevelsTimmings.CholistanLevelsTimming[3] = 200;
        objLevelsTimmings.CholistanLevelsTimming[4] = 350;

        objLevelsTimmings.JhalMagsiLevelsTimming[0] = 40;
        objLevelsTimmings.JhalMagsiLevelsTimming[1] = 160;
        objLevelsTimmings.JhalMagsiLevelsTimming[2] = 155;
        objLevelsTimmings.JhalMagsiLevelsTimming[3] = 230;
        objLevelsTimmings.JhalMagsiLevelsTimming[4] = 350;

        bf.Serialize(file, objLevelsData);
        bf.Serialize(file, objVehiclesData);
        bf.Serialize(file, objLocationsData);
        bf.Serialize(file, objLevelsTimmings);
        // The trailing flag is the fifth read that LoadNewMainFileData expects, and it is what
        // separates this layout from the four-object one.
        bf.Serialize(file, IsGameLoadedFirstTime);
        file.Close();
        LoadNewMainFileData();
    }

    /// <summary>
    /// Overwrites the main file with the current objects and reloads them. If the file has gone
    /// missing it falls back to CreateMainFile, which also zeroes the point totals. It returns true
    /// on both paths.
    /// </summary>
    bool UpdateMainFile()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_MainFile.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/PORJR_MainFile.dat", FileMode.Create);
            bf.Serialize(file, objLevelsData);
            bf.Serialize(file, objVehiclesData);
            bf.Serialize(file, objLocationsData);
            bf.Serialize(file, objLevelsTimmings);
            bf.Serialize(file, IsGameLoadedFirstTime);
            file.Close();
            LoadNewMainFileData();
        }
        else
        {
            CreateMainFile();
        }
        return true;
    }

    /// <summary>
    /// Returns true when the main file is absent after the delete attempt, including when it never
    /// existed.
    /// </summary>
    bool DeleteMainFile()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_MainFile.dat"))
        {
            File.Delete(Application.persistentDataPath + "/PORJR_MainFile.dat");
        }
        if (File.Exists(Application.persistentDataPath + "/PORJR_MainFile.dat"))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Sets alternative timing values in memory only; nothing is saved until a later
    /// UpdateMainFile, and CreateMainFile would overwrite them again.
    /// </summary>
    void UpdateLevelTimmings()
    {
        // Update Timmings

        objLevelsTimmings.GwadarLevelsTimming[0] = 43;
        objLevelsTimmings.GwadarLevelsTimming[1] = 180;
        objLevelsTimmings.GwadarLevelsTimming[2] = 190;
        objLevelsTimmings.GwadarLevelsTimming[3] = 290;
        objLevelsTimmings.GwadarLevelsTimming[4] = 420;

        objLevelsTimmings.AbbotabadLevelsTimming[0] = 45;
        objLevelsTimmings.AbbotabadLevelsTimming[1] = 155;
        objLevelsTimmings.AbbotabadLevelsTimming[2] = 145;
        objLevelsTimmings.AbbotabadLevelsTimming[3] = 210;
        objLevelsTimmings.AbbotabadLevelsTimming[4] = 330;

        objLevelsTimmings.CholistanLevelsTimming[0] = 40;
        objLevelsTimmings.CholistanLevelsTimming[1] = 145;
        objLevelsTimmings.CholistanLevelsTimming[2] = 140;
        objLevelsTimmings.CholistanLevelsTimming[3] = 200;
        objLevelsTimmings.CholistanLevelsTimming[4] = 350;

        objLevelsTimmings.JhalMagsiLevelsTimming[0] = 40;
        objLevelsTimmings.JhalMagsiLevelsTimming[1] = 150;
        objLevelsTimmings.JhalMagsiLevelsTimming[2] = 145;
        objLevelsTimmings.JhalMagsiLevelsTimming[3] = 230;
        objLevelsTimmings.JhalMagsiLevelsTimming[4] = 350;
    }

    /// <summary>
    /// Takes a 1-based level number and sets the matching 0-based flag, so levelId 3 sets index 2.
    /// It returns false without saving for a null or empty location or a level outside 1–5.
    /// Location strings must match the case labels exactly; any other string changes nothing but is
    /// still saved and returns true.
    /// </summary>
    public bool UnlockNextLevel(string location, int levelId)
    {
        int tempLevelId = levelId - 1;

        if(string.IsNullOrEmpty(location) || levelId <= 0 || tempLevelId > 4)    // 1 to 5     ,   0 to 4
        {
            return false;
        }

        switch (location)
        {
            case "Gawdar":
                objLevelsData.GwadarLevels[tempLevelId] = true;
                break;
            case "Abbtoabad":
                objLevelsData.AbbotabadLevels[tempLevelId] = true;
                break;
            case "Chalistan":
                objLevelsData.CholistanLevels[tempLevelId] = true;
                break;
            case "JholMagsi":
                objLevelsData.JhalMagsiLevels[tempLevelId] = true;
                break;
            default:
                break;
        }

        return UpdateMainFile();
    }

    /// <summary>
    /// Uses the same 1-based mapping for vehicles 1–5, so vehicleIndex 1 sets Vehicles[0];
    /// out-of-range input returns false and skips the save.
    /// </summary>
    public bool UnlockNextVehicle(int vehicleIndex)
    {
        int tempVehicleIndex = vehicleIndex - 1;  // 1 to 5

        if (vehicleIndex <= 0 || tempVehicleIndex > 4)
        {
            return false;
        }

        objVehiclesData.Vehicles[tempVehicleIndex] = true;
        return UpdateMainFile();
    }

    /// <summary>
    /// Locations run 1–4 and map to indices 0–3, so locationIndex 2 sets Locations[1].
    /// </summary>
    public bool UnlockNextLocation(int locationIndex)
    {
        int tempLocationIndex = locationIndex - 1;  // 1 to 4

        if (locationIndex <= 0 || tempLocationIndex > 3)
        {
            return false;
        }

        objLocationsData.Locations[tempLocationIndex] = true;
        return UpdateMainFile();
    }

    /// <summary>
    /// Adds points to the total of location 1–4, and negative values subtract. Any other index
    /// changes nothing, but the file is still rewritten.
    /// </summary>
    public void UpdatePoints(int locationIndex, int points)
    {
        switch (locationIndex)
        {
            case 1:
                // Gawdar
                objLevelsData.GwadarPoints += points;
                break;
            case 2:
                // Abbotabad
                objLevelsData.AbbotabadPoints += points;
                break;
            case 3:
                // Cholistan
                objLevelsData.CholistanPoints += points;
                break;
            case 4:
                // Jhal Magsi
                objLevelsData.JhalMagsiPoints += points;
                break;
            default:
                break;
        }
        UpdateMainFile();
    }
}
