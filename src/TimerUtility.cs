/// <summary>
/// Formats the HUD timer.
/// </summary>
public static class TimerUtility {

	/// <summary>
	/// The time as m:ss in whole seconds, e.g. 75.4 gives "1:15".
	/// </summary>
	public static string SecToMin (float seconds) {
		int whole = (int)seconds;
		return whole / 60 + ":" + (whole % 60).ToString ("00");
	}
}
