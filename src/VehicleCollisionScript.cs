/*
 * Fails the level and marks the vehicle destroyed when this object hits one named VehicleCollider,
 * but only while no outcome is set yet.
 */
using UnityEngine;

public class VehicleCollisionScript : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.name == "VehicleCollider" && (!RuntimeAssetsManager.objRAManagerControl.isLevelFail && !RuntimeAssetsManager.objRAManagerControl.isLevelSuccess))
        {
            RuntimeAssetsManager.objRAManagerControl.isLevelFail = true;
            RuntimeAssetsManager.objRAManagerControl.isVehicleDestroyed = true;
        }
    }
}
