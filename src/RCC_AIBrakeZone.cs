/*
 * Stores a single target speed on a zone object; no logic runs here.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour
{

    public float targetSpeed = 50f;

}
