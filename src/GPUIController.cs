/*
 * Runs the gameplay HUD and dialogs for both modes (ModeSelection 0 and 1), receiving most
 * requests as GameDelegates events it subscribes to in Start. Update counts down either the level
 * timer or the fuel gauge, both built on the shared numOfSecs and numSecDeal; running out shows a
 * time-over or fuel-ended screen, guarded by oneScreenTrue, and two seconds later the fail dialog.
 * The fail dialog slows time to 0.001, and a rewarded video can restore 15 seconds of time or fuel
 * and resume play. Completing a level records unlock progress in PlayerPrefs. Every time-scale
 * change goes through manageTimeScale, which keeps the physics step proportional.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;


public class GPUIController : MonoBehaviour {

	public GameObject pauseDialog;
	public GameObject rateUsDialog;
	public GameObject objectiveDialog;
	public GameObject levelFailDialog;
	public GameObject levelCompleteDialog;
	public GameObject loadingScreenDialog;
	public GameObject timeOverScreen;
	public GameObject fuelEndedScreen;
	public GameObject gameControls;
    public GameObject timer;
	public GameObject fuelBar;
	public GameObject damageBar;
	public GameObject dangerBar_Deactive;
	public GameObject dangerBar_Active;
	public GameObject coinBar;
	public GameObject CoinBar_collected;
	public GameObject RingsBar_collected;
	public GameObject StuntBar_collected;
	public GameObject TaskBar_collected;
	public LevelController LevelControllerHandler;
	public GameObject dangerImageScreen;

	/// <summary>
	/// Seconds left on the level timer; for fuel it holds the full capacity that the fill is
	/// divided by. The 200 applies only until showTimerBar or showFuelBar sets it.
	/// </summary>
	private float numOfSecs = 200;
	private bool timerStart;
	private bool dangerStart;
	private bool damageStart;
	private bool fuelStart;
	/// <summary>
	/// Set by whichever failure screen shows first so the other is ignored; the video rewards clear
	/// it so a later failure can show again.
	/// </summary>
	private bool oneScreenTrue;
	/// <summary>
	/// For the timer, the remaining seconds clamped at 0 for display; for fuel, the fuel seconds
	/// remaining.
	/// </summary>
	private float numSecDeal;
	public int totalCoins;
	/// <summary>
	/// Incremented by CoinCollected, which starts level completion when it equals totalCoins.
	/// </summary>
	public int coinsCollected;
	public int totalRings;
	public int RingsCollected;
	public int totalstunts;
	public int StuntCollected;
	/// <summary>
	/// Cleared when a video is requested and set by the first reward, so a repeated shown event
	/// applies the reward once.
	/// </summary>
	private bool isFuelVideo;
	private bool isTimeVideo;

	/// <summary>
	/// Records which failure screen fired: "fuel" or "time".
	/// </summary>
	private string levelFailType = string.Empty;

	void Start () {

		// The other components reach this controller only through these events, so a request
		// raised before this Start has run finds no handler here.
		GameDelegates.Instance.ResetBikeControls += new GameDelegates.BikeControls (ResetBikeControls);
		GameDelegates.Instance.ShowLoadingScreen += new GameDelegates.LoadingScreen (showHideLoadingScreen);
		GameDelegates.Instance.ShowFuelBar += new GameDelegates.FuelBar_S (showFuelBar);
		GameDelegates.Instance.InitFuelBar += new GameDelegates.FuelBar_I (initFuelBar);
		GameDelegates.Instance.ShowDangerBar += new GameDelegates.DangerBar_S (showDangerBar);
		GameDelegates.Instance.InitDangerBar += new GameDelegates.DangerBar_I (initDangerBar);
        GameDelegates.Instance.ShowTimer += new GameDelegates.Timer_S(showTimerBar);
        GameDelegates.Instance.InitTimer += new GameDelegates.Timer_I(initTimer);
		GameDelegates.Instance.ShowDamageBar += new GameDelegates.DamageBar_S(showDamageBar);
		GameDelegates.Instance.InitDamageBar += new GameDelegates.DamageBar_I (initDamageBar);
		GameDelegates.Instance.ShowCoinBar += new GameDelegates.CoinBar_S (ShowCoinBar);
		GameDelegates.Instance.ManageCoinBar += new GameDelegates.CoinBar_M (ManageCoinBar);
		GameDelegates.Instance.ShowLevelSuccessDialog += new GameDelegates.LevelSuccessDialog (ShowCompleteDialog);
		GameDelegates.Instance.ShowLevelFailDialog += new GameDelegates.LevelFailDialog (ShowLevelFailDialog);
		GameDelegates.Instance.ShowRateUsDialog += new GameDelegates.RateUsDialog (ShowRateUsDialog);
		GameDelegates.Instance.ShowObjectiveDialog += new GameDelegates.ObjectiveDialog (ShowObjectiveDialog);
        GameDelegates.Instance.ShowTimeOverScreen += new GameDelegates.TimeOverScreen (ShowTimeOverScreen);
		GameDelegates.Instance.ShowFuelEndedScreen += new GameDelegates.FuelEndedScreen (ShowFuelEndedScreen);
		GameDelegates.Instance.ShowCoinCollectedBar += new GameDelegates.CoinBarCollected_S (showCoinsCollectedBar);
		GameDelegates.Instance.ShowRingsCollectedBar += new GameDelegates.RingBarCollected_S (showRingCollectedBar);
		GameDelegates.Instance.ShowStuntCollectedBar += new GameDelegates.StuntBarCollected_S (showStuntCollectedBar);
		GameDelegates.Instance.ShowTaskCollectedBar += new GameDelegates.TaskBarCollected_S (showTaskBar);
		GameDelegates.Instance.StopTimerAnim += new GameDelegates.StopTime (StopAllTimer);

		// Controls stay hidden until the objective dialog is dismissed.
		gameControls.SetActive (false);

		ShowCoinBar ();

		// Unless the player chose never, each scene start adds one to RateCount and every fifth
		// start shows the rating dialog: stored 4 becomes 5, and 5 % 5 == 0.
		if (PlayerPrefs.GetInt ("RateNever", 0) == 0) {
			PlayerPrefs.SetInt ("RateCount", PlayerPrefs.GetInt ("RateCount", 0) + 1);

			if (PlayerPrefs.GetInt ("RateCount", 1) % 5 == 0) {
				ShowRateUsDialog ();
			}
		}
	
	}

	void Update()
	{

		if (timerStart) {
            // numOfSecs itself goes on down and may end slightly negative; only the copy is
            // clamped. Example: 0.01 left with a 0.016 frame gives -0.006, shown as 0.
            numSecDeal = (numOfSecs -= Time.deltaTime);
			if(numSecDeal <= 0)
			{
                numSecDeal = 0;
				timerStart = false;
				// The event is handled by ShowTimeOverScreen here; the bar is still updated
				// afterwards so the last frame shows zero.
				GameDelegates.Instance.ShowTimeOverScreen();
			}
			ManageTimerBar(TimerUtility.SecToMin(numSecDeal));
		}

		if (fuelStart) {
			ManageFuelBar();
		}
	}

	public void ShowObjectiveDialog(string levelText)
	{
		// Child 3 of the objective dialog must be the Text that shows the level's objective.
		objectiveDialog.transform.GetChild (3).gameObject.GetComponent<Text> ().text = levelText;
		objectiveDialog.SetActive (true);

		// Raising a delegate with no subscribers throws NullReferenceException, hence the check.
		if (SoundDelegate.Instance.StopBikeSounds != null) {
			SoundDelegate.Instance.StopBikeSounds ();
		}

	}

	public void HideObjectiveDialog()
	{
		if (SoundDelegate.Instance.StartBikeSounds != null) {
			SoundDelegate.Instance.StartBikeSounds ();
		}

		objectiveDialog.SetActive (false);
		gameControls.SetActive (true);
		// Dismissing the objective is what starts play: controls appear and the level controller's
		// TimeStart is called.
		LevelControllerHandler.TimeStart ();
	}

	public void ShowPauseDialog()
	{
        // 0.001 nearly freezes play, and manageTimeScale shrinks the physics step to match.
        manageTimeScale(0.001f);
		pauseDialog.SetActive (true);
		SoundDelegate.Instance.StopBikeSounds ();

		CustomAnalytics.logDesignEvent ("Pause Button Clicked");

		ConsoliGSSUtills.showAd (AdType.Video);
	}

	public void ResumeGame()
	{
		manageTimeScale(1f);
		pauseDialog.SetActive (false);
		rateUsDialog.SetActive (false);
		SoundDelegate.Instance.StartBikeSounds ();
	}

	public void NextLevel()
	{

		// Mode 0 advances CurrentLevel, capped at 10: level 10 becomes 11, then is clamped back to
		// 10, so the last level reloads.
		if (PlayerPrefs.GetInt ("ModeSelection") == 0) {

			PlayerPrefs.SetInt ("CurrentLevel", PlayerPrefs.GetInt ("CurrentLevel", 1) + 1);
            if (PlayerPrefs.GetInt("CurrentLevel", 1) > 10)
            {
                PlayerPrefs.SetInt("CurrentLevel", 10);
            }

			CustomAnalytics.logDesignEvent ("Next Button Clicked in Imposible Track Mode");
			SceneManager.LoadScene ("GamePlay");
		} 

		// Separate checks: a ModeSelection other than 0 or 1 loads nothing.
		if (PlayerPrefs.GetInt ("ModeSelection") == 1) {

            PlayerPrefs.SetInt("CurrentLevel_Challenge", PlayerPrefs.GetInt("CurrentLevel_Challenge", 1) + 1);
            if (PlayerPrefs.GetInt("CurrentLevel_Challenge", 1) > 5)
            {
                PlayerPrefs.SetInt("CurrentLevel_Challenge", 5);   
            }

			CustomAnalytics.logDesignEvent ("Next Button Clicked in City Stunt Mode");
			SceneManager.LoadScene ("GamePlay_Challenge");
		}

	}

	public void GotoMainMenu()
	{
		// Time.timeScale is global and survives scene loads, so a paused or failed state must be
		// undone before leaving.
		manageTimeScale(1f);
		// Handled by showHideLoadingScreen here, which shows the loading dialog while the menu
		// scene loads.
		GameDelegates.Instance.ShowLoadingScreen (true);

		CustomAnalytics.logDesignEvent ("Back to MainMenu");

		SceneManager.LoadScene ("MainMenu");
	}

	public void RestartLevel()
	{
		manageTimeScale(1f);

		if (PlayerPrefs.GetInt ("ModeSelection") == 0) {

			CustomAnalytics.logDesignEvent ("Restart Button Clicked in Imposible Track Mode");
			SceneManager.LoadScene ("GamePlay");
		} 

		if (PlayerPrefs.GetInt ("ModeSelection") == 1) {

			CustomAnalytics.logDesignEvent ("Restart Button Clicked in City Stunts Mode");
			SceneManager.LoadScene ("GamePlay_Challenge");
		}
	}

	public void ShowCompleteDialog()
	{
		SoundDelegate.Instance.GamePlayNormalSound (false);
		SoundDelegate.Instance.GamePlayCriminalChaseSound (false);
		SoundDelegate.Instance.GamePlayPoliceChaseSound (false);

		// Handled by StopAllTimer here, so neither timer nor fuel can fail the level once it is
		// complete.
		GameDelegates.Instance.StopTimerAnim ();

		SoundDelegate.Instance.LevelSuccessSound (true);
		SoundDelegate.Instance.StopBikeSounds ();

		if (PlayerPrefs.GetInt ("ModeSelection") == 0) {

			CustomAnalytics.logLevelCompleted ("imposible tracks",""+PlayerPrefs.GetInt("CurrentLevel",1));

			// Unlocks the level after the one played unless a later one already is, capped at 10;
			// mode 1 below does the same, capped at 5.
			PlayerPrefs.SetInt ("LevelUnlocked", Mathf.Max (PlayerPrefs.GetInt ("LevelUnlocked", 1), PlayerPrefs.GetInt ("CurrentLevel", 1) + 1));

            // Example: on level 10 with 10 unlocked, Max(10, 11) stores 11, then the cap brings it
            // back to 10.
            if (PlayerPrefs.GetInt("LevelUnlocked", 1) > 10)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 10);
            }
		}

		if (PlayerPrefs.GetInt ("ModeSelection") == 1) {

			CustomAnalytics.logLevelCompleted ("CityStunt", ""+PlayerPrefs.GetInt("CurrentLevel_Challenge",1));

			PlayerPrefs.SetInt ("LevelUnlocked_Challenge", Mathf.Max (PlayerPrefs.GetInt ("LevelUnlocked_Challenge", 1), PlayerPrefs.GetInt ("CurrentLevel_Challenge", 1) + 1));
            if (PlayerPrefs.GetInt("LevelUnlocked_Challenge", 1) > 5)
            {
                PlayerPrefs.SetInt("LevelUnlocked_Challenge", 5);
            }
		}

        levelCompleteDialog.SetActive(true);
        // Controls are hidden so no input reaches the bike behind the dialog.
        gameControls.SetActive(false);

		CustomAnalytics.logLevelCompleted ("level complete", "");

        ConsoliGSSUtills.showAd(AdType.Interstitial);

	}

	void ResetBikeControls()
	{
		// Hides the controls for three seconds of scaled time, then shows them again.
		StartCoroutine (resetControls ());
	}

	IEnumerator resetControls()
	{
		gameControls.SetActive (false);
		yield return new WaitForSeconds (3f);
		gameControls.SetActive (true);
	}
		
	public void ShowLevelFailDialog()
	{
		SoundDelegate.Instance.GamePlayNormalSound (false);
		SoundDelegate.Instance.GamePlayCriminalChaseSound (false);
		SoundDelegate.Instance.GamePlayPoliceChaseSound (false);
		SoundDelegate.Instance.LevelFailSound (true);
		SoundDelegate.Instance.StopBikeSounds ();

		// Children 5 and 6 of the fail dialog are fetched by index.
		GameObject videoReward = levelFailDialog.transform.GetChild (5).gameObject;
		GameObject normalReward = levelFailDialog.transform.GetChild (6).gameObject;

		levelFailDialog.SetActive (true);
		gameControls.SetActive (false);

		// Play stays nearly frozen behind the dialog until a video reward or a scene change
		// restores scale 1.
		manageTimeScale(0.001f);

		// The level number comes from CurrentLevel in mode 0 and from CurrentLevel_Challenge for
		// any other mode.
		CustomAnalytics.logLevelFailed ("level failed", ""+PlayerPrefs.GetInt(PlayerPrefs.GetInt ("ModeSelection") == 0 ? "CurrentLevel" : "CurrentLevel_Challenge",1));

		ConsoliGSSUtills.showAd(AdType.Interstitial);
	}

	public void ShowRateUsDialog()
	{
		rateUsDialog.SetActive (true);
	}

	public void RemindMeLaterClicked()
	{
		rateUsDialog.SetActive (false);
	}

	public void RateNeverClicked()
	{
		// Once set, Start stops counting toward the rating prompt.
		PlayerPrefs.SetInt ("RateNever", 1);
		rateUsDialog.SetActive (false);
	}

	public void RateUsClicked()
	{
		rateUsDialog.SetActive (false);

		Application.OpenURL (ConsoliAds.Instance.RateUsURL());
	}

	public void showHideLoadingScreen(bool flag)
	{
		loadingScreenDialog.SetActive (flag);

		if (flag == true) {
			// After a 2 s scaled wait the coroutine raises LoadingComplete, which
			// GameManagerController handles; hiding the screen (flag false) starts nothing.
			StartCoroutine ("LoadingComplete");
		}
	}

	IEnumerator LoadingComplete()
	{
		yield return new WaitForSeconds (2f);
		GameDelegates.Instance.LoadingComplete ();
	}

	public void showDangerBar()
	{
		dangerBar_Deactive.SetActive (true);
		dangerBar_Active.SetActive (false);
	}

	public void initDangerBar(bool flag)
	{
		// The two danger bars always show opposite states; CarDangerManager passes true on entry
		// and false on exit, and true also shows the danger overlay.
		dangerBar_Deactive.SetActive (!flag);
		dangerBar_Active.SetActive (flag);

		dangerImageScreen.SetActive (flag);
	}

    /// <summary>
    /// Only sets the duration and shows the bar; counting starts in initTimer.
    /// </summary>
    public void showTimerBar (float numSec)
	{
        numOfSecs = numSec;
        timer.SetActive(true);
	}

    public void initTimer ()
	{
        // A duration of zero or less skips counting and reports time_over straight to
        // LevelDelegates.
        if (numOfSecs > 0) {
            timerStart = true;
            Debug.Log(timerStart);
		} else {
            timerStart = false;
            Debug.Log(timerStart);
            LevelDelegates.Instance.TimerOver("time_over");
		}

	}

    private void ManageTimerBar(string timerStr)
    {
        timer.transform.GetChild(0).gameObject.GetComponent<Text>().text = timerStr;
    }


	/// <summary>
	/// Setting capacity and remaining to the same value makes the fill start at 1; it overwrites
	/// numOfSecs, which the level timer also uses.
	/// </summary>
	public void showFuelBar (float numSec)
	{
        numOfSecs = numSec;
        numSecDeal = numSec;
		fuelBar.SetActive (true);
	}


	public void initFuelBar()
	{
		fuelBar.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount = 1;
		// Until this flag is set, Update does not drain the fuel.
		fuelStart = true;
	}


	private void ManageFuelBar()
	{
        numSecDeal -= Time.deltaTime;
        // Fill is remaining over capacity: with 15 s of fuel, after 6 s it is 9 / 15 = 0.6.
        // Image.fillAmount is clamped to 0–1, so an overshoot reads as 0.
        fuelBar.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = numSecDeal / numOfSecs;
		if (fuelBar.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount <= 0) {
			fuelBar.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount = 0;
			fuelStart = false;
			// Stopping the flag first makes the fuel failure report only once.
			LevelDelegates.Instance.TimerOver("fuel");
		}
	}

	public void ShowCoinBar()
	{
		coinBar.SetActive (true);

		// With nothing saved, one coin is shown.
		coinBar.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("MyCoins", 1)+"";
	}

	public void ManageCoinBar(int val)
	{
		// val is added to the saved balance, so a negative value spends coins, and the label is
		// refreshed.
		PlayerPrefs.SetInt ("MyCoins", PlayerPrefs.GetInt ("MyCoins", 1) + val);

		coinBar.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("MyCoins", 1) + "";
	}

	public void showDamageBar()
	{
		damageBar.SetActive (true);
	}

	public void initDamageBar()
	{
		// Each call takes a fifth off the fill, so five calls empty a full bar; nothing here
		// reacts when it reaches zero.
		damageBar.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount -= 0.2f;
	}

	public void ShowFuelEndedScreen()
	{
		// Once one failure screen has shown, later time or fuel failures are ignored.
		if (oneScreenTrue) {
			return;
		}

		oneScreenTrue = true;

		levelFailType = "fuel";
		fuelEndedScreen.SetActive (true);
		StartCoroutine (HideScreen (fuelEndedScreen));
	}

	public void ShowTimeOverScreen()
	{
        if (oneScreenTrue)
        {
			return;
		}

		oneScreenTrue = true;

		levelFailType = "time";
		timeOverScreen.SetActive (true);
		StartCoroutine (HideScreen (timeOverScreen));
	}

	public void showCoinsCollectedBar()
	{
		CoinBar_collected.SetActive (true);

		// Child 0 shows "/total" and child 1 the count, so 3 of 10 reads as 3 and /10.
		CoinBar_collected.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "/"+totalCoins;
		CoinBar_collected.transform.GetChild (1).gameObject.GetComponent<Text> ().text = ""+coinsCollected;
	}

	public void showRingCollectedBar()
	{
		RingsBar_collected.SetActive (true);

		RingsBar_collected.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "/"+totalRings;
		RingsBar_collected.transform.GetChild (1).gameObject.GetComponent<Text> ().text = ""+RingsCollected;
	}

	public void showStuntCollectedBar()
	{
		StuntBar_collected.SetActive (true);

		StuntBar_collected.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "/"+totalstunts;
		StuntBar_collected.transform.GetChild (1).gameObject.GetComponent<Text> ().text = ""+StuntCollected;
	}

	public void showTaskBar()
	{
		TaskBar_collected.SetActive (true);
	}

	IEnumerator HideScreen(GameObject screen)
	{
        // Waits two seconds of scaled time, so the failure screen gets its own moment before the
        // fail dialog.
        yield return new WaitForSeconds(2f);
		screen.SetActive (false);
		ShowLevelFailDialog ();
	}

	public void ChangeCamera()
	{
		// The camera is looked up on every press.
		RCC_Camera rcc = FindObjectOfType<RCC_Camera> ();
		rcc.ChangeCamera ();
	}

	void OnDestroy()
	{
		// The rewarded-video event is reached through the ConsoliAds type, so it is static, and
		// this destroyed controller must be removed from it.
		ConsoliAds.onRewardedVideoAdShownEvent -= FuelVideoReward;
		ConsoliAds.onRewardedVideoAdShownEvent -= TimeVideoReward;
	}

	public void StopAllTimer()
	{
		// Clears both countdown flags, so Update stops changing the timer and the fuel bar.
		timerStart = false;
		fuelStart = false;
	}

	public void WatchVideoForFuel()
	{
		// Drops the handlers an unfinished video left, then subscribes before showing the video;
		// FuelVideoReward removes itself after applying once.
		ConsoliAds.onRewardedVideoAdShownEvent -= TimeVideoReward;
		ConsoliAds.onRewardedVideoAdShownEvent -= FuelVideoReward;
		ConsoliAds.onRewardedVideoAdShownEvent += FuelVideoReward; 
		ConsoliGSSUtills.showRewardedVideo ();
		// Clearing the flag lets FuelVideoReward apply once for this request.
		isFuelVideo = false;
	}

	public void WatchVideoForTime()
	{
		ConsoliAds.onRewardedVideoAdShownEvent -= FuelVideoReward;
		ConsoliAds.onRewardedVideoAdShownEvent -= TimeVideoReward;
		ConsoliAds.onRewardedVideoAdShownEvent += TimeVideoReward; 
		ConsoliGSSUtills.showRewardedVideo ();
		isTimeVideo = false;
	}

	public void FuelVideoReward()
	{
		if (!isFuelVideo) {
			isFuelVideo = true;
			levelFailDialog.SetActive (false);
			gameControls.SetActive (true);
			// Refills 15 seconds of fuel and restarts draining.
			showFuelBar (15f);
			initFuelBar ();
			// The guard is cleared so a later failure can show its screen again.
			oneScreenTrue = false;
			// Undoes the 0.001 scale set by the fail dialog.
			manageTimeScale(1f);
			CustomAnalytics.logDesignEvent ("Video Reward For Extra Fuel");
			ConsoliAds.onRewardedVideoAdShownEvent -= FuelVideoReward;
		}
	}

	public void TimeVideoReward()
	{
		if (!isTimeVideo) {
			isTimeVideo = true;
			levelFailDialog.SetActive (false);
			gameControls.SetActive (true);
            // Grants 15 fresh seconds and starts counting again; if a fuel gauge was running, it
            // now shares this numOfSecs.
            showTimerBar(15);
            initTimer ();
			oneScreenTrue = false;
			manageTimeScale(1f);
			ConsoliAds.onRewardedVideoAdShownEvent -= TimeVideoReward;
			CustomAnalytics.logDesignEvent ("Video Reward For Extra Time");
		}
	}

    /// <summary>
    /// The physics step follows the scale: 1 gives 0.02 and 0.001 gives 0.00002, so physics keeps
    /// 50 steps per game second.
    /// </summary>
    void manageTimeScale(float timeScale)
    {
        Time.timeScale = timeScale;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

}
