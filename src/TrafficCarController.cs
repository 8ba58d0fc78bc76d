/*
 * Spins four wheels while a splineMove carries the car along its path. It pauses the car for three
 * seconds when it reaches a waypoint picked at random, and StopMoving and StartMoving allow an
 * outside stop and restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficCarController : MonoBehaviour
{

    int counter;
    bool isDriving;
    public int speed = 5;
    public GameObject tyre_1, tyre_2, tyre_3, tyre_4;
    int point;
    SWS.splineMove car;

    // Use this for initialization
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so the stop waypoint is 0 to 19.
        point = Random.Range(0, 20);
        isDriving = true;
        car = gameObject.GetComponent<SWS.splineMove>();
    }


    // Update is called once per frame
    void Update()
    {
        if (isDriving)
        {
            // Adds speed degrees each frame, so the wheel spin rate depends on frame rate.
            counter += speed;
            tyre_1.transform.localRotation = Quaternion.Euler(counter, 0, 0);
            tyre_2.transform.localRotation = Quaternion.Euler(counter, 0, 0);
            tyre_3.transform.localRotation = Quaternion.Euler(counter, 0, 0);
            tyre_4.transform.localRotation = Quaternion.Euler(counter, 0, 0);

            if (car.currentPoint == point)
                StopRandom();
        }
    }

    public void StopMoving()
    {
        // Ends a random stop's wait, so only StartMoving drives the car on.
        StopAllCoroutines();
        isDriving = false;
        car.Pause(0);
    }

    public void StartMoving()
    {
        isDriving = true;
        car.Resume();
    }

    public void StopRandom()
    {
        isDriving = false;
        car.Pause(0);
        StartCoroutine(startAgain());
    }

    IEnumerator startAgain()
    {
        // Lowering point first keeps the car from stopping again at the same waypoint once it
        // resumes; the next stop only happens if the car reaches that lower index.
        point--;
        yield return new WaitForSeconds(3);
        isDriving = true;
        car.Resume();
    }
}
