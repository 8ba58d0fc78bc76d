using UnityEngine;

/// <summary>
/// A vehicle selection screen, career or challenge by "ModeSelection": shows one vehicle at a time;
/// select stores an unlocked vehicle's number under the mode's key and opens the level selection.
/// </summary>
public class VehicleSelectionController : MonoBehaviour
{
    public GameObject driveSelection;
    public GameObject levelSelection;
    public GameObject[] vehicles;
    public GameObject iconLock;
    public AudioSource buttonSound;
    /// <summary>
    /// 1-based, as the stored "CurrentTaxi" and the "Taxi<N>Unlocked" flags are.
    /// </summary>
    int currentVehicle = 1;

    void OnEnable()
    {
        levelSelection.SetActive(false);
        ShowVehicle();
    }

    #region ButtonCallBacks
    public void NextButtonClicked()
    {
        buttonSound.Play();
        if (currentVehicle < vehicles.Length)
            currentVehicle++;
        ShowVehicle();
    }

    public void PreviousButtonClicked()
    {
        buttonSound.Play();
        if (currentVehicle > 1)
            currentVehicle--;
        ShowVehicle();
    }

    public void SelectButtonClicked()
    {
        buttonSound.Play();
        // A locked vehicle is refused.
        if (!IsUnlocked())
            return;
        if (PlayerPrefs.GetInt("ModeSelection") == 0)
            PlayerPrefs.SetInt("CurrentTaxi", currentVehicle);
        else if (PlayerPrefs.GetInt("ModeSelection") == 1)
            PlayerPrefs.SetInt("CurrentTaxi_Challenge", currentVehicle);
        // LevelSelectionController hides this screen, its vehicleSelectionCanvas, when it appears.
        levelSelection.SetActive(true);
    }

    public void BackButtonClicked()
    {
        buttonSound.Play();
        driveSelection.SetActive(true);
        this.gameObject.SetActive(false);
    }
    #endregion

    bool IsUnlocked()
    {
        return PlayerPrefs.GetInt("Taxi" + currentVehicle + "Unlocked") == 1;
    }

    void ShowVehicle()
    {
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(i == currentVehicle - 1);
        }
        iconLock.SetActive(!IsUnlocked());
    }
}
