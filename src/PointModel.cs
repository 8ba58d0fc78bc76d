using UnityEngine;

/// <summary>
/// The data a pickup marker carries: its timer in seconds.
/// </summary>
public class PointModel : MonoBehaviour {

	public float numSec;
}
