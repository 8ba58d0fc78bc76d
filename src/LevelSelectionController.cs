/*
 * Drives a carousel of level cards for career mode (ModeSelection 0, ten cards) or challenge mode
 * (ModeSelection 1, right arrow stops at card 5). iTween slides the cards, and
 * currentLevelSelected tracks the card in the center. After each move CheckButtonUnlock compares
 * that index with the saved unlock count to show either the select button or the lock. Selecting
 * an unlocked level saves it as the current level and loads the matching gameplay scene. An
 * unlock-all purchase or a rewarded video offers other routes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionController : MonoBehaviour, IGSSInAppPurchases
{
    #region Variables
    public GameObject vehicleSelectionCanvas;
    public Transform positionLeft;
    public Transform positionMain;
    public Transform positionRight;
    public GameObject card_1;
    public GameObject card_2;
    public GameObject card_3;
    public GameObject card_4;
    public GameObject card_5;
    public GameObject card_6;
    public GameObject card_7;
    public GameObject card_8;
    public GameObject card_9;
    public GameObject card_10;
    public GameObject loadingScreen;
    public GameObject btnLeft;
    public GameObject btnRight;
    public GameObject btnUnlockAll;
    public GameObject btnSelect;
    public GameObject btnSelect_Disabled;
    /// <summary>
    /// Level number used by the rewarded-video path; the arrow handlers keep it equal to the new
    /// index, and WatchVideo copies the index into it again before showing the ad.
    /// </summary>
    public int LevelNo;
    public GameObject iconLock;
    /// <summary>
    /// One-based index of the centered card; it starts at 1, and only the arrow handlers change it,
    /// one step at a time.
    /// </summary>
    int currentLevelSelected = 1;
    public AudioSource buttonSound;
    public AudioSource scrollSound;
    
    #endregion


    #region Initializations
    void Awake()
    {
    }

    void Start()
    {
        
        vehicleSelectionCanvas.SetActive(false);
        btnSelect.SetActive(true);
        btnSelect_Disabled.SetActive(false);
        iconLock.SetActive(false);
        // Hides the unlock-all button once every level of the current mode is open, 10 for career
        // and 5 for challenge; the default of 1 means only the first level is open.
        if (PlayerPrefs.GetInt("ModeSelection")==0)
        {
            if (PlayerPrefs.GetInt("LevelUnlocked", 1) == 10)
            {
                btnUnlockAll.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            if (PlayerPrefs.GetInt("LevelUnlocked_Challenge", 1) == 5)
            {
                btnUnlockAll.SetActive(false);
            }
        }
        // Start always shows card 1 with nothing to its left, so the left arrow is hidden and
        // select is enabled, since level 1 is open by default.
        currentLevelSelected = 1;
        btnLeft.SetActive(false);
    }

    void OnEnable()
    {
        vehicleSelectionCanvas.SetActive(false);
    }
    #endregion





    #region ButtonCallBacks
    public void LeftButtonClicked()
    {
        scrollSound.Play();
        // Each case sends the centered card to the right slot, brings the previous card to the
        // center and lowers the index by one; case 1 does nothing because no card comes before the
        // first.
        switch (currentLevelSelected)
        {
            case 1:
                break;
            case 2:
                MoveLeft(card_2, card_1);
                currentLevelSelected = 1;
                LevelNo = 1;
                btnLeft.SetActive(false);
                break;
            case 3:
                MoveLeft(card_3, card_2);
                currentLevelSelected = 2;
                LevelNo = 2;
                break;
            case 4:
                MoveLeft(card_4, card_3);
                currentLevelSelected = 3;
                LevelNo = 3;
                break;
            case 5:
                MoveLeft(card_5, card_4);
                currentLevelSelected = 4;
                LevelNo = 4;
                // Going back from card 5 to 4 in challenge mode shows the right arrow again, which
                // was hidden at the challenge limit of 5.
                if (PlayerPrefs.GetInt("ModeSelection") == 1)
                {
                    btnRight.SetActive(true);
                }
                break;
            case 6:
                MoveLeft(card_6, card_5);
                currentLevelSelected = 5;
                LevelNo = 5;
                break;
            case 7:
                MoveLeft(card_7, card_6);
                currentLevelSelected = 6;
                LevelNo = 6;
                break;
            case 8:
                MoveLeft(card_8, card_7);
                currentLevelSelected = 7;
                LevelNo = 7;
                break;
            case 9:
                MoveLeft(card_9, card_8);
                currentLevelSelected = 8;
                LevelNo = 8;
                break;
            case 10:
                MoveLeft(card_10, card_9);
                currentLevelSelected = 9;
                LevelNo = 9;
                // Leaving card 10 shows the right arrow again, which was hidden when the last card
                // was reached.
                btnRight.SetActive(true);
                break;
        }
        // Runs after every click, including case 1, so the lock and select state follows the
        // index.
        CheckButtonUnlock();
    }

    public void RightButtonClicked()
    {
        scrollSound.Play();
        switch (currentLevelSelected)
        {
            // Any index outside 1 to 9 falls into the default case with 1, so the carousel moves
            // to card 2.
            case 1:
            default:
                MoveRight(card_1, card_2);
                currentLevelSelected = 2;
                LevelNo = 2;
                btnLeft.SetActive(true);
                break;
            case 2:
                MoveRight(card_2, card_3);
                currentLevelSelected = 3;
                LevelNo = 3;
                break;
            case 3:
                MoveRight(card_3, card_4);
                currentLevelSelected = 4;
                LevelNo = 4;
                break;
            case 4:
                MoveRight(card_4, card_5);
                currentLevelSelected = 5;
                LevelNo = 5;
                // Card 5 is the last challenge level, so in that mode the right arrow is hidden
                // here.
                if (PlayerPrefs.GetInt("ModeSelection") == 1)
                {
                    btnRight.SetActive(false);
                }
                break;
            case 5:
                MoveRight(card_5, card_6);
                currentLevelSelected = 6;
                LevelNo = 6;
                break;
            case 6:
                MoveRight(card_6, card_7);
                currentLevelSelected = 7;
                LevelNo = 7;
                break;
            case 7:
                MoveRight(card_7, card_8);
                currentLevelSelected = 8;
                LevelNo = 8;
                break;
            case 8:
                MoveRight(card_8, card_9);
                currentLevelSelected = 9;
                LevelNo = 9;
                break;
            case 9:
                MoveRight(card_9, card_10);
                btnRight.SetActive(false);
                currentLevelSelected = 10;
                LevelNo = 10;
                break;
        }
        CheckButtonUnlock();
    }

    /// <summary>
    /// Slides the outgoing card to the left slot and the incoming card to the center, each over one
    /// second; a Vector3 built from two values gets a z of 0.
    /// </summary>
    void MoveRight(GameObject card1, GameObject card2)
    {
        iTween.MoveTo(card1, new Vector3(positionLeft.position.x, positionRight.position.y), 1);
        iTween.MoveTo(card2, new Vector3(positionMain.position.x, positionMain.position.y), 1);
    }

    /// <summary>
    /// Mirror of MoveRight: the outgoing card goes to the right slot and the incoming card to the
    /// center.
    /// </summary>
    void MoveLeft(GameObject card1, GameObject card2)
    {
        iTween.MoveTo(card1, new Vector3(positionRight.position.x, positionRight.position.y), 1);
        iTween.MoveTo(card2, new Vector3(positionMain.position.x, positionMain.position.y), 1);
    }
    #endregion




    #region GraphicFunctionalities
    /// <summary>
    /// Example: in career mode with LevelUnlocked at 3 and card 4 centered, 3 &gt;= 4 is false, so
    /// the lock icon and the disabled select button are shown.
    /// </summary>
    void CheckButtonUnlock()
    {
        if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            if (PlayerPrefs.GetInt("LevelUnlocked", 1) >= currentLevelSelected)
            {
                iconLock.SetActive(false);
                btnSelect.SetActive(true);
                btnSelect_Disabled.SetActive(false);
            }
            else
            {
                iconLock.SetActive(true);
                btnSelect.SetActive(false);
                btnSelect_Disabled.SetActive(true);
            }
        }
        // The two mode checks are separate ifs; for a ModeSelection other than 0 or 1 neither
        // runs, and the buttons keep their previous state.
        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
        if (PlayerPrefs.GetInt("LevelUnlocked_Challenge", 1) >= currentLevelSelected)
        {
            iconLock.SetActive(false);
            btnSelect.SetActive(true);
            btnSelect_Disabled.SetActive(false);
        }
        else
        {
            iconLock.SetActive(true);
            btnSelect.SetActive(false);
            btnSelect_Disabled.SetActive(true);
        }
        }

    }
    #endregion
    #region BottomUIButtonsCallBacks

    /// <summary>
    /// Repeats the unlock check instead of relying on which button is visible, so a locked level
    /// never loads here; the chosen level is written to PlayerPrefs before the gameplay scene
    /// begins loading.
    /// </summary>
    public void SelectButtonClicked()
    {
        if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            if (PlayerPrefs.GetInt("LevelUnlocked", 1) >= currentLevelSelected)
            {
                buttonSound.Play();
                ConsoliPELDERIXUtills.showAd(5);
                Debug.Log("career mode");
                loadingScreen.SetActive(true);
                PlayerPrefs.SetInt("CurrentLevel", currentLevelSelected);
                SceneManager.LoadSceneAsync("GamePlay");
            }
        }
        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            if (PlayerPrefs.GetInt("LevelUnlocked_Challenge", 1) >= currentLevelSelected)
            {
                buttonSound.Play();
                ConsoliPELDERIXUtills.showAd(5);
                Debug.Log("challenge mode");
                loadingScreen.SetActive(true);
                PlayerPrefs.SetInt("CurrentLevel_Challenge", currentLevelSelected);
                SceneManager.LoadSceneAsync("GamePlay_Challenge");
            }
        }
    }

    public void UnlockAllButtonClicked()
    {
        buttonSound.Play();
        // SKU index 1 unlocks the career levels, index 3 the challenge levels; PurchaseSuccessful
        // handles both.
        int sku = PlayerPrefs.GetInt("ModeSelection") == 1 ? 3 : 1;
        PELDERIXInAppPurchases.PurchaseItem(PELDERIXInAppPurchases.instance.SKUS[sku].ID,this);

    }
    #endregion

    #region In App Purchase 

    /// <summary>
    /// Compares the returned id with both unlock SKUs, because either mode can start a purchase. A
    /// match raises the saved unlock count to that mode's maximum and clears the lock from the card
    /// now shown. Any other id changes nothing.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(PELDERIXInAppPurchases.instance.SKUS[1].ID))
        {


            PlayerPrefs.SetInt("LevelUnlocked", 10);
            btnUnlockAll.SetActive(false);
            btnSelect.SetActive(true);
            btnSelect_Disabled.SetActive(false);
            iconLock.SetActive(false);
        }
        if (id.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))

        {
            PlayerPrefs.SetInt("LevelUnlocked_Challenge", 5);
            btnUnlockAll.SetActive(false);
            btnSelect.SetActive(true);
            btnSelect_Disabled.SetActive(false);
            iconLock.SetActive(false);
           
        }
    }
    /// <summary>
    /// A failed purchase leaves every saved value and button state as it was.
    /// </summary>
    public void PurchaseFailed(string id)
    {
       
    }
    #endregion
    /// <summary>
    /// Opens the vehicle selection canvas on top; this panel itself stays active.
    /// </summary>
    public void BackButtonClicked()
    {
        buttonSound.Play();
        vehicleSelectionCanvas.SetActive(true);
    }

    /// <summary>
    /// Lets the player start the centered level by watching a rewarded video. The handler is
    /// removed before it is added, so repeated clicks never register it twice.
    /// </summary>
    public void WatchVideo()
    {
        Debug.Log("watch video clicked");
        LevelNo = currentLevelSelected;
        Debug.Log("LevelNo " + LevelNo);
        ConsoliAds.onRewardedVideoAdShownEvent -= PlayWatchVedioLevel;
        ConsoliAds.onRewardedVideoAdShownEvent += PlayWatchVedioLevel;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    /// <summary>
    /// Unsubscribes so the static ad event no longer calls into this destroyed controller.
    /// </summary>
    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= PlayWatchVedioLevel;
    }

    /// <summary>
    /// Unsubscribes first so it runs once per ad, then saves LevelNo under the career key
    /// CurrentLevel and loads the GamePlay scene.
    /// </summary>
    public void PlayWatchVedioLevel()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= PlayWatchVedioLevel;
        PlayerPrefs.SetInt("CurrentLevel", LevelNo);
        Application.LoadLevel("GamePlay");
    }
}
