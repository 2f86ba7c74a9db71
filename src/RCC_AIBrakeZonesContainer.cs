/*
 * Draws each listed brake zone in the editor as a translucent red box sized from that zone's
 * BoxCollider.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

    public List<Transform> brakeZones = new List<Transform>();

    void OnDrawGizmos() {

        for (int i = 0; i < brakeZones.Count; i++) {

            // Drawing at the origin under the zone's own matrix makes the box follow the zone's
            // position, rotation and scale; every entry needs a BoxCollider.
            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1f, 0f, 0f, .25f);
            Vector3 scale = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, scale);


        }


    }

}
