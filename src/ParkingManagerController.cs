/*
 * Turns a marker into a parking zone. While an object tagged "Bike" stays inside, parkingFill
 * grows by 0.5 per second, so it is full after about two seconds; leaving the zone hides it and
 * resets it to zero. When the bar is full, the zone raises ReachedCustomer if the same object has
 * a PointModel, or ReachedDestination if it does not.
 */
using UnityEngine;
using UnityEngine.UI;
public class ParkingManagerController : MonoBehaviour
{

    bool startFilling;
    bool once;
    public bool isParked;
    public bool isStop;
    bool isReached;

    public Image parkingFill;
    void Start()
    {
        isParked = false;

        startFilling = false;
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.transform.tag.Equals("Bike"))
        {
            parkingFill.gameObject.SetActive(true);
            startFilling = true;
            parkingFill.fillAmount = 0f;
        }
    }

    private void OnTriggerStay(Collider collider)
    {

        if (collider.gameObject.transform.tag.Equals("Bike"))
        {
            if (parkingFill.fillAmount < 1)
            {
                // Adding 0.5 × deltaTime each frame gives 0.5 per second, so the bar fills from 0
                // to 1 in about two seconds.
                parkingFill.fillAmount += 0.5f * Time.deltaTime;
            }
            else
            {
                // isReached is never cleared, so each zone reports only once, even if the bike
                // leaves and enters again.
                if (!isReached)
                {
                    parkingFill.gameObject.SetActive(false);
                    if (transform.gameObject.GetComponent<PointModel>())
                    {

                        LevelDelegates.Instance.ReachedCustomer();
                    }
                    else
                    {

                        LevelDelegates.Instance.ReachedDestination();
                    }
                    isReached = true;
                }

            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.transform.tag.Equals("Bike"))
        {
            parkingFill.gameObject.SetActive(false);
            startFilling = false;
            parkingFill.fillAmount = 0f;
        }
    }


    void LevelComplete()
    {
        Destroy(this.gameObject);
    }


}
