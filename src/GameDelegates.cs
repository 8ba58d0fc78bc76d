/*
 * Holds one public delegate field per event, each typed by its own delegate declared here, and
 * nothing else. Code reaches the component through the static Instance, subscribes by assigning or
 * adding to a field, and raises the event by invoking it. The class itself never invokes or
 * subscribes. In GamePlay it shares the Delegates object with the level, sound and vehicle hubs.
 */
using UnityEngine;

public class GameDelegates : MonoBehaviour
{
    /// <summary>
    /// Found lazily by scene search, as VehicleDelegates is, so each scene's object serves its own
    /// subscribers.
    /// </summary>
    static GameDelegates instance;
    /// <summary>
    /// Reuses the cached reference until it compares equal to null, then searches the loaded
    /// objects again. With no GameDelegates present, the search gives null, and so does Instance.
    /// </summary>
    public static GameDelegates Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameDelegates)) as GameDelegates;
            }
            return instance;
        }
    }

    public delegate void BikeControls();
    public delegate void LoadingScreen(bool flag);
    public delegate void FuelBar_S(float numSec);
    public delegate void FuelBar_I();
    public delegate void DangerBar_S();
    public delegate void DangerBar_I(bool flag);
    public delegate void Timer_S(float numSec);
    public delegate void Timer_I();
    public delegate void DamageBar_S();
    public delegate void DamageBar_I();
    public delegate void CoinBar_S();
    public delegate void CoinBar_M(int val);
    public delegate void LevelSuccessDialog();
    public delegate void LevelFailDialog();
    public delegate void RateUsDialog();
    public delegate void ObjectiveDialog(string levelText);
    public delegate void TimeOverScreen();
    public delegate void FuelEndedScreen();
    public delegate void CoinBarCollected_S();
    public delegate void RingBarCollected_S();
    public delegate void StuntBarCollected_S();
    public delegate void TaskBarCollected_S();
    public delegate void StopTime();
    public delegate void LoadingFinish();
    public delegate void LogEventScreen(string txt);

    /// <summary>
    /// Plain delegate fields, as in VehicleDelegates.
    /// </summary>
    public BikeControls ResetBikeControls;
    /// <summary>
    /// A field with no subscriber is null, and invoking it directly then throws a
    /// NullReferenceException. Assigning with = drops earlier subscribers, while += keeps them.
    /// </summary>
    public LoadingScreen ShowLoadingScreen;
    public FuelBar_S ShowFuelBar;
    public FuelBar_I InitFuelBar;
    public DangerBar_S ShowDangerBar;
    public DangerBar_I InitDangerBar;
    public Timer_S ShowTimer;
    public Timer_I InitTimer;
    public DamageBar_S ShowDamageBar;
    public DamageBar_I InitDamageBar;
    public CoinBar_S ShowCoinBar;
    public CoinBar_M ManageCoinBar;
    public LevelSuccessDialog ShowLevelSuccessDialog;
    public LevelFailDialog ShowLevelFailDialog;
    public RateUsDialog ShowRateUsDialog;
    public ObjectiveDialog ShowObjectiveDialog;
    public TimeOverScreen ShowTimeOverScreen;
    public FuelEndedScreen ShowFuelEndedScreen;
    public CoinBarCollected_S ShowCoinCollectedBar;
    public RingBarCollected_S ShowRingsCollectedBar;
    public StuntBarCollected_S ShowStuntCollectedBar;
    public TaskBarCollected_S ShowTaskCollectedBar;
    public StopTime StopTimerAnim;
    public LoadingFinish LoadingComplete;
    public LogEventScreen LogTheEvent;
}
