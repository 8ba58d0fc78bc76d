using UnityEngine;

/// <summary>
/// The data a level carries in the scene, on its "Level_N" object.
/// </summary>
public class LevelModel : MonoBehaviour {

	public string levelText;
	public bool isCustomer;
	// One drop-off per customer; the level completes on the last.
	public int numOfCustomer = 1;
	public bool isCop;
	public bool isSpy;
	public bool isCriminal;
}
