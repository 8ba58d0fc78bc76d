/*
 * Runs the main menu. It seeds saved defaults on first launch and opens the mode selection, about
 * and settings panels or external pages. It also sells ad removal and shows an exit ad on the back
 * key. The once flag, cleared by a two-second coroutine or when the menu is re-enabled, limits
 * that exit ad to one call per window.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour,IGSSInAppPurchases
{
    public GameObject ModeSelectionCanvas;
    public GameObject aboutUsScreen;
    public GameObject SettingScreen;
    public GameObject btnRateUs;
    public GameObject btnRemoveAds;
    public AudioSource buttonSound;
    /// <summary>
    /// Set while the exit ad is cooling down; Update needs it because GetKey stays true on every
    /// frame the key is held.
    /// </summary>
    private bool once;

    void Start()
    {
        ModeSelectionCanvas.SetActive(false);
        // IsFirstTimeUser reads 0 until set, so this block seeds taxis, strengths, 100 coins and
        // level progress only on the first launch, then sets the flag to 1.
        if (PlayerPrefs.GetInt("IsFirstTimeUser",0)==0)
        {
            PlayerPrefs.SetInt("CurrentTaxi", 1);
            PlayerPrefs.SetInt("Taxi1Unlocked", 1);
            PlayerPrefs.SetInt("Taxi2Unlocked", 0);
            PlayerPrefs.SetInt("Taxi3Unlocked", 0);
            PlayerPrefs.SetInt("Taxi4Unlocked", 0);
            PlayerPrefs.SetInt("Taxi1Strength", 5);
            PlayerPrefs.SetInt("Taxi2Strength", 7);
            PlayerPrefs.SetInt("Taxi3Strength", 10);
            PlayerPrefs.SetInt("Taxi4Strength", 12);
            PlayerPrefs.SetInt("MyCoins", 100);
            PlayerPrefs.SetInt("IsFirstTimeUser", 1);
            PlayerPrefs.SetInt("CurrentLevel", 1);
            PlayerPrefs.SetInt("CurrentLevel_Challenge", 1);
            PlayerPrefs.SetInt("LevelUnlocked", 1);
            PlayerPrefs.SetInt("LevelUnlocked_Challenge", 1);

        }
    }

    void OnEnable()
    {
        ModeSelectionCanvas.SetActive(false);
        // Disabling the menu ends allowAgain, so the back key is allowed again here.
        once = false;

    }
    void Update()
    {
        // Without the once guard, holding Escape would request the exit ad every frame; with it,
        // at most one request happens per two seconds.
        if(Input.GetKey(KeyCode.Escape)&&!once)
        {
            once = true;
            StartCoroutine(allowAgain());
            ConsoliPELDERIXUtills.showExitAd();
        }
    }


    /// <summary>
    /// Clears once after two seconds; WaitForSeconds follows Time.timeScale, so a paused game
    /// delays the reset.
    /// </summary>
    IEnumerator allowAgain()
    {
        yield return new WaitForSeconds(2);
        once = false;
    }
    #region ButtonCallBacks
    public void PlayButtonClicked()
    {
        buttonSound.Play();
        ModeSelectionCanvas.SetActive(true);
        CustomAnalytics.logDesignEvent("Play Button Clicked");
    }

    public void AboutUsButtonClicked()
    {
        buttonSound.Play();
        aboutUsScreen.SetActive(true);
    }

    public void SettingButtonClicked()
    {
        buttonSound.Play();
        SettingScreen.SetActive(true);
    }

    public void RemoveAdsButtonClicked()
    {
        buttonSound.Play();
        PELDERIXInAppPurchases.PurchaseItem(PELDERIXInAppPurchases.instance.SKUS[0].ID, this);
    }

    /// <summary>
    /// Only the SKU 0 id hides the remove-ads button and turns ads off, but the analytics event is
    /// logged for any successful id.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(PELDERIXInAppPurchases.instance.SKUS[0].ID))
        {

            btnRemoveAds.SetActive(false);
            ConsoliPELDERIXUtills.removeAds();
        }
        CustomAnalytics.logDesignEvent("Remove Ads Purchased");
    }

    public void PurchaseFailed(string id)
    {
        
    }

    public void RateUsButtonClicked()
    {
        buttonSound.Play();
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        CustomAnalytics.logDesignEvent("Rate Button Clicked");
    }

    public void CloseAboutUs()
    {
        buttonSound.Play();
        aboutUsScreen.SetActive(false);
    }

    public void CloseSettings()
    {
        buttonSound.Play();
        SettingScreen.SetActive(false);
    }

    public void PolicyButton()
    {
        buttonSound.Play();
        Application.OpenURL("http://studio.example/privacy-policy");
        CustomAnalytics.logDesignEvent("Privacy Policy Button Clicked");
    }

    public void FbButton()
    {
        buttonSound.Play();
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
    public void UtubeButton()
    {
        buttonSound.Play();
        Application.OpenURL("https://plus.google.com/+ExampleStudioChannel/posts");
    }

    public void MoreGames()
    {
        buttonSound.Play();
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
        CustomAnalytics.logDesignEvent("More Games Button Clicked");
    }
    #endregion ButtonCallBacks
}
