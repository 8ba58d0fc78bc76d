using UnityEngine;

/// <summary>
/// The mode selection screen: career or challenge is stored as "ModeSelection" 0 or 1, which the
/// menus and the gameplay scenes read, and the drive selection opens over this screen.
/// </summary>
public class ModeSelectionController : MonoBehaviour
{
    public GameObject driveSelection;
    public AudioSource buttonSound;

    #region ButtonCallBacks
    public void CareerButtonClicked()
    {
        SelectMode(0);
    }

    public void ChallengeButtonClicked()
    {
        SelectMode(1);
    }

    public void BackButtonClicked()
    {
        buttonSound.Play();
        this.gameObject.SetActive(false);
    }
    #endregion

    void SelectMode(int mode)
    {
        buttonSound.Play();
        PlayerPrefs.SetInt("ModeSelection", mode);
        // DriveSelector hides this screen, its backScreen, when it appears.
        driveSelection.SetActive(true);
    }
}
