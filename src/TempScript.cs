/*
 * Runs a race timer through two static flags shared by every instance: the car body entering a
 * trigger sets them, and each instance counts up while the start flag is set and shows the rounded
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempScript : MonoBehaviour
{
    public Text timer;
    float time;
    public static bool isStartColliderHit;
    public static bool isFinishColliderHit;

    private void Start()
    {
        time = 0f;
        isStartColliderHit = false;
        isFinishColliderHit = false;
    }

    private void Update()
    {
        if(isStartColliderHit)
        {
            time += Time.deltaTime;
        }

        // Refreshed every frame even when stopped, so the final time stays visible; Mathf.Round
        // sends halves to even, so 2.5 shows 2.
        timer.text = Mathf.Round(time).ToString();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Car_Body(Clone)")
        {
            // An object named StartCollider starts timing, and any other trigger with this script
            // stops it.
            if(gameObject.name == "StartCollider")
            {
                isStartColliderHit = true;
                isFinishColliderHit = false;
            }
            else
            {
                isFinishColliderHit = true;
                isStartColliderHit = false;
            }
        }
    }
}
