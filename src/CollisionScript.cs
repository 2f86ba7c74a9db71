/*
 * Enforces passing race checkpoints in order. Awake copies the current selection from the
 * RuntimeAssetsManager singleton and clears its fail flag. Start counts the objects tagged as
 * checkpoints and shows that number. When the vehicle body enters, this checkpoint is consumed
 * only if it is the start or its predecessor in cpCollidersArray is gone. Otherwise the shared
 * fail flags are raised, and every checkpoint's Update then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionScript : MonoBehaviour
{

    public AudioSource objAudioSource;
    public AudioClip AC_CPCollision;
    public Text RemCheckPoint;
    int selectedVehicleIndex;
    string selectedVehicleName = string.Empty;
    string selectedLocationName;
    int selectedLocationIndex;
    int selectedLocationPoints;
    int selectedLevelId;
    int totalPoints;
    /// <summary>
    /// Ordered list set in the inspector, from the start collider onward; a checkpoint's validity
    /// depends on the entry before it.
    /// </summary>
    public GameObject[] cpCollidersArray;
    GameObject[] cpColliders;

    void Start()
    {
        cpColliders = GameObject.FindGameObjectsWithTag("CheckPointCollider");
        RemCheckPoint.text = (cpColliders.Length).ToString();
    }

    void Awake()
    {
        // Reset here so a fail flag still set from an earlier run does not make Update destroy
        // checkpoints straight away.
        RuntimeAssetsManager.objRAManagerControl.isLevelFail = false;
        selectedLocationName = RuntimeAssetsManager.objRAManagerControl.selectedLocationName;
        selectedLocationIndex = RuntimeAssetsManager.objRAManagerControl.selectedLocationIndex;
        selectedVehicleName = RuntimeAssetsManager.objRAManagerControl.selectedVehicleName;
        selectedVehicleIndex = RuntimeAssetsManager.objRAManagerControl.selectedVehicleIndex;
        selectedLevelId = RuntimeAssetsManager.objRAManagerControl.selectedlevelId;
        selectedLocationPoints = CommonFunctionalities.GetLocationPoints(selectedLocationIndex);

        objAudioSource.playOnAwake = false;
    }

    void Update()
    {
        // Every checkpoint, reached or not, removes itself once any checkpoint reports a failure.
        if (RuntimeAssetsManager.objRAManagerControl.isLevelFail)
            Destroy(gameObject);
    }


    void OnTriggerEnter(Collider other)
    {

        // Only the spawned vehicle body collider counts, matched by its clone name.
        if (other.name == "Vehicle_Body_Collider(Clone)")
        {
            for (int i = 0; i < cpCollidersArray.Length; i++)
            {
                if (this.gameObject == cpCollidersArray[i])
                {
                    if (this.gameObject.name == "startCollider")
                    {
                        objAudioSource.PlayOneShot(AC_CPCollision, 0.7f);
                        Destroy(this.gameObject);
                        this.gameObject.tag = "Untagged";
                        // Destroy is deferred to the end of the frame, so the name can still be
                        // read here; the untagged checkpoint no longer counts as remaining.
                        Debug.Log("Check point destroyed : " + this.gameObject.name);
                    }
                    else if (cpCollidersArray[i - 1] == null)
                    {
                        // Reached when the previous entry has been destroyed; Unity's overloaded
                        // == treats a destroyed object as null. For example, entry 2 is accepted
                        // only after entry 1 was passed.
                        objAudioSource.PlayOneShot(AC_CPCollision, 0.7f);
                        Destroy(this.gameObject);
                        this.gameObject.tag = "Untagged";
                        Debug.Log("Check point destroyed : " + this.gameObject.name);
                    }
                    else
                    {
                        // The previous checkpoint still exists, so one was skipped; this marks the
                        // level failed and records the miss.
                        RuntimeAssetsManager.objRAManagerControl.isLevelFail = true;
                        RuntimeAssetsManager.objRAManagerControl.isCpMissed = true;
                    }
                }

                // Runs once for every array entry, not only for the match, and each pass gives the
                // same count.
                cpColliders = GameObject.FindGameObjectsWithTag("CheckPointCollider");
                RemCheckPoint.text = (cpColliders.Length).ToString();

            }
        }
    }
}
