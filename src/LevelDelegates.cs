/*
 * A second delegate hub with the same lazy Instance lookup. It holds one public delegate field per
 * level event, one of which passes the level's GameObject and one a string, with subscription and
 * raising done by other code.
 */
using UnityEngine;

public class LevelDelegates : MonoBehaviour
{
    /// <summary>
    /// Found lazily by scene search, as VehicleDelegates is.
    /// </summary>
    static LevelDelegates instance;
    public static LevelDelegates Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(LevelDelegates)) as LevelDelegates;
            }
            return instance;
        }
    }

    public delegate void LevelSet(GameObject levelGO);
    public delegate void SetLevel();
    public delegate void TimeOver(string timeType);
    public delegate void CustomerReached();
    public delegate void DestinationReached();
    public delegate void CustomerTaxi();

    public LevelSet LevelHasSet;
    public SetLevel SetTheLevel;
    public TimeOver TimerOver;
    public CustomerReached ReachedCustomer;
    public DestinationReached ReachedDestination;
    public CustomerTaxi CustomerInTaxi;
}
