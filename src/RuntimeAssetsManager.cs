/*
 * Keeps one scene-surviving instance that holds the chosen location, vehicle and level plus
 * round-outcome flags, and mirrors the selections to a binary file under persistentDataPath. Other
 * scripts reach it through the static field, change values and call UpdateFile to save them.
 */
using UnityEngine;
using System.IO;

public class RuntimeAssetsManager : MonoBehaviour
{
    public static RuntimeAssetsManager objRAManagerControl;

    public string selectedVehicleName;
    public int selectedVehicleIndex;
    public string selectedLocationName;
    public int selectedLocationIndex;
    public int selectedlevelId;

    public bool isLevelFail;
    public bool isLevelSuccess;
    public bool isVehicleDestroyed;
    public bool isCpMissed;
    public bool isNewLocationUnlocked;

    public void Awake()
    {
        if(objRAManagerControl == null)
        {
            DontDestroyOnLoad(gameObject);    
            objRAManagerControl = this;
            // A file left from an earlier session is deleted so the record starts again from this
            // instance's field values.
            if (File.Exists(Application.persistentDataPath + "/PORJR_RAM.dat"))
            {
                File.Delete(Application.persistentDataPath + "/PORJR_RAM.dat");
            }
            CreateFile();
        }
        else if(objRAManagerControl != this)
        {
            // A later copy, such as one in a reloaded scene, removes itself so only the first
            // instance keeps state.
            Destroy(gameObject);
        }  
    }

    /// <summary>
    /// Runs after Awake, so the values just read back from the file are replaced by defaults in
    /// memory; the file keeps them until UpdateFile runs.
    /// </summary>
    void Start()
    {
        selectedLocationName = string.Empty;
        selectedLocationIndex = 0;
        selectedVehicleName = string.Empty;
        selectedVehicleIndex = 0;
        selectedlevelId = 0;

        isLevelFail = false;
        isLevelSuccess = false;
        isVehicleDestroyed = false;
        isCpMissed = false;
        isNewLocationUnlocked = false;
    }

    void CreateFile()
    {
        // The field order here is the record layout that LoadFile and UpdateFile must match:
        // location name, location index, vehicle name, vehicle index, level id.
        BinaryWriter writer = new BinaryWriter(File.Create(Application.persistentDataPath + "/PORJR_RAM.dat"));
        // A null name becomes an empty string, because BinaryWriter throws on a null string.
        writer.Write(selectedLocationName ?? string.Empty);
        writer.Write(selectedLocationIndex);
        writer.Write(selectedVehicleName ?? string.Empty);
        writer.Write(selectedVehicleIndex);
        writer.Write(selectedlevelId);
        writer.Close();
        LoadFile();
    }

    void LoadFile()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_RAM.dat"))
        {
            BinaryReader reader = new BinaryReader(File.Open(Application.persistentDataPath + "/PORJR_RAM.dat", FileMode.Open));
            selectedLocationName = reader.ReadString();
            selectedLocationIndex = reader.ReadInt32();
            selectedVehicleName = reader.ReadString();
            selectedVehicleIndex = reader.ReadInt32();
            selectedlevelId = reader.ReadInt32();
            reader.Close();
        }
        else
        {
            CreateFile();
        }
    }

    public void UpdateFile()
    {
        if (File.Exists(Application.persistentDataPath + "/PORJR_RAM.dat"))
        {
            // Opening instead of creating writes over the start of the existing file without
            // truncating it; LoadFile reads only the five fields, so trailing bytes are never
            // read.
            BinaryWriter writer = new BinaryWriter(File.Open(Application.persistentDataPath + "/PORJR_RAM.dat", FileMode.Open));
            writer.Write(selectedLocationName ?? string.Empty);
            writer.Write(selectedLocationIndex);
            writer.Write(selectedVehicleName ?? string.Empty);
            writer.Write(selectedVehicleIndex);
            writer.Write(selectedlevelId);
            writer.Close();
        }
        else
        {
            CreateFile();
        }
    }
}
