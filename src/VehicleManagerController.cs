/*
 * Spawns the player's vehicle for the current level and reacts to level and vehicle events. Start
 * reads the mode (0 normal, 1 challenge) and the chosen taxi from PlayerPrefs and subscribes
 * handlers. It then passes the level child chosen by the stored level number to initVehicle. That
 * method places the taxi at the level's first child, hands it to the RCC camera and dashboard,
 * raises VehicleHasSet and stores the LevelModel, which the hit, arrow and other-vehicle handlers
 * then read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VehicleManagerController : MonoBehaviour {
    public RCC_Camera rccCamera;
    public RCC_DashboardInputs dashboardInputs;
    /// <summary>
    /// Stored 1-based; the default 1 selects element 0 of vehicles or vehicles_challenge.
    /// </summary>
    private int currentTaxi,currentTaxi_challenge;
    private Transform spawnPosition;
    private GameObject currentTaxiGO, currentTaxiGO_challenge, otherVehicleGO;
    private GameObject currentCutScene;
    private GameObject currentLevel;
    public GameObject[] vehicles,vehicles_challenge;
    private LevelModel levelModel;
    private string customerType;
    private GameObject cutScene;
    public GameObject arrow;
    private int carHitCount;
    private bool isVehicleSet;
    [HideInInspector]
    public bool isCustomerInTaxi;
    private Transform currentDest;
    public Material Atv_Mat;
    public Texture[] atvTexture;

    // Use this for initialization
    void Start () {
        if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            currentTaxi = PlayerPrefs.GetInt("CurrentTaxi", 1);
            Debug.Log(currentTaxi);
        }

        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            currentTaxi_challenge = PlayerPrefs.GetInt("CurrentTaxi_Challenge", 1);

            // Sets the ATV skin before the vehicle spawns; changing mainTexture on a material
            // asset affects every renderer that shares it.
            SetTexture();

            Debug.Log(currentTaxi_challenge);
        }



        // LevelHasSet also calls initVehicle, so each time it is raised another vehicle is
        // spawned, on top of the direct call below.
        LevelDelegates.Instance.LevelHasSet += initVehicle;


        VehicleDelegates.Instance.InitiateOtherVehicle += InitOtherVehicle;
        VehicleDelegates.Instance.PlayCutScene += PlayCutScene;
        LevelDelegates.Instance.TimerOver += TimeOver;
        VehicleDelegates.Instance.DestionationVisible += DestionationVisible;
        LevelDelegates.Instance.ReachedCustomer += HandleUserReachedCustomer;
        LevelDelegates.Instance.CustomerInTaxi += CustomerInTaxi;
        VehicleDelegates.Instance.CarHit += CarHit;
        VehicleDelegates.Instance.ShowBikeCustomers += ShowBikeCustomers;
        VehicleDelegates.Instance.HideBikeCustomers += HideBikeCustomers;

        if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            // Levels are 1-based: CurrentLevel 3 selects child index 2 of the LevelController
            // object.
            initVehicle(FindObjectOfType<LevelController>().gameObject.transform.

                GetChild(PlayerPrefs.GetInt("CurrentLevel", 1) - 1).gameObject);
        }

        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            initVehicle(FindObjectOfType<LevelController>().gameObject.transform.

                GetChild(PlayerPrefs.GetInt("CurrentLevel_Challenge", 1) - 1).gameObject);
        }

    }


    private void SetTexture()
    {


        // textureNo 0 to 3 picks the same array index; any other value leaves the material
        // unchanged.
        if (GameConstants.textureNo == 0)
        {
            Atv_Mat.mainTexture = atvTexture[0];
        }

        else if (GameConstants.textureNo == 1)
        {
            Atv_Mat.mainTexture = atvTexture[1];
        }

        else if (GameConstants.textureNo == 2)
        {
            Atv_Mat.mainTexture = atvTexture[2];
        }

        else if (GameConstants.textureNo == 3)
        {

            Atv_Mat.mainTexture = atvTexture[3];
        }


        Debug.Log(GameConstants.textureNo);
    }

    private void HandleUserReachedCustomer()
    {
        // On criminal levels the guide arrow disappears one second after the customer is reached,
        // through the coroutine started by name.
        if (levelModel.isCriminal)
            StartCoroutine("HideArrow");
    }

    private IEnumerator HideArrow()
    {
        yield return new WaitForSeconds(1);
        arrow.SetActive(false);
    }

    private void initVehicle(GameObject levelGO)
    {
            Debug.Log("Init Vehilce");

            currentLevel = levelGO;
            // The level's first child is the player spawn point; its fourth child holds the other
            // vehicle's spot.
            spawnPosition = levelGO.transform.GetChild(0);

        if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            InstantiateVehicle(vehicles[currentTaxi - 1]);
        }

        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            InstantiateVehicle(vehicles_challenge[currentTaxi_challenge - 1]);
        }


        // Assigned after spawning; CarHit and InitOtherVehicle read it, so they rely on
        // initVehicle having run.
        levelModel = currentLevel.GetComponent<LevelModel>();
    }

        public void ShowBikeCustomers()
        {
        }

        public void HideBikeCustomers()
        {
        }

       

    public void InitOtherVehicle()
    {

        // Checked in order cop, spy, criminal; cop and spy share vehicles[5], criminal uses
        // vehicles[4], and a level with none of these flags gets nothing.
        if (levelModel.isCop)
        {
            InstantiateOtherVehicle(vehicles[5]);
        }

        else if (levelModel.isSpy)
        {
            InstantiateOtherVehicle(vehicles[5]);
        }
        else if (levelModel.isCriminal)
        {
            InstantiateOtherVehicle(vehicles[4]);
        }
    } 
    private void InstantiateVehicle(GameObject taxi)
    {


        if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            currentTaxiGO = Instantiate(taxi);
            Debug.Log(spawnPosition.gameObject.name + " " + spawnPosition.transform.parent.gameObject.name);
            currentTaxiGO.transform.position = spawnPosition.position;
            currentTaxiGO.transform.rotation = spawnPosition.rotation;
            rccCamera.SetPlayerCar(currentTaxiGO);
            // MapCameraController follows the vehicle announced here.
            VehicleDelegates.Instance.VehicleHasSet(currentTaxiGO);

            dashboardInputs.carController = currentTaxiGO.GetComponent<RCC_CarControllerV3>();


        }

        else if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            currentTaxiGO_challenge = Instantiate(taxi);
            currentTaxiGO_challenge.transform.position = spawnPosition.position;
            currentTaxiGO_challenge.transform.rotation = spawnPosition.rotation;
            rccCamera.SetPlayerCar(currentTaxiGO_challenge);
            VehicleDelegates.Instance.VehicleHasSet(currentTaxiGO_challenge);

            dashboardInputs.carController = currentTaxiGO_challenge.GetComponent<RCC_CarControllerV3>();
        }

        isVehicleSet = true;
    }

    private void InstantiateOtherVehicle(GameObject otherVehicle)
    {
        // There is no Instantiate call: the referenced object itself is moved and activated, so
        // repeated calls reuse that one object.
        Transform otherVehiclePos = currentLevel.transform.GetChild(3);
        otherVehicleGO = otherVehicle;
        otherVehicleGO.transform.position = otherVehiclePos.position;
        otherVehicleGO.transform.rotation = otherVehiclePos.rotation;
        otherVehicleGO.SetActive(true);
    }

    private void IgniteVehicle()
    {
    }

    private void StartOtherVehicle()
    {
    }
    public void PlayCutScene()
    {
        // Raises CustomerInTaxi straight away, which reaches the CustomerInTaxi handler subscribed
        // in Start.
        LevelDelegates.Instance.CustomerInTaxi();
    }

    public void CustomerInTaxi()
    {
        isCustomerInTaxi = true;
    }

    /// <summary>
    /// Cop levels end as "caught" at 5 hits. All other levels end as "busted" at the stored
    /// strength for the mode's chosen taxi, or 5 if none is stored. The count is never reset, so once
    /// the limit is reached every later hit raises TimerOver again.
    /// </summary>
    public void CarHit()
    {
        carHitCount++;

        // The damage bar is refreshed on every hit, before the limit is checked.
        GameDelegates.Instance.InitDamageBar();
        if (levelModel.isCop)
        {
            if (carHitCount >= 5)
                LevelDelegates.Instance.TimerOver("caught");
        }

        else if(carHitCount>=PlayerPrefs.GetInt("Taxi"+(PlayerPrefs.GetInt("ModeSelection") == 0 ? currentTaxi : currentTaxi_challenge)+"Strength",5))
        {
            // The key is the same in both modes: with challenge taxi 2 it reads Taxi2Strength, and
            // a stored 3 ends the level on the third hit.
            LevelDelegates.Instance.TimerOver("busted");
        }
    }

    public void DestionationVisible(bool flag)
    {
        // The guide arrow shows only while the destination is not visible.
        arrow.SetActive(!flag);
    }

    public void TimeOver(string type)
    {
    }

}
