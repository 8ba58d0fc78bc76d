/*
 * Prepares the gameplay scene: turns off shadows on low-memory devices, reads the level and
 * vehicle for the selected mode from PlayerPrefs, subscribes to level, vehicle, loading and
 * logging events, and two seconds later shows the objective text of the level object reported
 * through LevelHasSet.
 */
using UnityEngine;

public class GameManagerController : MonoBehaviour {

	int currentVehicle;
	int currentLevel;

	GameObject currentLevelGO;
	GameObject currentVehicleGO;

	public bl_MiniMap miniMap;

	void Start () {

		// systemMemorySize is in megabytes; below 3500 the first Light found stops casting
		// shadows.
		if (SystemInfo.systemMemorySize < 3500) {
			Light light = FindObjectOfType<Light> ();
			light.shadows = LightShadows.None;
		}

		ConsoliAds.Instance.HideBanner ();

		if (PlayerPrefs.GetInt ("ModeSelection") == 0) {
			currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
			CustomAnalytics.logLevelStarted ("Imposible Track Mode", "Level Number" + currentLevel);
		}

		if (PlayerPrefs.GetInt ("ModeSelection") == 1) {
			currentLevel = PlayerPrefs.GetInt ("CurrentLevel_Challenge", 1);
			CustomAnalytics.logLevelStarted ("City Stunt Mode", "Level Number" + currentLevel);
		}
			
		// With nothing saved, vehicle 1 is used.
		currentVehicle = PlayerPrefs.GetInt ("CurrentTaxi", 1);

		LevelDelegates.Instance.LevelHasSet += new LevelDelegates.LevelSet(LevelSet);
		VehicleDelegates.Instance.VehicleHasSet += new VehicleDelegates.VehicleSet (VehicleSet);
		GameDelegates.Instance.LoadingComplete += new GameDelegates.LoadingFinish (LoadingComplete);
		GameDelegates.Instance.LogTheEvent += new GameDelegates.LogEventScreen (EventLog);

		GameDelegates.Instance.ShowLoadingScreen(false);

		init();

	}

	public void init()
	{
		// Invoke waits in scaled time; the level object must be reported through LevelSet before
		// this fires, since LoadingComplete reads its LevelModel.
		Invoke ("LoadingComplete", 2f);
	}

	public void LevelSet(GameObject levelGO)
	{
		currentLevelGO = levelGO;
	}

	public void VehicleSet(GameObject vehicleGO)
	{
		currentVehicleGO = vehicleGO;
		// Points the minimap at the vehicle that was just set.
		miniMap.m_Target = vehicleGO;
	}

	public void EventLog(string txt)
	{
	}

	public void LoadingComplete()
	{
		SoundDelegate.Instance.GamePlayNormalSound (true);
		GameDelegates.Instance.ShowLoadingScreen (false);
		// Raises the event that GPUIController handles with ShowObjectiveDialog, which also stops
		// the bike sounds.
		GameDelegates.Instance.ShowObjectiveDialog (currentLevelGO.GetComponent<LevelModel>().levelText);
	}

}
