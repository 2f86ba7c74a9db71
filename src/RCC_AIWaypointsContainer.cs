/*
 * Draws the waypoint route in the editor: each assigned waypoint gets a small solid sphere and a
 * larger wire sphere, consecutive waypoints are joined by green lines, and a closing line runs
 * from the last waypoint back to the first.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Waypoints Container")]
public class RCC_AIWaypointsContainer : MonoBehaviour {

    public List<Transform> waypoints = new List<Transform>();
    public Transform target;

    void OnDrawGizmos() {

        for (int i = 0; i < waypoints.Count; i++) {

            // Unassigned slots are skipped so the remaining waypoints still draw.
            if (!waypoints[i])
                continue;

            Gizmos.color = new Color(0f, 1f, 1f, .3f);
            Gizmos.DrawSphere(waypoints[i].transform.position, 2);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 20);

            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0) {

                Gizmos.color = Color.green;

                if (i < waypoints.Count - 1)
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);

                // This closing segment needs three or more waypoints; with three, only i = 0
                // passes the check.
                if (i < waypoints.Count - 2)
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);

            }

        }

    }

}
