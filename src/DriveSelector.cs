/*
 * Sets the driving behavior on the shared RCC_Settings instance from one of two buttons and logs
 * the choice. It then hides this panel and opens the vehicle selection panel that matches the
 * saved ModeSelection value. The back button instead reactivates backScreen, which OnEnable hides
 * each time this panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
public class DriveSelector : MonoBehaviour {
    public GameObject backScreen;
    public GameObject Challenge_VehilceSelection;
    public GameObject VehilceSelection;

    void OnEnable()
    {
        backScreen.SetActive(false);
    }
	
	public void selectFunMode()
    {
        RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
        CustomAnalytics.logDesignEvent("Easy Driving Mode Selected");
        nextPressed();
    }
    public void selectDriftingMode()
    {
        RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;
        CustomAnalytics.logDesignEvent("Pro Driving Mode Selected");
        nextPressed();
    }
    public void backPressed()
    {

        backScreen.SetActive(true);
        this.gameObject.SetActive(false);
    }

    void nextPressed()
    {
        // ModeSelection 0 opens the normal vehicle panel and 1 the challenge panel; any other
        // value leaves this panel active and nothing else changes.
        if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            VehilceSelection.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            Challenge_VehilceSelection.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }
}
