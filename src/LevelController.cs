/*
 * Runs a level's pickup-and-drop flow. Start reads the level number from PlayerPrefs for the
 * selected mode, subscribes handlers to LevelDelegates events, then raises SetTheLevel so that
 * InitLevel runs. Reaching a pickup marker leads to userReachedCustomer, which raises
 * CustomerInTaxi; customerInTaxi may start DelayedCustomer to show the matching drop marker. Each
 * delivery advances currentPoint until it equals numOfCustomer, which ends the level as a success.
 * TimeOver can end the run instead, and the timeOver and customerReached flags stop the later of
 * the two endings from acting.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class LevelController : MonoBehaviour {
	public GameObject levelLoadFadeObj;
	// reference to the current level and point
	private int currentLevel, currentPoint;
	private GameObject currentLevelGO, levelPickingPoints, levelDropingPoints;

	LevelModel currentLevelModel;
	PointModel currentPointModel;
    bool customerReached;
    bool timeOver = false;
    public GameObject TrafficJam, TrafficJam2;
    void Start () {
        Debug.Log("LEVEL CONTROLLER");
       if(PlayerPrefs.GetInt("ModeSelection") == 0)
        currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);
        if (PlayerPrefs.GetInt("ModeSelection") == 1)
            currentLevel = PlayerPrefs.GetInt("CurrentLevel_Challenge", 1);

        // register to the delegates 
        LevelDelegates.Instance.TimerOver += TimeOver;
		// InitLevel has to be subscribed before SetTheLevel is raised below, or that raise would
		// not reach it.
		LevelDelegates.Instance.SetTheLevel += InitLevel;
		LevelDelegates.Instance.ReachedCustomer += userReachedCustomer;
		LevelDelegates.Instance.ReachedDestination += customerReachedDestination;
		LevelDelegates.Instance.CustomerInTaxi += customerInTaxi;

        // initialise the level with SetTheLevel
        LevelDelegates.Instance.SetTheLevel (); 
        
	}

	// this initialises the current level and its point markers
	public void InitLevel () {
		// Level N is taken as child index N-1 (level 3 is child 2), while the loop below matches
		// by the name "Level_3", so child order and names must agree.
		currentLevelGO = transform.GetChild (currentLevel-1).gameObject; // get the current level
		// based on the level number, enable the game object
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).gameObject.name == ("Level_" + currentLevel.ToString ())) {
				transform.GetChild (i).gameObject.SetActive (true); // enable the current level
			} else {
				transform.GetChild (i).gameObject.SetActive (false);
			}
		}

		// Each level object keeps its pickup markers under child 1 and its drop markers under
		// child 2, one marker per customer, both indexed by currentPoint.
		levelPickingPoints = currentLevelGO.transform.GetChild (1).gameObject;
		for (int i = 0; i < levelPickingPoints.transform.childCount; i++) {
			if (i == currentPoint) {
				levelPickingPoints.transform.GetChild (i).gameObject.SetActive (true); // enable the point marker
			} else {
				levelPickingPoints.transform.GetChild (i).gameObject.SetActive (false);
			}
		}

		levelDropingPoints = currentLevelGO.transform.GetChild (2).gameObject;

		levelPickingPoints.SetActive (true);
		levelDropingPoints.SetActive (false);
		currentLevelModel = currentLevelGO.GetComponent<LevelModel> ();
		// inform that level has been set, currentLevel gameobject is sent as argument
		LevelDelegates.Instance.LevelHasSet (currentLevelGO);
		// These traffic jams are only switched on here, for fixed level numbers.
		if(currentLevel == 2 || currentLevel == 8 || currentLevel == 11)
            TrafficJam.SetActive(true);
        if (currentLevel == 4 || currentLevel == 13)
            TrafficJam2.SetActive(true);


        // Only in challenge mode do levels 1, 3, 4 and 5 each show their own collection bar; every
        // other level shows none.
        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            if (currentLevel == 1)
            {
                GameDelegates.Instance.ShowCoinCollectedBar();
            }

            else if (currentLevel == 3)
            {
                GameDelegates.Instance.ShowRingsCollectedBar();
            }
            else if (currentLevel == 4)
            {
                GameDelegates.Instance.ShowStuntCollectedBar();
            }
            else if (currentLevel == 5)
            {
                GameDelegates.Instance.ShowTaskCollectedBar();
            }
           
        }
    }

	// reference to the current level pointer timer
	public void TimeStart () {
		// levelPickingPoints is only assigned in InitLevel, so this must be called after it; the
		// time limit comes from the current pickup marker's PointModel.
		currentPointModel = levelPickingPoints.transform.GetChild (currentPoint).gameObject.GetComponent<PointModel>();
		GameDelegates.Instance.ShowTimer (currentPointModel.numSec); // use the current points set time
		GameDelegates.Instance.InitTimer ();
	}

    void FadeInFadeOut_Effect()
    {
        // Each call creates a new fade panel from the prefab.
        GameObject levelLoadFadePanel = Instantiate(levelLoadFadeObj);
        levelLoadFadePanel.GetComponent<LevelLoadFade>().FadeAndLoadLevel2(Color.black, 1, true);
    }

    /// <summary>
    /// Reached through ReachedCustomer, which ParkingManagerController raises when the bike fills a
    /// marker that has a PointModel.
    /// </summary>
    public void userReachedCustomer () {
        FadeInFadeOut_Effect();
		levelPickingPoints.SetActive (false);
        GameDelegates.Instance.ResetBikeControls();
        
		LevelDelegates.Instance.CustomerInTaxi();
        VehicleDelegates.Instance.ShowBikeCustomers();

    }
    IEnumerator  DelayedCustomer()
    {
        // Real-time wait, so it still finishes when Time.timeScale is 0; the rider then takes the
        // number of the passenger most recently enabled.
        yield return new WaitForSecondsRealtime(0.5f);

        RCC_CharacterController rccCharacter = FindObjectOfType<RCC_CharacterController>();
        rccCharacter.riderVal = Passenger.currentPassenger.passengerNumber;
        rccCharacter.ActivateRider();

        // The drop marker shown has the same index as the pickup marker just reached.
        levelDropingPoints.SetActive (true);
        for (int i = 0; i < levelDropingPoints.transform.childCount; i++) {
            if (i == currentPoint) {
                levelDropingPoints.transform.GetChild (i).gameObject.SetActive (true); // enable the point marker
            } else {
                levelDropingPoints.transform.GetChild (i).gameObject.SetActive (false);
            }
        }
    }

	public void customerInTaxi () {
        // Levels without isCustomer get no rider and no drop marker, but other vehicles still
        // start.
        if (currentLevelModel.isCustomer)
        {
            StartCoroutine(DelayedCustomer());
        }

        VehicleDelegates.Instance.InitiateOtherVehicle(); // show other vehicles

    }


	// customer has reached the destination, but there may be more customers to pick
	public void customerReachedDestination () {
        // After TimeOver has run, deliveries no longer count.
        if (timeOver)
            return;
        // With numOfCustomer 2, the first delivery moves currentPoint from 0 to 1 and shows pickup
        // marker 1; the second moves it to 2, which equals the count and completes the level.
        currentPoint++;
		if (currentPoint == currentLevelModel.numOfCustomer) {
			levelDropingPoints.SetActive (false);
          
            GameDelegates.Instance.ShowLevelSuccessDialog (); // show that level has successfully completed

            GameDelegates.Instance.ManageCoinBar(100);

            // Setting this makes any later TimeOver call return at once.
            customerReached = true;
			GameDelegates.Instance.StopTimerAnim();
            FadeInFadeOut_Effect();
            VehicleDelegates.Instance.HideBikeCustomers();
        }
        else {
            // Before the last customer, the next pickup marker shows, as InitLevel shows the first.
            levelDropingPoints.SetActive (false);
            levelPickingPoints.SetActive (true);
            for (int i = 0; i < levelPickingPoints.transform.childCount; i++)
                levelPickingPoints.transform.GetChild (i).gameObject.SetActive (i == currentPoint);
        }
	}


    public void Through()
    {
    }

    // time's up, reset
    public void TimeOver (string timeType) {
        
        // Once the level has succeeded, a later timer, fuel or caught event changes nothing.
        if (customerReached)
            return;
        // Blocks customerReachedDestination from advancing after this point.
        timeOver = true;
        levelPickingPoints.SetActive(false);
        levelDropingPoints.SetActive(false);
        // "time_over" counts as success only on spy or criminal levels; on other levels it only
        // hides the markers.
        if (timeType == "time_over")
        {
            if (currentLevelModel.isSpy || currentLevelModel.isCriminal)
            {
                GameDelegates.Instance.ShowLevelSuccessDialog();
                GameDelegates.Instance.ManageCoinBar(100);

                customerReached = true;
                GameDelegates.Instance.StopTimerAnim();
            }
        }
        else if (timeType == "fuel")
        {
            GameDelegates.Instance.ShowFuelEndedScreen();
        }
        else if (timeType == "caught")
        {
            // Being caught always ends the level as a success.
            GameDelegates.Instance.ShowLevelSuccessDialog();
            GameDelegates.Instance.ManageCoinBar(100);

            customerReached = true;
            GameDelegates.Instance.StopTimerAnim();
        }

        // The time-over screen appears only for the "time" type.
        if (timeType == "fuel")
            GameDelegates.Instance.ShowFuelEndedScreen();
        else if (timeType == "time")
            GameDelegates.Instance.ShowTimeOverScreen();


    }
}
