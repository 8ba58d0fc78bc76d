/*
 * A delegate hub for sound events with the same lazy Instance lookup as the other hubs. Each field
 * holds the subscribers for one event and is raised by invoking it.
 */
using UnityEngine;

public class SoundDelegate : MonoBehaviour
{
    /// <summary>
    /// Found lazily by scene search, as VehicleDelegates is.
    /// </summary>
    static SoundDelegate instance;
    public static SoundDelegate Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundDelegate)) as SoundDelegate;
            }
            return instance;
        }
    }

    /// <summary>
    /// The five bool-taking types pass a flag to their subscribers, and the other four take no
    /// arguments. The fields follow the same null and replacement rules as in GameDelegates.
    /// </summary>
    public delegate void GamePlayNormal(bool flag);
    public delegate void GamePlayPoliceChase(bool flag);
    public delegate void GamePlayCriminalChase(bool flag);
    public delegate void LevelSuccess(bool flag);
    public delegate void LevelFail(bool flag);
    public delegate void ButtonClick();
    public delegate void CoinCollected();
    public delegate void StopBike();
    public delegate void StartBike();

    public GamePlayNormal GamePlayNormalSound;
    public GamePlayPoliceChase GamePlayPoliceChaseSound;
    public GamePlayCriminalChase GamePlayCriminalChaseSound;
    public LevelSuccess LevelSuccessSound;
    public LevelFail LevelFailSound;
    public ButtonClick ButtonClickSound;
    public CoinCollected coincollectedsound;
    public StopBike StopBikeSounds;
    public StartBike StartBikeSounds;
}
